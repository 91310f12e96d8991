// Stand-in for Unity: plain physics. Colliders are axis-aligned boxes (rotation ignored) that the
// queries test on the layers of a mask; a ray that starts inside a box does not hit it. A
// CharacterController moves axis by axis and stops where it would enter a solid box, a
// Rigidbody's velocity moves its object, and trigger boxes report what enters and leaves them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2));

        /// <summary>
        /// Moves along x, then y, then z, each time stopping at the face of a solid box that the move
        /// would enter. A box it is already inside does not stop it.
        /// </summary>
        public void Move(Vector3 motion)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                Bounds from = bounds;
                float step = motion[axis];
                foreach (Collider other in Physics.Colliders(~0).Where(c => c != this && !c.isTrigger))
                {
                    Bounds box = other.bounds;
                    Vector3 center = from.center;
                    center[axis] += step;
                    if (!Physics.Overlaps(from, box) && Physics.Overlaps(new Bounds(center, from.size), box))
                    {
                        step = step > 0 ? box.min[axis] - from.max[axis] : box.max[axis] - from.min[axis];
                    }
                }
                Vector3 position = transform.position;
                position[axis] += step;
                transform.position = position;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders(int layerMask) => Host.objects
            .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<Collider>())
            .Where(c => c.enabled);

        /// <summary>
        /// Boxes overlap when they share more than a thin skin, so boxes that touch do not.
        /// </summary>
        internal static bool Overlaps(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (a.min[i] >= b.max[i] - 1e-3f || a.max[i] <= b.min[i] + 1e-3f)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(origin, direction, out hitInfo, maxDistance, layerMask, false);

        /// <summary>
        /// The nearest box that the ray enters within maxDistance, triggers left out when solidOnly.
        /// </summary>
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, bool solidOnly)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 unit = direction.normalized;
            foreach (Collider collider in Colliders(layerMask).Where(c => !(solidOnly && c.isTrigger)))
            {
                float distance = Enter(collider.bounds, origin, unit);
                if (distance >= 0 && distance <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = origin + unit * distance, distance = distance, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// How far along the ray it enters the box, or -1 when it misses it or starts inside it.
        /// </summary>
        private static float Enter(Bounds box, Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < box.min[i] || origin[i] > box.max[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float a = (box.min[i] - origin[i]) / direction[i], b = (box.max[i] - origin[i]) / direction[i];
                near = System.Math.Max(near, System.Math.Min(a, b));
                far = System.Math.Min(far, System.Math.Max(a, b));
            }
            return near < 0 || near > far ? -1 : near;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Colliders(layerMask).Any(c => c.bounds.SqrDistance(position) <= radius * radius);

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) => Colliders(layerMask).Where(c => Overlaps(c.bounds, new Bounds(center, halfExtents * 2))).ToArray();

        /// <summary>
        /// Moves each Rigidbody by its velocity, then sends OnTriggerEnter and OnTriggerExit to both
        /// objects of each trigger box and collider that start or stop overlapping.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = Colliders(~0).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject && Overlaps(trigger.bounds, c.bounds)))
                {
                    now.Add((trigger, other));
                }
            }
            foreach ((Collider trigger, Collider other) in now.Except(touching).ToList())
            {
                Host.Send(trigger.gameObject, "OnTriggerEnter", other);
                Host.Send(other.gameObject, "OnTriggerEnter", trigger);
            }
            foreach ((Collider trigger, Collider other) in touching.Except(now).ToList())
            {
                Host.Send(trigger.gameObject, "OnTriggerExit", other);
                Host.Send(other.gameObject, "OnTriggerExit", trigger);
            }
            touching = now;
        }

        internal static void Clear() => touching.Clear();
    }
}
