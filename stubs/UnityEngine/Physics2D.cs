// Stand-in for the Unity engine: 2D bodies and plain box colliders (no rotation, no collision response).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    public struct ContactFilter2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal (Vector2 min, Vector2 max) Box(Vector2 shift)
        {
            Vector2 centre = (Vector2)transform.position + offset + shift;
            return (centre - size / 2, centre + size / 2);
        }
    }

    /// <summary>
    /// The other side of a collision, as the host sends it with OnCollisionStay2D.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// A body of unit mass without gravity; drag slows it down.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float drag;
        public bool freezeRotation;
        public Vector2 velocity;
        private Vector2 force;
        private Vector2? moveTo;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force;
            else this.force += force;
        }

        public void MovePosition(Vector2 position) => moveTo = position;

        /// <summary>
        /// Counts the solid boxes of other objects that this body's box would touch on its way
        /// along direction for distance.
        /// </summary>
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance)
        {
            results.Clear();
            BoxCollider2D own = GetComponent<BoxCollider2D>();
            if (own == null) return 0;
            var start = own.Box(Vector2.zero);
            var end = own.Box(direction.normalized * distance);
            Vector2 min = new Vector2(System.Math.Min(start.min.x, end.min.x), System.Math.Min(start.min.y, end.min.y));
            Vector2 max = new Vector2(System.Math.Max(start.max.x, end.max.x), System.Math.Max(start.max.y, end.max.y));
            foreach (BoxCollider2D other in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()))
            {
                if (!other.enabled || other.isTrigger || other.GetComponentInParent<Rigidbody2D>() == this) continue;
                var box = other.Box(Vector2.zero);
                if (min.x < box.max.x && max.x > box.min.x && min.y < box.max.y && max.y > box.min.y)
                {
                    results.Add(new RaycastHit2D { collider = other });
                }
            }
            return results.Count;
        }

        internal void Step(float dt)
        {
            velocity += force * dt;
            force = Vector2.zero;
            velocity = velocity / (1 + drag * dt);
            position = moveTo ?? position + velocity * dt;
            moveTo = null;
        }
    }
}
