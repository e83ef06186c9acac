// Stand-in for the Unity engine (not rebuilt): the object model (Object, Component, Behaviour, ScriptableObject).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of engine objects: a destroyed one compares equal to null and tests false.</summary>
    public class Object
    {
        /// <summary>
        /// Engine objects whose null test also holds once destroyed; ids come from one static
        /// counter in creation order, and destruction, cloning and lookup go through Engine's
        /// shared lists and queue. Component forwards name, tag and component lookups to its
        /// GameObject, and Behaviour's enabled setter calls Engine to activate or disable it.
        /// </summary>
        static int _nextId;

        internal readonly int _id = ++_nextId;
        internal string _name = "";
        internal bool _destroyed;

        public string name
        {
            get => this is Component c ? c._gameObject._name : _name;
            set
            {
                if (this is Component c)
                    c._gameObject._name = value;
                else
                    _name = value;
            }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;
        public override int GetHashCode() => _id;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Destroys the object at the end of the frame (or once `t` seconds of scaled time passed).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
                Engine.destroyQueue.Add((obj, Time.time + t));
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)Engine.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Instantiate(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent, false, position, rotation);
        }

        /// <summary>Components (or GameObjects) of the type on active objects, in creation order; the array has that element type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy)
                        found.Add(go);
            }
            else
            {
                foreach (Component c in Engine.components)
                    if (type.IsInstanceOfType(c) && !c._destroyed && c._gameObject.activeInHierarchy)
                        found.Add(c);
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _enableCalled;
        internal bool _started;
        internal bool _pending;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public string tag
        {
            get => _gameObject.tag;
            set => _gameObject.tag = value;
        }

        public bool CompareTag(string t) => _gameObject.CompareTag(t);

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    /// <summary>A component that can be enabled and disabled (OnEnable/OnDisable follow).</summary>
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (value)
                {
                    if (_awoken && !_pending && _gameObject.activeInHierarchy)
                        Engine.Activate(this);
                }
                else
                {
                    Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && _gameObject.activeInHierarchy;
    }

    /// <summary>A data asset; CreateInstance fills its serialized fields as the engine would.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.InitFields(so, 0);
            return so;
        }
    }
}
