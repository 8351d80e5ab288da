// Stand-in for the Unity engine: audio sources and clips, and particle systems, as plain clocks.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    // Plays in real time (not scaled by Time.timeScale), faster or slower by pitch.
    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        bool _playing;
        float _time, _oneShot;

        public bool isPlaying => (_playing && clip != null && (loop || _time < clip.length)) || _oneShot > 0;

        public void Play()
        {
            _playing = true;
            _time = 0;
        }

        public void Stop()
        {
            _playing = false;
            _time = _oneShot = 0;
        }

        // Plays alongside the clip; it counts towards isPlaying until it ends.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            _oneShot = Mathf.Max(_oneShot, clip.length);
        }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();

        void Update()
        {
            float dt = Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (_playing && clip != null)
            {
                _time += dt;
                if (loop && clip.length > 0) _time %= clip.length;
            }
            _oneShot = Mathf.Max(0, _oneShot - dt);
        }
    }

    // Emits from Play until Stop (a looping system); playOnAwake starts it when its object activates.
    public class ParticleSystem : Component
    {
        [SerializeField] bool playOnAwake = true;
        bool _playing;

        public bool isPlaying => _playing;
        public void Play() => _playing = true;
        public void Stop() => _playing = false;

        void OnEnable() { if (playOnAwake) _playing = true; }
        void OnDisable() => _playing = false;
    }
}
