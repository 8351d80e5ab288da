// Stand-in for the Unity engine: Physics (raycasts, gravity, a per-frame step for rigidbodies and contact messages), RaycastHit, Collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4; // every layer but Ignore Raycast
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        // Nearest enabled collider of an active object on the mask within the distance (triggers too, unless Ignore).
        // As in Unity, a collider that holds the ray's origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            float len = MathF.Sqrt(Vector3.Dot(direction, direction));
            if (len < 1e-8f) return false;
            var d = direction * (1f / len);
            bool found = false;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)) continue;
                if (!c.WorldBox().Ray(origin, d, out float t, out Vector3 n) || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
                found = true;
            }
            return found;
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        // Instance ids of the collider pairs that overlapped in the last step.
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

#pragma warning disable CA2255
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() => Engine.BeforeUpdate += Step;
#pragma warning restore CA2255

        // Moves rigidbodies, then sends the enter message for each pair that began to overlap this frame.
        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody))) rb.Step(dt);
            var cols = Live();
            var boxes = cols.ConvertAll(c => c.WorldBox());
            var bodies = cols.ConvertAll(c => c.Body());
            var now = new HashSet<(int, int)>();
            var began = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (bodies[i] is null && bodies[j] is null || ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    int a = cols[i].GetInstanceID(), b = cols[j].GetInstanceID();
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) began.Add((cols[i], cols[j]));
                }
            touching = now;
            foreach (var (a, b) in began)
            {
                if (!Alive(a) || !Alive(b)) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else { Send(a, "OnCollisionEnter", new Collision(b)); Send(b, "OnCollisionEnter", new Collision(a)); }
            }
        }

        static bool Alive(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        // To the collider's object, and to its body's object when that is a parent.
        static void Send(Collider c, string message, object arg)
        {
            c.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var body = c.Body();
            if (body != null && body.gameObject != c.gameObject) body.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        // The hit collider's Rigidbody transform when it has one, else the collider's.
        public Transform transform { get { if (collider == null) return null; var b = collider.Body() as Rigidbody; return b != null ? b.transform : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
        internal Collision(Collider other) { collider = other; rigidbody = other.Body() as Rigidbody; }
    }

    // An oriented box: center, unit axes, half extents.
    internal struct Box
    {
        readonly Vector3 c; readonly Vector3[] ax; readonly float[] h;

        public Box(Vector3 center, Vector3 x, Vector3 y, Vector3 z, Vector3 half)
        { c = center; ax = new[] { x, y, z }; h = new[] { half.x, half.y, half.z }; }

        // Slab test; the entry distance and the normal of the entered face.
        public bool Ray(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            t = 0f; n = default;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity, sign = 0f; int axis = -1;
            var p = o - c;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(ax[i], p), f = Vector3.Dot(ax[i], d);
                if (MathF.Abs(f) < 1e-9f) { if (MathF.Abs(e) > h[i]) return false; continue; }
                float t1 = (-h[i] - e) / f, t2 = (h[i] - e) / f;
                if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); axis = i; sign = f > 0f ? -1f : 1f; }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            t = tmin; n = ax[axis] * sign;
            return true;
        }

        // Separating axis test of two oriented boxes; touching faces do not count as overlap.
        public bool Overlaps(Box b)
        {
            var d = b.c - c;
            for (int k = 0; k < 15; k++)
            {
                var l = k < 3 ? ax[k] : k < 6 ? b.ax[k - 3] : Vector3.Cross(ax[(k - 6) / 3], b.ax[(k - 6) % 3]);
                float len = MathF.Sqrt(Vector3.Dot(l, l));
                if (len < 1e-5f) continue;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++) { ra += h[i] * MathF.Abs(Vector3.Dot(ax[i], l)); rb += b.h[i] * MathF.Abs(Vector3.Dot(b.ax[i], l)); }
                if (MathF.Abs(Vector3.Dot(d, l)) >= ra + rb - 1e-4f * len) return false;
            }
            return true;
        }
    }
}
