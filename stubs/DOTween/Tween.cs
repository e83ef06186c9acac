// Stand-in for the DOTween tween library (not available here): a small working replacement with the
// tweens, sequences, eases and options the game calls, stepped by the engine loop once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Ease curves; Unset (an inspector field's default) plays as the default OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InQuad, OutQuad, InOutQuad, InExpo, OutExpo, InBack, OutBack
    }

    /// <summary>
    /// A pair of colors: a LineRenderer's start and end color.
    /// </summary>
    public struct Color2
    {
        public Color ca, cb;

        public Color2(Color ca, Color cb)
        {
            this.ca = ca;
            this.cb = cb;
        }
    }

    /// <summary>
    /// Keeps the running tweens and steps them.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            _tweens.Add(s);
            return s;
        }

        /// <summary>
        /// Called by the engine loop every frame, after coroutines. Tweens made during this call
        /// start on the next one; tweens inside a sequence are stepped by the sequence.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            int count = _tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = _tweens[i];
                if (t.active && !t.nested)
                    t.Step(t.unscaled ? unscaledDeltaTime : deltaTime);
            }
            _tweens.RemoveAll(t => !t.active || t.nested);
        }

        internal static Tweener To(Object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            _tweens.Add(t);
            return t;
        }

        internal static void ForTarget(Object target, Action<Tween> action)
        {
            foreach (Tween t in _tweens.ToArray())
            {
                if (t.active && !t.nested && (object)t.target == target)
                    action(t);
            }
        }
    }

    /// <summary>
    /// A running tween: delay, duration, loops (restarting), ease, time base and callback.
    /// </summary>
    public abstract class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal bool unscaled, started, nested, isComplete, active = true;
        internal Ease ease;
        internal AnimationCurve curve;
        internal TweenCallback onComplete;

        /// <summary>
        /// Advances by dt seconds and returns the time left over once the tween has finished.
        /// A tween whose target was destroyed is killed.
        /// </summary>
        internal virtual float Step(float dt)
        {
            if ((object)target != null && target == null)
            {
                active = false;
                return 0;
            }
            float wait = Math.Min(delay, dt);
            delay -= wait;
            dt -= wait;
            if (delay > 0)
                return 0;
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            // The tolerance lets frames that add up to the duration (1/60 s steps) end the tween.
            while (elapsed >= duration - 1e-5f)
            {
                if (++loopsDone == loops)
                {
                    Finish();
                    return Math.Max(0, elapsed - duration);
                }
                elapsed -= duration;
            }
            Apply(Eased(elapsed / duration));
            return 0;
        }

        internal virtual void Startup()
        {
        }

        internal virtual void Apply(float e)
        {
        }

        /// <summary>
        /// Puts the target at its end value.
        /// </summary>
        internal virtual void End()
        {
            Apply(curve != null ? curve.Evaluate(1) : 1);
        }

        internal void Finish()
        {
            End();
            isComplete = true;
            if (!nested)
                active = false;
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            if (curve != null)
                return curve.Evaluate(t);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }

        /// <summary>
        /// Sends the tween to its end and fires OnComplete; endless loops can't complete.
        /// </summary>
        public void Complete()
        {
            if (!active || isComplete || loops < 0)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            Finish();
        }

        /// <summary>
        /// Stops the tween where it is, or at its end (with OnComplete) when complete is true.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (complete)
                Complete();
            active = false;
        }

        /// <summary>
        /// Tweens play as soon as they are made, so there is nothing to start.
        /// </summary>
        public void Play()
        {
        }

        /// <summary>
        /// Yielded in a coroutine: waits while the tween is alive and not complete.
        /// </summary>
        public YieldInstruction WaitForCompletion()
        {
            return new TweenWait(this);
        }

        sealed class TweenWait : CustomYieldInstruction
        {
            readonly Tween _tween;

            public TweenWait(Tween tween)
            {
                _tween = tween;
            }

            public override bool keepWaiting => _tween.active && !_tween.isComplete;
        }
    }

    /// <summary>
    /// One value moved from its value at the start (after the delay) to an end value.
    /// </summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup()
        {
            startup?.Invoke();
        }

        internal override void Apply(float e)
        {
            apply(e);
        }
    }

    /// <summary>
    /// Plays its appended tweens one after another; a loop restarts them all.
    /// </summary>
    public class Sequence : Tween
    {
        readonly List<Tween> _tweens = new List<Tween>();
        int _index;

        public Sequence Append(Tween t)
        {
            t.nested = true;
            _tweens.Add(t);
            return this;
        }

        internal override float Step(float dt)
        {
            while (active)
            {
                Tween t = _tweens[_index];
                dt = t.Step(dt);
                if (!t.active)
                    active = false;
                else if (!t.isComplete)
                    return 0;
                else if (++_index == _tweens.Count)
                {
                    if (++loopsDone == loops)
                    {
                        Finish();
                        return dt;
                    }
                    _index = 0;
                    foreach (Tween r in _tweens)
                    {
                        r.elapsed = 0;
                        r.loopsDone = 0;
                        r.isComplete = false;
                    }
                }
            }
            return 0;
        }

        internal override void End()
        {
            for (; _index < _tweens.Count; _index++)
                _tweens[_index].Complete();
        }
    }

    /// <summary>
    /// Chained options; each returns the tween it was called on.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// The curve, evaluated at the normalized time, replaces the ease.
        /// </summary>
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            t.curve = curve;
            return t;
        }

        /// <summary>
        /// True runs the tween on unscaled time.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// -1 loops forever; each loop restarts from the start.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
