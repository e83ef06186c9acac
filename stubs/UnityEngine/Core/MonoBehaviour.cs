// Stand-in for the Unity engine (not rebuilt): scripts and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of game scripts; messages (Awake, Update, ...) are found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield at once; logs an error and returns null on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_gameObject.activeInHierarchy || _destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            _coroutines.Add(co);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
                co.Stop();
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators and custom instructions run on top).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool done;
        object _wait;
        int _waitFrame;
        float _waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner._coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }

        /// <summary>True when its wait is over in the coroutine phase of the frame (fixed: after a fixed step).</summary>
        internal bool IsReady(int phase)
        {
            if (done)
                return false;
            switch (_wait)
            {
                case WaitForFixedUpdate _:
                    return phase == 1;
                case Coroutine c:
                    return phase == 0 && c.done;
                case WaitForSeconds _:
                    return phase == 0 && Time.frameCount > _waitFrame && Time.time >= _waitUntil;
                default:
                    return phase == 0 && Time.frameCount > _waitFrame;
            }
        }

        /// <summary>Moves the routine on until it yields something to wait for, or ends.</summary>
        internal void Step()
        {
            while (!done)
            {
                if (!owner || !owner._gameObject.activeInHierarchy)
                {
                    Stop();
                    return;
                }
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (current is Coroutine c && c.done)
                    continue;
                _wait = current;
                _waitFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                    _waitUntil = Time.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>Waits while keepWaiting is true (checked once a frame in the coroutine phase).</summary>
    public abstract class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float _until;
        public WaitForSecondsRealtime(float time) => _until = Time.realtimeSinceStartup + time;
        public override bool keepWaiting => Time.realtimeSinceStartup < _until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) => _predicate = predicate;
        public override bool keepWaiting => !_predicate();
    }

    /// <summary>A finished scene load or unload; a `yield return` of it waits one frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}
