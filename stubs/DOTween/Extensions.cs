// Stand-in for DOTween's shortcut and settings extensions: the transform tweens and sequence building.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public enum AxisConstraint { None, X, Y, Z }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Play(new Tweener(duration, () => start = get(), t => set(Vector3.LerpUnclamped(start, end, t))));
        }

        /// <summary>
        /// The snapping argument is ignored here, in DOLocalMove and in DOPunchPosition, so values
        /// are never rounded to whole numbers, unlike DOTween, which snaps them when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(() => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(() => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        static Tweener Rotate(Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = Quaternion.identity;
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return DOTween.Play(new Tweener(duration, () => {
                start = get();
                from = start.eulerAngles;
                change = endValue - from;
                if (mode == RotateMode.Fast)
                    change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
            }, t => set(mode == RotateMode.LocalAxisAdd ? start * Quaternion.Euler(endValue * t) : Quaternion.Euler(from + change * t))));
        }

        static float Shortest(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(() => target.rotation, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(() => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        }

        // Turns to face a point; AxisConstraint.Y turns around the vertical axis only.
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Quaternion start = Quaternion.identity, end = Quaternion.identity;
            return DOTween.Play(new Tweener(duration, () => {
                start = target.rotation;
                Vector3 direction = towards - target.position;
                // Only AxisConstraint.Y is applied in this stub; X and Z turn freely, unlike
                // DOTween, which also locks those axes.
                if (axisConstraint == AxisConstraint.Y) direction.y = 0;
                end = Quaternion.LookRotation(direction, up ?? Vector3.up);
            }, t => target.rotation = Quaternion.Slerp(start, end, t)));
        }

        // Punches swing around the start value, dying away, and end on it.
        static float Swing(float t, int vibrato) { return (float)Math.Sin(t * Math.PI * Math.Max(vibrato, 1)) * (1 - t); }

        /// <summary>
        /// The elasticity argument is ignored here and in the other punches, unlike DOTween, where
        /// it sets how far the swing goes past the start value.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Play(new Tweener(duration, () => start = target.localScale, t => target.localScale = start + punch * Swing(t, vibrato)));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Play(new Tweener(duration, () => start = target.localPosition, t => target.localPosition = start + punch * Swing(t, vibrato)));
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Quaternion start = Quaternion.identity;
            return DOTween.Play(new Tweener(duration, () => start = target.localRotation, t => target.localRotation = start * Quaternion.Euler(punch * Swing(t, vibrato))));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            t.loops = tweenParams.loops;
            t.loopType = tweenParams.loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void PlayForward(this Tween t)
        {
            if (t != null && !t.killed && !t.complete) t.playing = true;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete && !t.complete && t.loops >= 0) t.Advance(float.MaxValue);
            t.killed = true;
            DOTween.tweens.Remove(t);
        }

        public static bool IsPlaying(this Tween t) { return t != null && !t.killed && t.playing; }

        public static bool IsActive(this Tween t) { return t != null && !t.killed; }

        public static CustomYieldInstruction WaitForCompletion(this Tween t) { return t == null ? null : t.WaitForCompletion(); }
    }
}
