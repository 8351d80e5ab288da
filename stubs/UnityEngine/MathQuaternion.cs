// Stand-in for the Unity engine: Quaternion (unit rotations; Euler applies Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double h = angle * Mathf.Deg2Rad * 0.5; float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        // Degrees in [0, 360), read back in the same Z, X, Y order.
        public Vector3 eulerAngles
        {
            get
            {
                double m12 = 2.0 * (y * z - w * x), m02 = 2.0 * (x * z + w * y), m22 = 1 - 2.0 * (x * x + y * y);
                double m00 = 1 - 2.0 * (y * y + z * z), m20 = 2.0 * (x * z - w * y), m01 = 2.0 * (x * y - w * z), m21 = 2.0 * (y * z + w * x);
                double cx = Math.Sqrt(m02 * m02 + m22 * m22), ex = Math.Atan2(-m12, cx);
                // At the poles (gimbal lock) all yaw goes to Y; Z is then solved to match Y exactly.
                double ey = cx > 1e-6 ? Math.Atan2(m02, m22) : Math.Atan2(-m20, m00), sy = Math.Sin(ey), cy = Math.Cos(ey);
                double ez = Math.Atan2(sy * m21 - cy * m01, cy * m00 - sy * m20);
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
            set { this = Euler(value); }
        }
        static float Wrap(double rad)
        {
            float d = (float)(rad * (180.0 / Math.PI)) % 360f;
            if (d < 0f) d += 360f;
            return d >= 360f || d == 0f ? 0f : d; // also turns -0 into 0
        }

        // The rotation whose +Z points along forward and whose +Y leans to up.
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward.normalized;
            if (f == Vector3.zero) return identity;
            Vector3 r = Vector3.Cross(up, f).normalized;
            if (r == Vector3.zero) // up along forward: keep the world right (or forward) as near as possible
            {
                Vector3 a = Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward;
                r = (a - f * Vector3.Dot(a, f)).normalized;
            }
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }
        static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
        {
            float tr = c0.x + c1.y + c2.z, s;
            if (tr > 0f) { s = (float)Math.Sqrt(tr + 1f) * 2f; return new Quaternion((c1.z - c2.y) / s, (c2.x - c0.z) / s, (c0.y - c1.x) / s, s / 4f); }
            if (c0.x > c1.y && c0.x > c2.z) { s = (float)Math.Sqrt(1f + c0.x - c1.y - c2.z) * 2f; return new Quaternion(s / 4f, (c1.x + c0.y) / s, (c2.x + c0.z) / s, (c1.z - c2.y) / s); }
            if (c1.y > c2.z) { s = (float)Math.Sqrt(1f + c1.y - c0.x - c2.z) * 2f; return new Quaternion((c1.x + c0.y) / s, s / 4f, (c2.y + c1.z) / s, (c2.x - c0.z) / s); }
            s = (float)Math.Sqrt(1f + c2.z - c0.x - c1.y) * 2f; return new Quaternion((c2.x + c0.z) / s, (c2.y + c1.z) / s, s / 4f, (c0.y - c1.x) / s);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        // Rotates v: v + w*t + q.xyz x t with t = 2 * (q.xyz x v).
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        public bool Equals(Quaternion o) => x == o.x && y == o.y && z == o.z && w == o.w;
        public override bool Equals(object o) => o is Quaternion q && Equals(q);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }
}
