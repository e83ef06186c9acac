// Stand-in for the Unity engine (not rebuilt): input state, set by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>GetXDown/GetXUp are derived at the start of each frame from the previous frame's state.</summary>
    public static class Input
    {
        static readonly bool[] _mouse = new bool[3], _mouseLast = new bool[3], _mouseDown = new bool[3], _mouseUp = new bool[3];
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _keysLast = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        // The start has a mouse and keys: no touches and no axes.
        public static Touch[] touches => new Touch[0];
        public static int touchCount => 0;

        public static bool GetMouseButton(int button) => _mouse[button];
        public static bool GetMouseButtonDown(int button) => _mouseDown[button];
        public static bool GetMouseButtonUp(int button) => _mouseUp[button];
        public static bool GetKey(KeyCode key) => _keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);
        /// <summary>
        /// Every axis reads 0 here; Unity returns the axis value from the input settings and throws
        /// for an axis name not set up there.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;

        /// <summary>Buttons of the default input settings: "Fire1" is left control or the left mouse button.</summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && (GetKey(KeyCode.LeftControl) || GetMouseButton(0));

        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void SetMouseButton(int button, bool down) => _mouse[button] = down;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                _keys.Add(key);
            else
                _keys.Remove(key);
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                _mouseDown[i] = _mouse[i] && !_mouseLast[i];
                _mouseUp[i] = !_mouse[i] && _mouseLast[i];
                _mouseLast[i] = _mouse[i];
            }
            _keysDown.Clear();
            foreach (KeyCode k in _keys)
                if (!_keysLast.Contains(k))
                    _keysDown.Add(k);
            _keysLast.Clear();
            _keysLast.UnionWith(_keys);
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++)
                _mouse[i] = _mouseLast[i] = _mouseDown[i] = _mouseUp[i] = false;
            _keys.Clear();
            _keysLast.Clear();
            _keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
