// Stand-in for UnityEngine's physics: bodies and colliders hold what the host sets (no
// integration, no overlap detection), and Physics.Raycast tests a ray against the colliders' boxes.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>A box of the given size around its transform, turned with it.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size;
    }

    public class WheelCollider : Collider
    {
        public float rpm;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the mask that the ray meets within maxDistance; one that
        /// holds the origin is skipped, as Unity does for a ray that starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            direction = direction.normalized;
            foreach (GameObject g in Engine.SceneObjects())
            {
                if ((layerMask & (1 << g.layer)) == 0)
                    continue;
                foreach (Collider c in g.GetComponents<Collider>())
                {
                    if (c is WheelCollider)
                        continue;
                    Quaternion inverse = Quaternion.Inverse(c.transform.rotation);
                    Vector3 o = inverse * (origin - c.transform.position), d = inverse * direction, h = c.size * 0.5f;
                    if (MathF.Abs(o.x) <= h.x && MathF.Abs(o.y) <= h.y && MathF.Abs(o.z) <= h.z)
                        continue;
                    float near = 0f, far = maxDistance;
                    if (!Slab(o.x, d.x, h.x, ref near, ref far) || !Slab(o.y, d.y, h.y, ref near, ref far) || !Slab(o.z, d.z, h.z, ref near, ref far))
                        continue;
                    if (!found || near < hitInfo.distance)
                        hitInfo = new RaycastHit { collider = c, transform = c.transform, distance = near, point = origin + direction * near };
                    found = true;
                }
            }
            return found;
        }

        static bool Slab(float origin, float direction, float half, ref float near, ref float far)
        {
            if (MathF.Abs(direction) < 1e-7f)
                return MathF.Abs(origin) <= half;
            float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }
    }
}
