// Stand-in for the Unity engine (not rebuilt): plain 2D physics for the game's scripts.
// Colliders are axis-aligned boxes (rotation in 90 degree steps) and circles.

namespace UnityEngine
{
    /// <summary>
    /// A 2D shape for contacts and queries. The shape is a box of half size _half rounded by
    /// _radius around _center, all in world space: a box has no radius, a circle no half size.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 _center, _half;
        internal float _radius;

        protected Collider2D()
        {
            Physics2D._allColliders.Add(this);
        }

        /// <summary>The body on this object or on its nearest parent that has one.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>Places the world shape from the transform's position, rotation and lossy scale.</summary>
        internal abstract void UpdateShape();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void UpdateShape()
        {
            Vector3 scale = transform.lossyScale;
            _center = transform.TransformPoint(offset);
            _half = new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) * 0.5f;
            // A quarter turn (90 or 270 degrees) swaps width and height.
            if (Mathf.RoundToInt(transform.eulerAngles.z / 90f) % 2 != 0)
                _half = new Vector2(_half.y, _half.x);
            _radius = 0f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void UpdateShape()
        {
            Vector3 scale = transform.lossyScale;
            _center = transform.TransformPoint(offset);
            _half = Vector2.zero;
            _radius = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }
    }
}
