// Stand-in for Unity's physics: colliders and collision data, hit by the host's pointer.
using System.Linq;
namespace UnityEngine
{
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>A ray hits the object the host's pointer names, when it has an enabled collider (a placeholder holds one, as its scene file would).</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
        /// <summary>
        /// Both arguments go unused, unlike Unity, which tests the ray against the scene's
        /// colliders up to maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var target = Input.target;
            var c = target != null && target.activeInHierarchy ? target.GetComponent<Collider>() : null;
            if (c != null && !c.enabled) c = null;
            hit = new RaycastHit { collider = c };
            return c != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The point goes unused, unlike Unity, which returns a collider that overlaps it; this
        /// gives the first enabled Collider2D on the pointer's object.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            var target = Input.target;
            return target != null && target.activeInHierarchy ? target.GetComponents<Collider2D>().FirstOrDefault(x => x.enabled) : null;
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D { collider = OverlapPoint(origin) }; }
    }
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }
}
