// Stand-in for the Unity engine's 2D physics: box colliders, rays, and bodies that fall and land.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>Half the box in world units, scaled as its transform is.</summary>
        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2);
            }
        }

        /// <summary>How far along the ray it enters the box (0 when it starts inside), or infinity.</summary>
        internal float Cross(Vector2 origin, Vector2 direction)
        {
            Vector3 c = transform.position;
            Vector2 h = Half;
            float near = 0, far = float.PositiveInfinity;
            if (Slab(origin.x, direction.x, c.x - h.x, c.x + h.x, ref near, ref far)
                && Slab(origin.y, direction.y, c.y - h.y, c.y + h.y, ref near, ref far))
            {
                return near;
            }
            return float.PositiveInfinity;
        }

        private static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (d == 0)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        /// <summary>null when the ray met nothing.</summary>
        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest box on a layer of the mask that the ray crosses within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.PositiveInfinity;
            // Only box colliders on a layer of the mask are tested in this stub, while Unity's
            // Raycast also meets other collider shapes.
            foreach (BoxCollider2D box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                float t = box.Cross(origin, d);
                if (t <= distance && t < nearest)
                {
                    nearest = t;
                    hit.collider = box;
                    hit.point = origin + d * t;
                }
            }
            return hit;
        }

        internal static IEnumerable<BoxCollider2D> Boxes()
        {
            return Engine.objects.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            velocity += force * (Time.fixedDeltaTime / mass);
        }

        /// <summary>One physics step: gravity, the move, and landing on the top of a box under the body.</summary>
        internal void Step()
        {
            // A kinematic body does not move at all in this stub, unlike Unity, where it still
            // moves by its velocity.
            if (isKinematic)
            {
                return;
            }
            float dt = Time.fixedDeltaTime;
            // Gravity here is a fixed 9.81 times the scale rather than Physics2D.gravity, and the
            // body only lands on box tops, with none of the collisions from the sides or from
            // above that Unity resolves.
            velocity.y -= 9.81f * gravityScale * dt;
            BoxCollider2D own = GetComponent<BoxCollider2D>();
            Vector2 h = own == null ? new Vector2(0, 0) : own.Half;
            Vector3 p = transform.position;
            float bottom = p.y - h.y;
            p.x += velocity.x * dt;
            p.y += velocity.y * dt;
            if (velocity.y <= 0)
            {
                foreach (BoxCollider2D box in Physics2D.Boxes().Where(b => b != own))
                {
                    Vector3 c = box.transform.position;
                    Vector2 bh = box.Half;
                    float top = c.y + bh.y;
                    if (System.Math.Abs(c.x - p.x) < bh.x + h.x - 0.001f && bottom >= top - 0.001f && p.y - h.y <= top)
                    {
                        p.y = top + h.y;
                        velocity.y = 0;
                    }
                }
            }
            transform.position = p;
        }
    }
}
