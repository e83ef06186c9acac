// Stand-in for the Unity engine (not rebuilt): UnityEvent and UnityAction; listeners really fire.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners called in the order added; a copy of the list is walked, so a listener may add or
    /// remove others while it runs. Listeners on destroyed objects are skipped.
    /// </summary>
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        private List<TAction> _listeners = new List<TAction>();

        public void AddListener(TAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(TAction call)
        {
            _listeners.RemoveAll(l => l.Equals(call));
        }

        protected List<TAction> Calls()
        {
            return _listeners.FindAll(l => !(l.Target is Object o && o == null));
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        private List<PersistentCall> _persistentCalls = new List<PersistentCall>();

        /// <summary>
        /// Host-facing: a listener as a scene file keeps it, a component's method with a fixed
        /// argument; a copy of the object calls its own component. These run before added ones.
        /// </summary>
        public void AddPersistentListener<T>(UnityAction<T> call, T argument)
        {
            _persistentCalls.Add(new PersistentCall { call = call, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall persistentCall in _persistentCalls.FindAll(p => !(p.call.Target is Object o && o == null)))
            {
                persistentCall.call.Method.Invoke(persistentCall.call.Target, BindingFlags.DoNotWrapExceptions, null, new[] { persistentCall.argument }, null);
            }
            foreach (UnityAction call in Calls())
            {
                call();
            }
        }

        private class PersistentCall
        {
            public Delegate call;
            public object argument;
        }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls())
            {
                call(arg0);
            }
        }
    }
}
