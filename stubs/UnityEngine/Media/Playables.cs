// Stand-in for the Unity engine: timelines (PlayableDirector) with plain assets that carry markers.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }

    public class PlayableAsset : Object
    {
        public virtual double duration => 0;
    }

    // A plain timeline: a duration and markers sent as messages when the time passes them.
    public class TimelineAsset : PlayableAsset
    {
        [System.Serializable]
        public class Marker
        {
            public double time;
            public GameObject target;   // null: the director's own object
            public string method;
            public object argument;     // null: sent without an argument
        }

        public double length;
        public List<Marker> markers = new List<Marker>();
        public override double duration => length;

        public TimelineAsset(double length) { this.length = length; }

        public TimelineAsset AddMarker(double time, GameObject target, string method, object argument = null)
        {
            markers.Add(new Marker { time = time, target = target, method = method, argument = argument });
            return this;
        }
    }

    // A handle on one playback of a director: valid while it runs, done once it ran to the end.
    public struct PlayableGraph
    {
        internal PlayableDirector director;
        internal int id;
        public bool IsValid() => director != null && id != 0 && director.graphId == id;
        public bool IsDone() => director != null && id != 0 && director.doneId == id;
    }

    public class PlayableDirector : Behaviour
    {
        [SerializeField] PlayableAsset m_PlayableAsset;
        [field: SerializeField] public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.Hold;
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        static int _ids;
        internal int graphId, doneId;
        int _lastId;
        double _time, _last;

        public PlayableAsset playableAsset
        {
            get => m_PlayableAsset;
            set { if (value != m_PlayableAsset) { Stop(); m_PlayableAsset = value; } }
        }

        public double duration => m_PlayableAsset != null ? m_PlayableAsset.duration : 0;
        public double time => _time;
        // The current playback, or the last one after it ended.
        public PlayableGraph playableGraph => new PlayableGraph { director = this, id = _lastId };

        // Starts from the beginning unless already playing.
        public void Play()
        {
            if (m_PlayableAsset == null || graphId != 0) return;
            graphId = _lastId = ++_ids;
            _time = 0;
            _last = -1;
            Send(-1, 0);
        }

        public void Stop()
        {
            graphId = 0;
            _time = 0;
        }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();

        void Update()
        {
            if (graphId == 0) return;
            _time += Time.deltaTime;
            double dur = duration;
            if (_time < dur) { Send(_last, _time); _last = _time; return; }
            int id = graphId;
            switch (extrapolationMode)
            {
                case DirectorWrapMode.Loop:
                    Send(_last, dur);
                    if (dur <= 0) { _time = _last = 0; break; }
                    while (_time >= dur) _time -= dur;
                    if (graphId == id) Send(-1, _time);
                    _last = _time;
                    break;
                case DirectorWrapMode.Hold:
                    Send(_last, dur);
                    _time = _last = dur;
                    break;
                default:
                    Send(_last, dur);
                    if (graphId == id) { doneId = id; Stop(); }
                    break;
            }
        }

        // Sends the markers with from < time <= to, in time order; stops if a marker ends the playback.
        void Send(double from, double to)
        {
            if (!(m_PlayableAsset is TimelineAsset tl)) return;
            int id = graphId;
            var due = tl.markers.FindAll(m => m.time > from && m.time <= to);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var m in due)
            {
                if (graphId != id) return;
                var go = m.target != null ? m.target : gameObject;
                go.SendMessage(m.method, m.argument, SendMessageOptions.RequireReceiver);
            }
        }
    }
}
