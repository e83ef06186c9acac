using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs the input commands, one a line, as a player's hand and the engine's event system:
    /// wait SECONDS | click NAME [N] | toggle NAME [N] | slide NAME VALUE | press X Y [NAME] |
    /// move X Y | release | key KEYNAME | show. N counts from 1 among the active objects of that
    /// name, the top scene's first (a copy's "(Clone)" may be left out); X Y are screen pixels,
    /// (0,0) bottom-left.
    /// Blank lines and # comments are skipped. Each command is printed as it runs ("> click Play").
    /// </summary>
    public class CommandRunner
    {
        TextWriter _out;
        PointerEventData _pointer;
        bool _dragging;
        GameObject _pressed;

        public CommandRunner(TextWriter output)
        {
            _out = output;
        }

        public void Run(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                Do(line);
            }
        }

        /// <summary>
        /// Runs one command line.
        /// </summary>
        public void Do(string line)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                return;
            }
            _out.WriteLine("> " + line);
            string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int n = a.Length > 2 && int.TryParse(a[2], out int nth) ? nth : 1;
            try
            {
                switch (a[0])
                {
                    case "wait":
                        Host.Run(Number(a[1]));
                        break;
                    case "click":
                        Button button = Find<Button>(a[1], n);
                        if (button && !button.IsInteractable())
                        {
                            _out.WriteLine(a[1] + " is not interactable");
                        }
                        else if (button)
                        {
                            Send(button.onClick.Invoke);
                        }
                        Host.Frame();
                        break;
                    case "toggle":
                        Toggle toggle = Find<Toggle>(a[1], n);
                        if (toggle)
                        {
                            Send(() => toggle.isOn = !toggle.isOn);
                        }
                        Host.Frame();
                        break;
                    case "slide":
                        Slider slider = Find<Slider>(a[1], 1);
                        float value = Number(a[2]);
                        if (slider)
                        {
                            Send(() => slider.value = value);
                        }
                        Host.Frame();
                        break;
                    case "press":
                        Press(new Vector2(Number(a[1]), Number(a[2])), a.Length > 3 ? a[3] : null);
                        break;
                    case "move":
                        Move(new Vector2(Number(a[1]), Number(a[2])));
                        break;
                    case "release":
                        Release();
                        break;
                    case "key":
                        KeyCode key = Enum.Parse<KeyCode>(a[1], true);
                        Input.SetKey(key, true);
                        Host.Frame();
                        Input.SetKey(key, false);
                        break;
                    case "show":
                        Show();
                        break;
                    default:
                        _out.WriteLine("unknown command: " + a[0]);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                // Only the parsing of the line throws here: the game's calls go through Send.
                _out.WriteLine("bad command: " + line);
            }
        }

        /// <summary>
        /// Calls into the game as the event system does: an exception is logged and play goes on.
        /// </summary>
        static void Send(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The nth active component T on an object of that name in the loaded scenes (top scene
        /// first), else null (reported).
        /// </summary>
        T Find<T>(string name, int n) where T : Component
        {
            foreach (GameObject root in Roots())
            {
                foreach (T c in root.GetComponentsInChildren<T>())
                {
                    if ((c.name == name || c.name == name + "(Clone)") && --n == 0)
                    {
                        return c;
                    }
                }
            }
            _out.WriteLine("no active " + typeof(T).Name + " " + name);
            return null;
        }

        /// <summary>
        /// The root objects of the loaded scenes, the last loaded (top) scene first.
        /// </summary>
        static IEnumerable<GameObject> Roots()
        {
            for (int i = SceneManager.sceneCount - 1; i >= 0; i--)
            {
                foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                {
                    yield return root;
                }
            }
        }

        /// <summary>
        /// Pointer down on the named object, else on the topmost object of the current scene under
        /// the point; then one frame with the mouse button held there.
        /// </summary>
        void Press(Vector2 position, string name)
        {
            _pointer = new PointerEventData(EventSystem.current) { pointerId = -1, position = position, pressPosition = position };
            _dragging = false;
            _pressed = name != null ? Find<Transform>(name, 1)?.gameObject : Hit(position);
            if (_pressed)
            {
                Send(() => Handler<IPointerDownHandler>()?.OnPointerDown(_pointer));
                Send(() => Handler<IInitializePotentialDragHandler>()?.OnInitializePotentialDrag(_pointer));
            }
            Input.SetMousePosition(position);
            Input.SetMouseButton(0, true);
            Host.Frame();
        }

        /// <summary>
        /// Drags to the point: the drag begins once it is 10 pixels from the press, as the event
        /// system's threshold.
        /// </summary>
        void Move(Vector2 position)
        {
            if (_pointer != null)
            {
                _pointer.delta = position - _pointer.position;
                _pointer.position = position;
                if (_pressed && !_dragging && (position - _pointer.pressPosition).magnitude >= 10f)
                {
                    _dragging = true;
                    Send(() => Handler<IBeginDragHandler>()?.OnBeginDrag(_pointer));
                }
                if (_dragging)
                {
                    Send(() => Handler<IDragHandler>()?.OnDrag(_pointer));
                }
            }
            Input.SetMousePosition(position);
            Host.Frame();
        }

        void Release()
        {
            if (_pressed)
            {
                _pointer.delta = Vector2.zero;
                Send(() => Handler<IPointerUpHandler>()?.OnPointerUp(_pointer));
                if (_dragging)
                {
                    Send(() => Handler<IEndDragHandler>()?.OnEndDrag(_pointer));
                }
            }
            _pointer = null;
            _pressed = null;
            Input.SetMouseButton(0, false);
            Host.Frame();
        }

        /// <summary>
        /// The first enabled handler of the kind on the pressed object or its parents.
        /// </summary>
        T Handler<T>() where T : class
        {
            for (Transform t = _pressed ? _pressed.transform : null; t; t = t.parent)
            {
                foreach (T h in t.GetComponents<T>())
                {
                    if (h is Behaviour b && b.isActiveAndEnabled)
                    {
                        return h;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The topmost (last drawn: deepest, later sibling) active UI object of the current scene
        /// whose rect holds the point; graphics that take no raycasts are passed over.
        /// </summary>
        GameObject Hit(Vector2 position)
        {
            GameObject hit = null;
            if (SceneBehaviour.current != null)
            {
                foreach (GameObject root in SceneManager.GetSceneByName(SceneBehaviour.current.mySceneSO.buildName).GetRootGameObjects())
                {
                    foreach (RectTransform rect in root.GetComponentsInChildren<RectTransform>())
                    {
                        Graphic graphic = rect.GetComponent<Graphic>();
                        if ((!graphic || graphic.raycastTarget) && RectTransformUtility.RectangleContainsScreenPoint(rect, position, null))
                        {
                            hit = rect.gameObject;
                        }
                    }
                }
            }
            _out.WriteLine(hit ? "pressed on " + hit.name : "nothing to press there");
            return hit;
        }

        /// <summary>
        /// The loaded scenes (the current one marked) and every active Text, Button, Toggle,
        /// Slider and Image under them (not under a hidden canvas or a CanvasGroup of alpha 0; a
        /// button shows its image's look).
        /// </summary>
        void Show()
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                bool current = SceneBehaviour.current != null && SceneBehaviour.current.mySceneSO.buildName == scene.name;
                _out.WriteLine("scene " + scene.name + (current ? " (current)" : ""));
                foreach (GameObject root in scene.GetRootGameObjects())
                {
                    foreach (Behaviour c in root.GetComponentsInChildren<Behaviour>())
                    {
                        string value = Describe(c);
                        Canvas canvas = c.GetComponentInParent<Canvas>();
                        CanvasGroup group = c.GetComponentInParent<CanvasGroup>();
                        if (value != null && c.isActiveAndEnabled && (!canvas || canvas.enabled) && (!group || group.alpha > 0))
                        {
                            _out.WriteLine("  " + c.GetType().Name + " " + c.name + value);
                        }
                    }
                }
            }
        }

        static string Describe(Behaviour component)
        {
            switch (component)
            {
                case Text text:
                    return " \"" + text.text.Replace("\n", "\\n") + "\"";
                case Button button:
                    return (button.IsInteractable() ? "" : " (not interactable)") + Look(button.GetComponent<Image>());
                case Toggle toggle:
                    return toggle.isOn ? " on" : " off";
                case Slider slider:
                    return " " + F(slider.value);
                case Image image when !image.GetComponent<Selectable>():
                    return Look(image);
            }
            return null;
        }

        /// <summary>
        /// An image's colour unless white, its fill when not full, and its sprite unless the blank
        /// placeholder (its name, else its size).
        /// </summary>
        static string Look(Image image)
        {
            if (!image)
            {
                return "";
            }
            Color c = image.color;
            Sprite s = image.sprite;
            return (c == Color.white ? "" : " color " + F(c.r) + " " + F(c.g) + " " + F(c.b) + " " + F(c.a))
                + (image.fillAmount < 1f ? " fill " + F(image.fillAmount) : "")
                + (s && s != Assets.blank ? " sprite " + (s.name != "" ? s.name : s.rect.width + "x" + s.rect.height) : "");
        }

        static string F(float v)
        {
            return v.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
