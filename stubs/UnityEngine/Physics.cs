// Stands in for Unity's physics, kept plain: overlap and sweeps by object position, a Terrain layer ground for box casts,
// rigidbodies moved by velocity with a floor at y = 0, where a resting body gets OnCollisionStay. Other contacts are
// not simulated (the host sends them).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal const int TerrainLayer = 8;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Runtime.Live())
            {
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    foreach (Collider c in go.GetComponents<Collider>())
                    {
                        if (c.enabled)
                        {
                            yield return c;
                        }
                    }
                }
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }

        // The sphere swept from the origin along the direction, as far as maxDistance.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 dir = direction.normalized;
            return Colliders(layerMask)
                .Where(c => Vector3.Distance(c.transform.position, origin + dir * Mathf.Clamp(Vector3.Dot(c.transform.position - origin, dir), 0f, maxDistance)) <= radius)
                .Select(c => new RaycastHit(c))
                .ToArray();
        }

        // True if a collider on the masked layers lies below the box within the distance: Terrain-layer objects count
        // as flat planes at their height, others by position within the box's horizontal extent.
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 p = c.transform.position;
                float below = center.y - p.y;
                if (below < 0f || below > maxDistance + halfExtents.y)
                {
                    continue;
                }
                if (c.gameObject.layer == TerrainLayer || (Mathf.Abs(p.x - center.x) <= halfExtents.x && Mathf.Abs(p.z - center.z) <= halfExtents.z))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public struct RaycastHit
    {
        Collider colliderField;
        internal RaycastHit(Collider collider)
        {
            colliderField = collider;
        }

        public Collider collider { get { return colliderField; } }
    }

    public class Collision
    {
        // The contact with another object: built by the host, and by a body resting on the ground.
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * dt; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        // Pushes away from the centre (lowered by upwardsModifier); with a radius the push fades to zero at its edge.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 d = transform.position - from;
            float distance = d.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = distance > 1e-5f ? d / distance : Vector3.up;
            AddForce(dir * explosionForce * scale, mode);
        }

        internal void Step(float dt)
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0f)
            {
                p.y = 0f;
                if (velocity.y < 0f)
                {
                    velocity = new Vector3(velocity.x, 0f, velocity.z);
                }
            }
            transform.position = p;
            // Resting on the ground is a lasting contact with it.
            if (p.y <= 0f)
            {
                Collider ground = Physics.Colliders(1 << Physics.TerrainLayer).FirstOrDefault();
                var contact = new Collision(ground == null ? null : ground.gameObject);
                foreach (Component c in gameObject.GetComponents<Component>())
                {
                    Runtime.Call(c, "OnCollisionStay", contact);
                }
            }
        }
    }
}
