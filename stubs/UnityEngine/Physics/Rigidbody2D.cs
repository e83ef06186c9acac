// Stand-in for the Unity engine (not rebuilt): plain 2D physics for the game's scripts.
// A body moved by Physics2D.Simulate: no rotation, friction or restitution.

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;

        internal Vector2 _force;
        internal Vector2? _target;

        public Rigidbody2D()
        {
            Physics2D._allBodies.Add(this);
        }

        /// <summary>The body's position is its transform's.</summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>A force acts over the next step; an impulse changes the velocity at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force / mass;
            else
                _force += force;
        }

        /// <summary>The body is at the position after the next step.</summary>
        public void MovePosition(Vector2 position)
        {
            _target = position;
        }
    }
}
