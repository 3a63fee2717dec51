// Stand-in for Unity's physics: colliders, rigidbodies and a real sphere cast over the live colliders, no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Below = 4,
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
    }

    /// <summary>
    /// Each collider kind gives its world shape for the casts through <see cref="ClosestShapePoint"/>;
    /// a plain Collider has no shape and is never hit.
    /// </summary>
    public class Collider : Component
    {
        // p itself when inside.
        internal virtual Vector3? ClosestShapePoint(Vector3 p) => null;

        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));

        internal Vector3 ClosestOnCapsule(Vector3 p, Vector3 center, float radius, float height, int direction)
        {
            Vector3 axis = new Vector3(direction == 0 ? 1f : 0f, direction == 1 ? 1f : 0f, direction == 2 ? 1f : 0f);
            Vector3 c = transform.TransformPoint(center);
            Vector3 half = transform.TransformPoint(center + axis * (height * 0.5f)) - c;
            float r = radius * MaxAbs(transform.lossyScale);
            float halfLength = half.magnitude;
            Vector3 end = halfLength > 0f ? half * (Math.Max(halfLength - r, 0f) / halfLength) : half;
            Vector3 a = c - end, ab = end * 2f;
            float denominator = Vector3.Dot(ab, ab);
            float s = denominator > 0f ? Math.Clamp(Vector3.Dot(p - a, ab) / denominator, 0f, 1f) : 0f;
            Vector3 q = a + ab * s, d = p - q;
            float distance = d.magnitude;
            return distance <= r ? p : q + d * (r / distance);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3? ClosestShapePoint(Vector3 p) => ClosestOnCapsule(p, center, radius, 0f, 1);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3? ClosestShapePoint(Vector3 p)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Vector3? ClosestShapePoint(Vector3 p) => ClosestOnCapsule(p, center, radius, height, direction);
    }

    /// <summary>
    /// Moves by the motion asked for and stands on the plane y = 0: the feet (position.y + center.y - height / 2)
    /// never go below it, and touching it makes the controller grounded.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            float feet = p.y + center.y - height * 0.5f;
            isGrounded = feet <= 0f;
            if (isGrounded)
            {
                p = new Vector3(p.x, p.y - feet, p.z);
            }
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        internal override Vector3? ClosestShapePoint(Vector3 p) => ClosestOnCapsule(p, center, radius, height, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void MovePosition(Vector3 position)
        {
            this.position = position;
        }

        public void MoveRotation(Quaternion rotation)
        {
            this.rotation = rotation;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// Casts test every collider of an active object against the swept sphere (every object is on the default
    /// layer, which the masks the game passes take in, and none is a trigger).
    /// </summary>
    public static class Physics
    {
        private const float MaxCastDistance = 100000f;
        private const float Tolerance = 1e-4f;

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 dir = direction.normalized;
            float length = Math.Clamp(maxDistance, 0f, MaxCastDistance);
            float reach = Math.Max(radius, 0f) + Tolerance;
            var hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider == null || !collider.gameObject.activeInHierarchy || collider.ClosestShapePoint(origin) == null)
                {
                    continue;
                }
                // Gap between the cast centre at t and the shape: convex in t, so its minimum is found by a
                // ternary search; the sweep hits where that minimum is within the sphere's reach.
                Func<float, float> gap = t => Vector3.Distance(origin + dir * t, collider.ClosestShapePoint(origin + dir * t).Value);
                float lo = 0f, hi = length;
                for (int i = 0; i < 100 && gap(lo) > reach; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    if (gap(m1) <= gap(m2))
                    {
                        hi = m2;
                    }
                    else
                    {
                        lo = m1;
                    }
                }
                if (gap(lo) <= reach || gap(hi) <= reach)
                {
                    hits.Add(new RaycastHit { collider = collider });
                }
            }
            return hits.ToArray();
        }
    }
}
