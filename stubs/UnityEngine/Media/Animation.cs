// Stand-in for the Unity engine: Animator and its controller as plain data (states and timed exits).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    // Plain controller data the scene gives: one layer ("Base Layer"), states (the first is the
    // default) and timed exits (state, next state, seconds).
    public class AnimatorController : RuntimeAnimatorController
    {
        [System.Serializable]
        public class Exit { public string state, next; public float seconds; }

        public List<string> states = new List<string>();
        public List<Exit> exits = new List<Exit>();

        public AnimatorController(params string[] states) { this.states.AddRange(states); }

        public AnimatorController AddExit(string state, string next, float seconds)
        {
            exits.Add(new Exit { state = state, next = next, seconds = seconds });
            return this;
        }

        internal Exit ExitOf(string state) => exits.Find(e => e.state == state);
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) =>
            this.name != null && (name == this.name || name == Animator.BaseLayer + "." + this.name);
    }

    public class Animator : Behaviour
    {
        internal const string BaseLayer = "Base Layer";
        [SerializeField] RuntimeAnimatorController m_Controller;
        [field: SerializeField] public float speed { get; set; } = 1f;
        string _state;
        float _time;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; ToDefault(); }
        }

        AnimatorController Data => m_Controller as AnimatorController;
        public int layerCount => Data != null ? 1 : 0;

        // FNV-1a over the UTF-8 bytes: stable and shared by fullPathHash.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) { h ^= b; h *= 16777619; }
            return (int)h;
        }

        // Starts the state from its beginning unless it is already the current one.
        public void Play(string stateName)
        {
            var data = Data;
            if (data == null) { Debug.LogWarning("Animator is not playing an AnimatorController"); return; }
            string s = stateName != null && stateName.StartsWith(BaseLayer + ".") ? stateName.Substring(BaseLayer.Length + 1) : stateName;
            if (!data.states.Contains(s)) { Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName); return; }
            if (s == _state) return;
            _state = s;
            _time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex != 0 || _state == null || Data == null) return default;
            float len = Data.ExitOf(_state)?.seconds ?? 1f;
            return new AnimatorStateInfo
            {
                name = _state,
                fullPathHash = StringToHash(BaseLayer + "." + _state),
                shortNameHash = StringToHash(_state),
                normalizedTime = len > 0 ? _time / len : 1f,
            };
        }

        void ToDefault()
        {
            _state = Data != null && Data.states.Count > 0 ? Data.states[0] : null;
            _time = 0;
        }

        void OnEnable() => ToDefault();

        // Advances the state clock; follows at most one timed exit per frame so every state is seen.
        void Update()
        {
            if (_state == null || Data == null) return;
            _time += Time.deltaTime * speed;
            var exit = Data.ExitOf(_state);
            if (exit != null && _time >= exit.seconds)
            {
                _time -= exit.seconds;
                _state = exit.next;
            }
        }
    }
}
