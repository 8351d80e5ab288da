// Stand-in for the Unity engine: the host side (scene loading, frames, lifecycle messages, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal const int DontDestroyHandle = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int activeHandle = 1;
        internal static bool building;
        static int nextHandle = 2, serial;
        static List<Component> order;
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, int> execOrder = new Dictionary<Type, int>();
        static string loadNext;

        public static event Action BeforeUpdate, AfterUpdate;
        public static bool QuitRequested;

        // Destroys the previous scene, builds the new one asleep, then wakes it in execution order.
        public static void LoadScene(string name, Action build)
        {
            scenes[name] = build;
            foreach (var g in Roots(activeHandle)) DestroyNow(g);
            activeHandle = nextHandle++;
            building = true;
            try { build(); } finally { building = false; }
            var wake = comps.FindAll(c => !c.awoken && c.go.activeInHierarchy && c.go.transform.root.go.sceneHandle == activeHandle);
            foreach (var c in Sort(wake)) Activate(c);
        }

        // Loads a scene built before, by name (Application.LoadLevel), at the end of the frame.
        internal static void LoadKnownScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            loadNext = name;
        }

        public static void Frame()
        {
            int fps = Application.targetFrameRate;
            Time.Advance(1f / (fps > 0 ? fps : 30));
            var list = Sort(comps);
            foreach (var c in list)
                if (Live(c) && !c.started) { c.started = true; Call(c, "Start"); }
            Raise(BeforeUpdate);
            foreach (var c in list) if (c.started && Live(c)) Call(c, "Update");
            foreach (var r in routines.ToArray())
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) r.done = true; else r.Step();
            foreach (var r in routines.ToArray()) if (r.AfterInner) r.Step();
            routines.RemoveAll(r => r.done);
            Raise(AfterUpdate);
            foreach (var c in list) if (c.started && Live(c)) Call(c, "LateUpdate");
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time + 1e-5f) { doomed.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
            if (loadNext != null) { var n = loadNext; loadNext = null; LoadScene(n, scenes[n]); }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int fps = Application.targetFrameRate;
            int n = (int)Math.Ceiling(seconds * (fps > 0 ? fps : 30) - 1e-3);
            for (int i = 0; i < n; i++) Frame();
        }

        // Clears all engine state; leftover objects read as destroyed.
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in comps) c.destroyed = true;
            objects.Clear(); comps.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear();
            order = null; loadNext = null; building = false; QuitRequested = false;
            activeHandle = nextHandle++;
            Time.Reset(); Input.Reset(); Screen.SetResolution(1280, 720, false); Application.Reset();
        }

        // Sets a field (any visibility, inherited too) as the Inspector would.
        public static void SetSerialized(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                if (value != null && !f.FieldType.IsInstanceOfType(value)) value = Convert.ChangeType(value, f.FieldType);
                f.SetValue(target, value);
                return;
            }
            throw new ArgumentException("No field '" + field + "' on " + target.GetType().Name);
        }

        internal static List<GameObject> Roots(int handle) => objects.FindAll(g => g.tr.par == null && g.sceneHandle == handle);

        internal static Component Attach(GameObject g, Type type)
        {
            if (type == typeof(Transform) && g.tr != null) return g.tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            c.serial = ++serial;
            if (c is Transform t)
            {
                var old = g.tr;
                if (old != null)
                {
                    // A RectTransform takes the plain Transform's place.
                    t.lp = old.lp; t.lr = old.lr; t.ls = old.ls; t.par = old.par;
                    t.kids.AddRange(old.kids);
                    foreach (var k in t.kids) k.par = t;
                    if (old.par != null) old.par.kids[old.par.kids.IndexOf(old)] = t;
                    g.comps.Remove(old); comps.Remove(old); old.destroyed = true;
                }
                g.tr = t;
                g.comps.Insert(0, c);
            }
            else g.comps.Add(c);
            comps.Add(c);
            order = null;
            if (!building && g.activeInHierarchy) Activate(c);
            return c;
        }

        static bool Enabled(Component c) => !(c is Behaviour b) || b.enabledFlag;
        static bool Live(Component c) => !c.destroyed && c.awoken && Enabled(c) && c.go.activeInHierarchy;

        internal static void Activate(Component c)
        {
            if (c.destroyed || building || !c.go.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && !c.onEnabled && Enabled(c) && c.go.activeInHierarchy) { c.onEnabled = true; Call(c, "OnEnable"); }
        }
        internal static void Deactivate(Component c, bool stopRoutines)
        {
            if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
            if (stopRoutines) foreach (var r in routines) if (r.owner == c) r.done = true;
        }
        // g's activeInHierarchy turned to `on`: wake or put to sleep its subtree.
        internal static void HierarchyChanged(GameObject g, bool on)
        {
            foreach (var c in g.comps.ToArray()) if (on) Activate(c); else Deactivate(c, true);
            foreach (var k in g.tr.kids.ToArray()) if (k.go.active) HierarchyChanged(k.go, on);
        }

        internal static void ScheduleDestroy(Object o, float t) => doomed.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = g.Tree(true);
                foreach (var x in tree) foreach (var c in x.comps.ToArray()) Deactivate(c, true);
                foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
                foreach (var x in tree)
                {
                    foreach (var c in x.comps) { c.destroyed = true; comps.Remove(c); }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                order = null;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                Deactivate(c, true);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
                comps.Remove(c);
                order = null;
            }
            else o.destroyed = true;
        }

        // Components in [DefaultExecutionOrder] order, then creation order.
        static List<Component> Sort(List<Component> src)
        {
            if (src == comps && order != null) return order;
            var l = new List<Component>(src);
            l.Sort((a, b) => a == b ? 0 : ExecOrder(a.GetType()) != ExecOrder(b.GetType()) ? ExecOrder(a.GetType()).CompareTo(ExecOrder(b.GetType())) : a.serial.CompareTo(b.serial));
            if (src == comps) order = l;
            return l;
        }
        static int ExecOrder(Type t)
        {
            if (!execOrder.TryGetValue(t, out int o))
                execOrder[t] = o = t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
            return o;
        }

        // Lifecycle message lookup: a parameterless method of that name, any visibility, inherited too.
        static void Call(Component c, string msg)
        {
            var t = c.GetType();
            if (!messages.TryGetValue((t, msg), out var m))
            {
                for (var x = t; x != null && m == null; x = x.BaseType)
                    m = x.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(t, msg)] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(c, null) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception ex) { Report(ex); }
        }

        // SendMessage family: per component the method whose one parameter fits, else a parameterless one.
        internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool got = false;
            foreach (var g in targets)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.comps.ToArray())
                {
                    MethodInfo best = null;
                    object arg = null;
                    for (var t = c.GetType(); t != null && best == null; t = t.BaseType)
                        foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name != name) continue;
                            var ps = m.GetParameters();
                            if (ps.Length == 1 && value != null && Fits(ps[0].ParameterType, value, out arg)) { best = m; break; }
                            if (ps.Length == 0 && best == null) best = m;
                        }
                    if (best == null) continue;
                    got = true;
                    try { best.Invoke(c, best.GetParameters().Length == 1 ? new[] { arg } : null); }
                    catch (Exception ex) { Report(ex); }
                }
            }
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        static bool Fits(Type p, object v, out object arg)
        {
            arg = v;
            if (p.IsInstanceOfType(v)) return true;
            var vt = v.GetType();
            if (!(p.IsPrimitive && vt.IsPrimitive) || p == typeof(bool) || vt == typeof(bool) || p == typeof(char)) return false;
            if ((vt == typeof(float) || vt == typeof(double)) && p != typeof(float) && p != typeof(double)) return false;
            arg = Convert.ChangeType(v, p);
            return true;
        }

        static void Raise(Action a)
        {
            if (a == null) return;
            foreach (Action h in a.GetInvocationList())
                try { h(); } catch (Exception ex) { Report(ex); }
        }

        internal static void Report(Exception ex)
        {
            if (ex is TargetInvocationException t && t.InnerException != null) ex = t.InnerException;
            Debug.LogError(ex);
        }
    }
}
