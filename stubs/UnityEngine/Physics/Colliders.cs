// Stand-in for the Unity engine: colliders (box, character controller as an upright box) and Rigidbody.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space oriented box used by rays and contacts.
        internal abstract Box WorldBox();

        // Rigidbody or CharacterController on this object or a parent (the moving body), else null.
        internal Component Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                Component c = t.GetComponent<Rigidbody>();
                if (c != null) return c;
                c = t.GetComponent<CharacterController>();
                if (c != null) return c;
            }
            return null;
        }

        internal Vector3 WorldPoint(Vector3 local)
        {
            var s = transform.lossyScale;
            return transform.position + transform.rotation * new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // Local box turned and scaled with the transform.
        internal override Box WorldBox()
        {
            var r = transform.rotation; var s = transform.lossyScale;
            return new Box(WorldPoint(center), r * new Vector3(1f, 0f, 0f), r * new Vector3(0f, 1f, 0f), r * new Vector3(0f, 0f, 1f),
                new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f);
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 center;

        // An upright (world-aligned) box of the capsule's height and radius.
        internal override Box WorldBox()
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float h = Math.Max(height * Math.Abs(s.y) * 0.5f, r);
            return new Box(WorldPoint(center), new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, 0f, 1f), new Vector3(r, h, r));
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeAll = 126
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        // Mass is 1: a force over a frame changes the velocity by force * deltaTime.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force = force * Time.deltaTime;
            velocity = velocity + force;
        }

        // Physics step: gravity, frozen axes, then the transform moves by velocity * dt.
        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity = velocity + Physics.gravity * dt;
            var v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            velocity = v;
            if (v.x != 0f || v.y != 0f || v.z != 0f) transform.position = transform.position + v * dt;
        }
    }
}
