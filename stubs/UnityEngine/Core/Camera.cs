// Stand-in for the Unity engine (not rebuilt): an orthographic camera's screen mapping (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The viewport in normalized screen coordinates.</summary>
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>When set, the camera's pixels are the texture's instead of the screen's.</summary>
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                    if (c is Camera cam && cam._enableCalled && cam.CompareTag("MainCamera"))
                        return cam;
                return null;
            }
        }

        float Width => (targetTexture != null ? targetTexture.width : Screen.width) * rect.width;
        float Height => (targetTexture != null ? targetTexture.height : Screen.height) * rect.height;

        public int pixelWidth => (int)Width;
        public int pixelHeight => (int)Height;
        public float aspect => Height > 0f ? Width / Height : 1f;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float vx = (p.x - rect.x * Screen.width) / Width - 0.5f;
            float vy = (p.y - rect.y * Screen.height) / Height - 0.5f;
            var local = new Vector3(vx * 2f * orthographicSize * aspect, vy * 2f * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float vx = local.x / (2f * orthographicSize * aspect) + 0.5f;
            float vy = local.y / (2f * orthographicSize) + 0.5f;
            return new Vector3(rect.x * Screen.width + vx * Width, rect.y * Screen.height + vy * Height, local.z);
        }
    }
}
