// Stand-in for the Unity engine, which is not on this machine: colliders as points, overlap
// queries, a ground plane at y = 0, and a character controller that stays on it.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A collider, found by Physics.OverlapSphere while enabled and active.
    /// </summary>
    public class Collider : Behaviour
    {
    }

    /// <summary>
    /// A box collider.
    /// </summary>
    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// A mesh collider.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    /// <summary>
    /// Moves its transform, never below the ground plane.
    /// </summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            transform.position = new Vector3(p.x, Math.Max(p.y, 0f), p.z);
        }
    }

    /// <summary>
    /// A ray from an origin along a direction.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>
    /// Where a ray hit.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>
    /// Scene queries.
    /// </summary>
    public static class Physics
    {
        /// <summary>Enabled colliders of active objects whose position lies within radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();

        /// <summary>Hits the ground plane y = 0.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y) };
            return ray.direction.y < 0f;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its transform toward its destination at speed, stopping within stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;

        public float stoppingDistance;

        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        void Update()
        {
            if (destination is Vector3 target && Vector3.Distance(transform.position, target) > stoppingDistance)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// A point found on the navigation mesh.
    /// </summary>
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>
    /// The navigation mesh: the flat ground y = 0.
    /// </summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}
