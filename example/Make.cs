using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What the scene builds make objects with: plain and UI objects, controls with their
    /// listeners set as the inspector would, and the inactive holder that keeps a scene's prefabs.
    /// A listener is a method of a component (no lambda), so a copy of a prefab calls its own.
    /// </summary>
    public static class Make
    {
        /// <summary>
        /// A new object, under the parent when one is given.
        /// </summary>
        public static GameObject Go(string name, Transform parent = null, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>
        /// A new object with the component, returned.
        /// </summary>
        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Go(name, parent).AddComponent<T>();
        }

        /// <summary>
        /// A UI object: its anchored position is its local position, its size w x h (centred).
        /// </summary>
        public static RectTransform Ui(string name, Transform parent, float w = 200, float h = 100, float x = 0, float y = 0)
        {
            RectTransform rect = Go(name, parent).AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(w, h);
            rect.anchoredPosition = new Vector2(x, y);
            return rect;
        }

        /// <summary>
        /// A root canvas over the whole screen (the engine keeps it centred and screen-sized).
        /// </summary>
        public static RectTransform Canvas(string name, int sortingOrder = 0)
        {
            RectTransform rect = Ui(name, null, Screen.width, Screen.height, Screen.width / 2f, Screen.height / 2f);
            rect.gameObject.layer = 5;
            rect.gameObject.AddComponent<Canvas>().sortingOrder = sortingOrder;
            return rect;
        }

        /// <summary>
        /// An inactive holder: objects made under it are prefabs (no Awake until copied).
        /// </summary>
        public static Transform Prefabs(string name = "Prefabs")
        {
            GameObject holder = Go(name);
            holder.SetActive(false);
            return holder.transform;
        }

        public static Image Image(string name, Transform parent, float w = 200, float h = 100, float x = 0, float y = 0)
        {
            Image image = Ui(name, parent, w, h, x, y).gameObject.AddComponent<Image>();
            image.sprite = Assets.blank;
            return image;
        }

        /// <summary>
        /// A text; with a term, a Localize shows the term in the current language.
        /// </summary>
        public static Text Text(string name, Transform parent, string text, string term = null)
        {
            Text label = Ui(name, parent).gameObject.AddComponent<Text>();
            label.text = text;
            if (term != null)
            {
                label.gameObject.AddComponent<Localize>().Term = term;
            }
            return label;
        }

        /// <summary>
        /// A button (with its image) whose onClick calls `click`, a method of a scene component.
        /// </summary>
        public static Button Button(string name, Transform parent, UnityAction click, float w = 200, float h = 100, float x = 0, float y = 0)
        {
            Button button = Image(name, parent, w, h, x, y).gameObject.AddComponent<Button>();
            if (click != null)
            {
                button.onClick.AddListener(click);
            }
            return button;
        }

        /// <summary>
        /// A button with the component T on it, onClick calling T's Click (as most buttons of the
        /// game are wired).
        /// </summary>
        public static T Button<T>(string name, Transform parent, float w = 200, float h = 100, float x = 0, float y = 0) where T : Component
        {
            Button button = Button(name, parent, null, w, h, x, y);
            T component = button.gameObject.AddComponent<T>();
            button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), component, "Click"));
            return component;
        }

        /// <summary>
        /// A toggle whose onValueChanged calls `change` (a component method or Setter).
        /// </summary>
        public static Toggle Toggle(string name, Transform parent, UnityAction<bool> change)
        {
            Toggle toggle = Image(name, parent).gameObject.AddComponent<Toggle>();
            if (change != null)
            {
                toggle.onValueChanged.AddListener(change);
            }
            return toggle;
        }

        /// <summary>
        /// A slider from min to max at value (set before its listener, so no call is made).
        /// </summary>
        public static Slider Slider(string name, Transform parent, float min, float max, float value, UnityAction<float> change = null)
        {
            Slider slider = Image(name, parent).gameObject.AddComponent<Slider>();
            slider.minValue = min;
            slider.maxValue = max;
            slider.value = value;
            if (change != null)
            {
                slider.onValueChanged.AddListener(change);
            }
            return slider;
        }

        /// <summary>
        /// The setter of a write-only property (e.g. a developer binding's Change) as a listener.
        /// </summary>
        public static UnityAction<T> Setter<T>(UnityEngine.Object target, string property = "Change")
        {
            return (UnityAction<T>)Delegate.CreateDelegate(typeof(UnityAction<T>), target, "set_" + property);
        }

        /// <summary>
        /// The same blank sprite n times (placeholder art lists).
        /// </summary>
        public static Sprite[] Sprites(int n)
        {
            Sprite[] sprites = new Sprite[n];
            Array.Fill(sprites, Assets.blank);
            return sprites;
        }
    }
}
