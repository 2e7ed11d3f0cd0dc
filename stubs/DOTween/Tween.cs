// Stand-in for DOTween (DG.Tweening): tweens and sequences that really move transforms over scaled time.
// Tweens take their start value when they start, sequences place their tweens on a timeline, and all
// are driven each frame by a hidden MonoBehaviour, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, OutSine, InOutBack }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease;
        internal bool playing = true, complete, killed, autoKill = DOTween.defaultAutoKill;
        internal TweenCallback onComplete;

        internal abstract void Goto(float from, float to);

        internal float Eased(float t)
        {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    if (t < 0.5f) return 2 * t * 2 * t * ((s + 1) * 2 * t - s) / 2;
                    float u = 2 * t - 2;
                    return (u * u * ((s + 1) * u + s) + 2) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        // The time on the tween's own timeline for a position in the current loop.
        float TimelineAt(float pos)
        {
            bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            float t = duration <= 0 ? 1 : Math.Min(pos / duration, 1);
            return duration * Eased(backwards ? 1 - t : t);
        }

        // Moves the tween on by dt seconds; at its end it completes (or loops).
        internal void Advance(float dt)
        {
            if (killed || complete || !playing) return;
            do {
                float from = TimelineAt(position);
                float step = Math.Min(dt, duration - position);
                position += step;
                dt -= step;
                Goto(from, TimelineAt(position));
                if (position < duration) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops) { Complete(); return; }
                position = 0;
                if (loopType == LoopType.Restart) Goto(duration, 0);
            } while (dt > 0 && duration > 0);
        }

        internal void Complete()
        {
            complete = true;
            playing = false;
            if (onComplete != null) onComplete();
            if (autoKill) killed = true;
        }

        sealed class WaitForCompletionInstruction : CustomYieldInstruction
        {
            readonly Tween tween;
            public WaitForCompletionInstruction(Tween tween) { this.tween = tween; }
            public override bool keepWaiting { get { return !tween.killed && !tween.complete; } }
        }

        internal CustomYieldInstruction WaitForCompletion() { return new WaitForCompletionInstruction(this); }
    }

    // A tween of one value: it reads its start value when it starts, then sets the value for each time.
    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;
        bool started;

        internal Tweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Goto(float from, float to)
        {
            if (!started) { started = true; startup(); }
            apply(duration <= 0 ? 1 : Eased(to / duration));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            children.Add(new KeyValuePair<float, Tween>(at, tween));
            duration = Math.Max(duration, at + tween.duration);
        }

        // The nested tweens whose span the move from one time to the other crosses are set to their own times.
        internal override void Goto(float from, float to)
        {
            float lo = Math.Min(from, to), hi = Math.Max(from, to);
            for (int n = 0; n < children.Count; n++) {
                KeyValuePair<float, Tween> child = children[to >= from ? n : children.Count - 1 - n];
                float start = child.Key, end = child.Key + child.Value.duration;
                if (hi < start || lo > end) continue;
                float local = Math.Max(0, Math.Min(to - start, child.Value.duration));
                child.Value.Goto(Math.Max(0, Math.Min(from - start, child.Value.duration)), local);
            }
        }
    }

    public class TweenParams
    {
        internal int loops = 1;
        internal LoopType loopType;

        public TweenParams SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        public static bool defaultAutoKill = true;

        static DOTween() { Host.Resetting += () => { tweens.Clear(); driver = null; }; }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T tween) where T : Tween
        {
            if (driver == null) {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        public static int KillAll()
        {
            int count = tweens.Count;
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
            return count;
        }

        internal static void Update(float dt)
        {
            if (dt <= 0) return;
            foreach (Tween t in tweens.ToArray()) t.Advance(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }

    // The hidden behaviour that drives the tweens each frame, as DOTween's own.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }
}
