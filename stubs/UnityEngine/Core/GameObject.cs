// Stand-in for the Unity engine (not rebuilt): game objects, their components and activation.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal SceneData _scene;
        bool _activeSelf = true;
        string _tag = "Untagged";

        public Transform transform { get; internal set; }
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            transform = new Transform();
            transform._gameObject = this;
            _components.Add(transform);
            Engine.objects.Add(this);
            _scene = Engine.buildingScene ?? SceneManager.active;
            _scene?.roots.Add(this);
            foreach (Type t in components)
                AddComponent(t);
        }

        public GameObject gameObject => this;

        public string tag
        {
            get => _tag;
            // Any string is stored here; Unity throws when the tag is not defined in the project's
            // tag list.
            set => _tag = value;
        }

        public bool CompareTag(string t) => _tag == t;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform._parent == null || transform._parent._gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (activeInHierarchy != was)
                Engine.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component (RectTransform replaces the Transform); Awake/OnEnable run at once on an active object.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
                return transform as RectTransform ?? Engine.MakeRectTransform(this);
            var c = (Component)Activator.CreateInstance(type, true);
            Serializer.InitFields(c, 0);
            Engine.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c) && !c._destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            Collect(this, list, true, false);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>Depth first from this object; inactive objects only when includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, true);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive, bool deep)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go._components)
                if (c is T t && !c._destroyed)
                    list.Add(t);
            if (deep)
                foreach (Transform child in go.transform._children)
                    Collect(child._gameObject, list, includeInactive, true);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                if (!t._gameObject.activeInHierarchy)
                    continue;
                object c = t._gameObject.GetComponent(typeof(T));
                if (c != null)
                    return (T)c;
            }
            return default;
        }

        /// <summary>Calls the named method on every component that has it (disabled ones too, as the engine does).</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
                if (!c._destroyed)
                    received |= Engine.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
