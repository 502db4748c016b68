// Stand-in for DOTween (DG.Tweening): tweens advance in the frame loop by deltaTime (delayed calls
// by unscaled time), every ease runs linear, and at its end a tween sets its end value and calls
// OnComplete once. A tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    /// <summary>
    /// Only some of DOTween's ease names are defined here.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack, InElastic, OutElastic, InBounce, OutBounce }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal bool unscaled, done;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        /// <summary>
        /// The ease is ignored, so every tween runs linearly, whereas in DOTween the ease shapes
        /// the curve.
        /// </summary>
        public Tween SetEase(Ease ease) { return this; }
        public Tween SetEase(Ease ease, float overshoot) { return this; }

        internal void Drop()
        {
            done = true;
            DOTween.tweens.Remove(this);
        }

        internal void Complete()
        {
            Drop();
            if (target is UnityEngine.Object o && !o)
                return;
            UnityEngine.Engine.Run(() =>
            {
                apply?.Invoke(1f);
                onComplete?.Invoke();
            });
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Init does nothing here.
        /// </summary>
        public static void Init() { }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = getter();
            return Add(null, duration, t => setter(from + (endValue - from) * t));
        }

        public static void CompleteAll()
        {
            foreach (var t in tweens.ToList())
                if (!t.done)
                    t.Complete();
        }

        internal static Tween Add(object target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Advance(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToList())
            {
                if (t.done)
                    continue;
                if (t.target is UnityEngine.Object o && !o)
                {
                    t.Drop();
                    continue;
                }
                t.elapsed += t.unscaled ? unscaledDeltaTime : deltaTime;
                if (t.elapsed >= t.duration)
                    t.Complete();
                else
                    UnityEngine.Engine.Run(() => t.apply?.Invoke(t.elapsed / t.duration));
            }
        }

        internal static void Kill(object target, bool complete)
        {
            foreach (var t in tweens.Where(t => t.target == target).ToList())
                if (complete)
                    t.Complete();
                else
                    t.Drop();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = DOTween.Add(null, delay, null).OnComplete(callback);
            tween.unscaled = ignoreTimeScale;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTween.Add(target, duration, t =>
            {
                var c = target.color;
                c.a = from + (endValue - from) * t;
                target.color = c;
            });
        }

        static Tween To(Transform target, Vector3 from, Vector3 endValue, float duration, Action<Vector3> set)
        {
            return DOTween.Add(target, duration, t => set(from + (endValue - from) * t));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, target.position, endValue, duration, v => target.position = v);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, target.localPosition, endValue, duration, v => target.localPosition = v);
        }

        public static Tween DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            var from = target.localPosition;
            return To(target, from, new Vector3(from.x, from.y, endValue), duration, v => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, v.z));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localRotation;
            var to = Quaternion.Euler(endValue);
            return DOTween.Add(target, duration, t => target.localRotation = Quaternion.Lerp(from, to, t));
        }

        public static void DOKill(this Component target) { DOTween.Kill(target, false); }

        public static void DOComplete(this Component target, bool withCallbacks = false) { DOTween.Kill(target, true); }
    }
}
