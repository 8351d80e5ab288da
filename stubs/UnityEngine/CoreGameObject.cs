// Stand-in for the Unity engine: GameObject (components, activation, tags, messages, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool active = true;
        internal int sceneHandle;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            Init(name);
            Engine.Attach(this, typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool bare) => Init(name);
        void Init(string n) { name = n; sceneHandle = Engine.activeHandle; Engine.objects.Add(this); }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tr.par == null || tr.par.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) Engine.HierarchyChanged(this, !was);
        }

        public Component AddComponent(Type type) => Engine.Attach(this, type);
        public T AddComponent<T>() where T : Component => (T)Engine.Attach(this, typeof(T));

        public T GetComponent<T>() { foreach (var c in comps) if (c is T x) return x; return default; }
        public T[] GetComponents<T>() => Collect<T>(typeof(T), new List<GameObject> { this });
        public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(typeof(T), Tree(includeInactive));
        // This object and its descendants, depth first. The object itself is searched even when
        // inactive (uiPanelWait.DoWork, uiPanelGame.Setup rely on it); below it, objects switched
        // off by themselves are skipped unless asked for.
        internal List<GameObject> Tree(bool includeInactive, List<GameObject> l = null, bool self = true)
        {
            l ??= new List<GameObject>();
            if (!includeInactive && !self && !activeSelf) return l;
            l.Add(this);
            foreach (var k in tr.kids) k.go.Tree(includeInactive, l, false);
            return l;
        }
        static T[] Collect<T>(Type type, List<GameObject> gos)
        {
            var l = new List<T>();
            foreach (var g in gos) foreach (var c in g.comps) if (type.IsInstanceOfType(c)) l.Add((T)(object)c);
            return l.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send(new List<GameObject> { this }, methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var l = new List<GameObject>();
            for (var t = tr; t != null; t = t.par) l.Add(t.go);
            Engine.Send(l, methodName, value, options);
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
    }
}
