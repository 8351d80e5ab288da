// Stand-in for the Unity engine: Instantiate's deep copy (serialized fields, references inside the copy remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, bool posed, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = original is Component oc ? oc.go : original as GameObject;
            if (src == null)
            {
                // An asset (material, texture...): a copy of its fields.
                var copy = original.CopyShell();
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var root = CopyTree(src, null, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map)) if (kv.Key is Component c) CopyFields(c, kv.Value, map);
            root.name = src.name + "(Clone)";
            var t = root.tr;
            if (parent != null && !worldStays) t.SetParent(parent, false);
            else
            {
                t.lp = posed ? pos : src.tr.position;
                t.lr = posed ? rot : src.tr.rotation;
                if (parent != null) t.SetParent(parent, true);
            }
            if (!building && root.activeInHierarchy) HierarchyChanged(root, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name, true) { active = s.active, layer = s.layer, tag = s.tag, hideFlags = s.hideFlags };
            map[s] = g;
            foreach (var c in s.comps)
            {
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.go = g;
                d.serial = ++serial;
                d.hideFlags = c.hideFlags;
                if (d is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                if (d is Transform t) { g.tr = t; t.lp = s.tr.lp; t.lr = s.tr.lr; t.ls = s.tr.ls; }
                g.comps.Add(d);
                comps.Add(d);
                map[c] = d;
            }
            order = null;
            if (parent != null) { g.tr.par = parent; parent.kids.Add(g.tr); }
            foreach (var k in s.tr.kids) CopyTree(k.go, g.tr, map);
            return g;
        }

        // Game types copy what Unity serializes (public or [SerializeField]); the stand-ins' own types copy every field.
        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (var t = s.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool all = t.Assembly == stubs;
                foreach (var f in t.GetFields(Fields))
                {
                    if (!all && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    f.SetValue(d, CopyValue(f.GetValue(s), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.Assembly == typeof(object).Assembly) return false;
            return t.Assembly == stubs || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is Delegate del)
            {
                Delegate r = null;
                foreach (var h in del.GetInvocationList())
                {
                    var target = h.Target == null ? null : CopyValue(h.Target, map);
                    r = Delegate.Combine(r, ReferenceEquals(target, h.Target) ? h : Delegate.CreateDelegate(t, target, h.Method));
                }
                return map[v] = r;
            }
            if (t.IsGenericType && (v is IList || v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var n = Activator.CreateInstance(t);
                map[v] = n;
                if (v is IDictionary dict) foreach (DictionaryEntry e in dict) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                else foreach (var e in (IList)v) ((IList)n).Add(CopyValue(e, map));
                return n;
            }
            // Closures (listeners' captured references) and serializable classes are copied field by field.
            if (Serializable(t) || t.IsDefined(typeof(CompilerGeneratedAttribute)))
            {
                var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                    foreach (var f in x.GetFields(Fields)) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
