// Stand-in for the engine (Unity), not the engine itself; see README.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        // As in the engine, a ray that starts inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            direction.Normalize();
            foreach (Collider collider in EngineHost.Components.OfType<Collider>())
            {
                if (!collider.gameObject.activeInHierarchy || (layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;

                // Every collider is tested as its axis-aligned bounds, whereas Unity tests each
                // collider's own shape.
                Bounds box = collider.bounds;
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                if (Slab(origin.x, direction.x, box.min.x, box.max.x, ref near, ref far) &&
                    Slab(origin.y, direction.y, box.min.y, box.max.y, ref near, ref far) &&
                    Slab(origin.z, direction.z, box.min.z, box.max.z, ref near, ref far) &&
                    near >= 0f && near <= far && near <= maxDistance)
                    return true;
            }

            return false;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-8f)
                return origin >= min && origin <= max;

            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return true;
        }
    }
}
