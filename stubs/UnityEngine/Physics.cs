// Stand-in for the Unity engine's physics (not Unity itself): box colliders without rotation,
// rigidbodies with gravity that rest on solid colliders, OnTriggerEnter and Linecast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3 force;
        internal HashSet<Collider> touching = new HashSet<Collider>();
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;

        /// <summary>A force that acts for one fixed step.</summary>
        public void AddForce(Vector3 force) { this.force = this.force + force; }
    }

    /// <summary>A box of size around center, at the transform's position.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// The box ignores rotation and scale, unlike Unity's BoxCollider, which follows both.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1), center;
        public bool isTrigger;

        internal Vector3 Min(Vector3 at) { return at + center - size * 0.5f; }
        internal Vector3 Max(Vector3 at) { return at + center + size * 0.5f; }

        internal bool Overlaps(Vector3 at, Collider other)
        {
            Vector3 a0 = Min(at), a1 = Max(at), b0 = other.Min(other.transform.position), b1 = other.Max(other.transform.position);
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        internal bool Holds(Vector3 p)
        {
            Vector3 a = Min(transform.position), b = Max(transform.position);
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// A float that acts on y only, unlike Unity's Physics.gravity, which is a Vector3.
        /// </summary>
        public static float gravity = -9.81f;

        /// <summary>True if the segment from a to b meets a solid collider whose box does not hold a.</summary>
        public static bool Linecast(Vector3 start, Vector3 end)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>(false))
            {
                // Triggers are skipped here, while Unity's Linecast hits them by default.
                if (c.isTrigger || c.Holds(start)) continue;
                Vector3 lo = c.Min(c.transform.position), hi = c.Max(c.transform.position);
                float t0 = 0, t1 = 1;
                if (Slab(start.x, end.x, lo.x, hi.x, ref t0, ref t1) && Slab(start.y, end.y, lo.y, hi.y, ref t0, ref t1) && Slab(start.z, end.z, lo.z, hi.z, ref t0, ref t1))
                    return true;
            }
            return false;
        }

        static bool Slab(float from, float to, float lo, float hi, ref float t0, ref float t1)
        {
            float d = to - from;
            if (d == 0) return from >= lo && from <= hi;
            float a = (lo - from) / d, b = (hi - from) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        internal static void Step(float dt)
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>(false);
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>(false))
            {
                if (body.useGravity) body.velocity.y += gravity * dt;
                body.velocity = body.velocity + body.force * (dt / body.mass);
                body.force = Vector3.zero;
                Collider own = body.GetComponent<Collider>();
                Vector3 from = body.transform.position, to = from + body.velocity * dt;
                if (own != null && !own.isTrigger)
                    foreach (Collider ground in colliders)
                        if (!ground.isTrigger && ground.gameObject != body.gameObject && own.Overlaps(to, ground))
                        {
                            float top = ground.Max(ground.transform.position).y;
                            // Only landing from above is resolved; sideways and upward overlaps
                            // pass through, unlike Unity's solver.
                            if (own.Min(from).y >= top - 0.05f)
                            {
                                to.y = top - own.center.y + own.size.y * 0.5f;
                                if (body.velocity.y < 0) body.velocity.y = 0;
                            }
                        }
                body.transform.position = to;
                if (own == null) continue;
                HashSet<Collider> now = new HashSet<Collider>();
                foreach (Collider other in colliders)
                    if (other != own && other.gameObject.activeInHierarchy && own.Overlaps(to, other) && (own.isTrigger || other.isTrigger))
                    {
                        now.Add(other);
                        if (body.touching.Contains(other)) continue;
                        // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
                        // OnTriggerExit.
                        Engine.SendToObject(body.gameObject, "OnTriggerEnter", other);
                        Engine.SendToObject(other.gameObject, "OnTriggerEnter", own);
                    }
                body.touching = now;
            }
        }
    }
}
