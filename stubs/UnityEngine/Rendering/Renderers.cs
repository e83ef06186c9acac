// Stand-in for the Unity engine (not rebuilt): renderers and materials that hold their values;
// nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public void SetTexture(string name, Texture value)
        {
        }
    }

    /// <summary>
    /// Base of the renderers; each starts with a material of its own, shared by its copies.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// A polyline of positionCount points; setting the count keeps the points it already has.
    /// </summary>
    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float endWidth = 1f;
        public float widthMultiplier = 1f;
        private List<Vector3> _positions = new List<Vector3>();

        public int positionCount
        {
            get { return _positions.Count; }
            set
            {
                while (_positions.Count > value)
                {
                    _positions.RemoveAt(_positions.Count - 1);
                }
                while (_positions.Count < value)
                {
                    _positions.Add(Vector3.zero);
                }
            }
        }

        /// <summary>
        /// Sets the first points, as many as both the count and the array have.
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < _positions.Count; i++)
            {
                _positions[i] = positions[i];
            }
        }
    }

    /// <summary>
    /// No animation controller and no clip: a trigger does nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }
}
