// Stand-in for the Unity engine (not rebuilt): plain 2D physics for the game's scripts.
// What contacts and casts report.

namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point;
        /// <summary>Points out of the other collider toward the receiver.</summary>
        public Vector2 normal;
    }

    /// <summary>Sent with OnCollisionEnter2D; collider is the other one.</summary>
    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public float fraction;

        public Transform transform { get { return collider ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider;
        }
    }
}
