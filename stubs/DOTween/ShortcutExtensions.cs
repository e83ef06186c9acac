// Stand-in for the DOTween tween library (not available here): the DO* shortcuts the game calls on
// transforms, UI graphics, canvas groups and renderers.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut tweens one property of its target from the value it has when the tween
    /// starts; DOComplete and DOKill act on every running tween of a target.
    /// </summary>
    public static class ShortcutExtensions
    {
        static readonly Func<Vector3, Vector3, float, Vector3> _vector = (a, b, e) => a + (b - a) * e;
        static readonly Func<float, float, float, float> _float = (a, b, e) => a + (b - a) * e;

        static Tweener To<T>(Object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
        {
            T from = default;
            return DOTween.To(target, duration, () => from = get(), e => set(lerp(from, end, e)));
        }

        static Color Mix(Color a, Color b, float e)
        {
            return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
        }

        static Color Alpha(Color c, float a)
        {
            c.a = a;
            return c;
        }

        /// <summary>
        /// Swings out along the punch and back, fading, n half-swings (vibrato per second, at
        /// least 2; elasticity scales the swings back past the start); zero at the end.
        /// </summary>
        static Vector3 Punch(Vector3 punch, float e, float duration, int vibrato, float elasticity)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            float s = (float)Math.Sin(e * n * Math.PI) * (1 - e);
            return punch * (s < 0 ? s * elasticity : s);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue, _vector);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue, _vector);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, _vector);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.localScale,
                e => target.localScale = from + Punch(punch, e, duration, vibrato, elasticity));
        }

        /// <summary>
        /// The punch is in euler degrees.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Quaternion from = default;
            return DOTween.To(target, duration, () => from = target.localRotation,
                e => target.localRotation = from * Quaternion.Euler(Punch(punch, e, duration, vibrato, elasticity)));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To<Vector3>(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, _vector);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, _float);
        }

        public static Tweener DOAnchorMin(this RectTransform target, Vector2 endValue, float duration)
        {
            return To<Vector3>(target, duration, () => target.anchorMin, v => target.anchorMin = v, endValue, _vector);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = Alpha(target.color, a), endValue, _float);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, endValue, Mix);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, a => target.alpha = a, endValue, _float);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = Alpha(target.color, a), endValue, _float);
        }

        /// <summary>
        /// Moves both colors from the given start pair (not the current colors) to the end pair.
        /// </summary>
        public static Tweener DOColor(this LineRenderer target, Color2 startValue, Color2 endValue, float duration)
        {
            return DOTween.To(target, duration, null, e =>
            {
                target.startColor = Mix(startValue.ca, endValue.ca, e);
                target.endColor = Mix(startValue.cb, endValue.cb, e);
            });
        }

        /// <summary>
        /// Completes the target's running tweens, firing their OnComplete.
        /// </summary>
        public static void DOComplete(this Component target)
        {
            DOTween.ForTarget(target, t => t.Complete());
        }

        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.ForTarget(target, t => t.Kill(complete));
        }
    }
}
