// Stand-in for the Unity engine (not rebuilt): the player's internals (object registry, messages, activation, destruction, instantiation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Internal state of the engine stand-in; other stand-in parts may read it.</summary>
    internal static class Engine
    {
        /// <summary>Every live GameObject, in creation order.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Every live component except transforms, in creation order.</summary>
        internal static readonly List<Component> components = new List<Component>();

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();

        /// <summary>While above 0 (scene build, Instantiate), new components wait in `pending` for their Awake/OnEnable.</summary>
        internal static int suspend;
        internal static readonly List<Component> pending = new List<Component>();
        internal static SceneData buildingScene;

        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// The message method by name on the type or its bases (most-derived first, any visibility),
        /// with `parameters` parameters (0 or 1); one taking an argument may also have none.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters = 0)
        {
            if (_methods.TryGetValue((type, name, parameters), out MethodInfo m))
                return m;
            for (int count = parameters; count >= 0 && m == null; count--)
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == count && !mi.IsGenericMethodDefinition)
                        {
                            m = mi;
                            break;
                        }
            _methods[(type, name, parameters)] = m;
            return m;
        }

        /// <summary>Calls the message if the component has it; exceptions are logged. Returns whether it had it.</summary>
        internal static bool Send(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg == null ? 0 : 1);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
                return false;
            try
            {
                object result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                // Any message returning an IEnumerator is run as a coroutine here, Update
                // included; Unity starts coroutines from Start but refuses Update as one.
                if (result is IEnumerator e && c is MonoBehaviour mb)
                    mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c._gameObject = go;
            go._components.Add(c);
            if (c is Transform)
                return;
            components.Add(c);
            if (suspend > 0)
            {
                c._pending = true;
                pending.Add(c);
            }
            else if (go.activeInHierarchy)
            {
                Activate(c);
            }
        }

        /// <summary>Awake once, then OnEnable if enabled (the object is active in its hierarchy).</summary>
        internal static void Activate(Component c)
        {
            if (!c._awoken)
            {
                c._awoken = true;
                Send(c, "Awake");
            }
            if (!c._enableCalled && !c._destroyed && (!(c is Behaviour b) || b._enabled) && c._gameObject.activeInHierarchy)
            {
                c._enableCalled = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Disable(Component c)
        {
            if (!c._enableCalled)
                return;
            c._enableCalled = false;
            Send(c, "OnDisable");
        }

        /// <summary>Runs the pending Awake/OnEnable calls once nothing suspends them.</summary>
        internal static void Resume()
        {
            if (--suspend > 0)
                return;
            Component[] list = pending.ToArray();
            pending.Clear();
            foreach (Component c in list)
                c._pending = false;
            foreach (Component c in list)
                if (!c._destroyed && c._gameObject.activeInHierarchy)
                    Activate(c);
        }

        /// <summary>The object and its descendants (activeOnly: without inactive descendants and theirs).</summary>
        static void Subtree(GameObject go, List<GameObject> list, bool activeOnly)
        {
            list.Add(go);
            foreach (Transform t in go.transform._children)
                if (!activeOnly || t._gameObject.activeSelf)
                    Subtree(t._gameObject, list, activeOnly);
        }

        /// <summary>The object's hierarchy became active (Awake/OnEnable) or inactive (OnDisable, coroutines stopped).</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            var list = new List<GameObject>();
            Subtree(go, list, true);
            foreach (GameObject g in list)
                foreach (Component c in g._components.ToArray())
                {
                    if (c is Transform || c._pending || c._destroyed)
                        continue;
                    if (active)
                    {
                        if (g.activeInHierarchy)
                            Activate(c);
                    }
                    else
                    {
                        Disable(c);
                        (c as MonoBehaviour)?.StopAllCoroutines();
                    }
                }
        }

        /// <summary>Destroys at once: OnDisable, OnDestroy (for awoken components), then the objects are gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            if (obj is Component comp)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                Disable(comp);
                (comp as MonoBehaviour)?.StopAllCoroutines();
                if (comp._awoken)
                    Send(comp, "OnDestroy");
                comp._gameObject._components.Remove(comp);
                Forget(comp);
                return;
            }
            // Other objects, ScriptableObject instances among them, are only flagged destroyed
            // here; Unity also sends them OnDisable and OnDestroy.
            if (!(obj is GameObject go))
            {
                obj._destroyed = true;
                return;
            }
            var list = new List<GameObject>();
            Subtree(go, list, false);
            foreach (GameObject g in list)
                foreach (Component c in g._components.ToArray())
                {
                    Disable(c);
                    (c as MonoBehaviour)?.StopAllCoroutines();
                }
            foreach (GameObject g in list)
                foreach (Component c in g._components.ToArray())
                    if (c._awoken && !c._destroyed)
                        Send(c, "OnDestroy");
            if (go.transform._parent != null)
                go.transform._parent._children.Remove(go.transform);
            else
                go._scene?.roots.Remove(go);
            foreach (GameObject g in list)
            {
                foreach (Component c in g._components)
                    Forget(c);
                objects.Remove(g);
                g._destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            components.Remove(c);
            pending.Remove(c);
            c._destroyed = true;
        }

        /// <summary>Carries out the Destroy calls whose time has come (repeats for those made by OnDestroy).</summary>
        internal static void FlushDestroyQueue()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroyQueue.FindAll(d => d.time <= Time.time);
                if (due.Count == 0)
                    return;
                destroyQueue.RemoveAll(d => d.time <= Time.time);
                foreach (var d in due)
                    DestroyNow(d.obj);
            }
        }

        internal static RectTransform MakeRectTransform(GameObject go)
        {
            Transform old = go.transform;
            var rt = new RectTransform();
            rt._gameObject = go;
            rt._localPosition = old._localPosition;
            rt._localRotation = old._localRotation;
            rt._localScale = old._localScale;
            rt._parent = old._parent;
            rt._children.AddRange(old._children);
            foreach (Transform c in old._children)
                c._parent = rt;
            if (old._parent != null)
                old._parent._children[old._parent._children.IndexOf(old)] = rt;
            go._components[0] = rt;
            go.transform = rt;
            old._destroyed = true;
            return rt;
        }

        /// <summary>Copies the object (a GameObject's whole hierarchy), points references inside it at the copies, then wakes it.</summary>
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                copy._name = so._name + "(Clone)";
                Serializer.CopyFields(so, copy, new Dictionary<Object, Object>());
                return copy;
            }
            GameObject source = original is Component oc ? oc._gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject root = CloneTree(source, map);
            root._name = source._name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    Serializer.CopyFields(c, pair.Value, map);
            Transform rt = root.transform;
            if (worldStays && parent != null)
            {
                rt._localPosition = source.transform.position;
                rt._localRotation = source.transform.rotation;
                rt._localScale = source.transform.lossyScale;
            }
            if (parent != null)
                rt.SetParent(parent, worldStays);
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            Resume();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src._name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActive(src.activeSelf);
            map[src] = go;
            Transform st = src.transform;
            if (st is RectTransform srt)
            {
                RectTransform drt = MakeRectTransform(go);
                drt.anchorMin = srt.anchorMin;
                drt.anchorMax = srt.anchorMax;
                drt.pivot = srt.pivot;
                drt.sizeDelta = srt.sizeDelta;
            }
            Transform dt = go.transform;
            dt._localPosition = st._localPosition;
            dt._localRotation = st._localRotation;
            dt._localScale = st._localScale;
            map[st] = dt;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                    ((Behaviour)copy)._enabled = b._enabled;
                Attach(go, copy);
                map[c] = copy;
            }
            foreach (Transform child in st._children)
            {
                GameObject cc = CloneTree(child._gameObject, map);
                cc.transform.SetParent(dt, false);
            }
            return go;
        }
    }
}
