// Stand-in for DOTween (DG.Tweening): tweens, their settings and the runner that advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutCubic }

    public delegate void TweenCallback();

    /// <summary>Moves one value of a target from its start to its end over a duration.</summary>
    public abstract class Tween
    {
        readonly Object target;
        readonly float duration;
        readonly System.Action<float> apply; // sets the value for an eased progress 0..1
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        float elapsed;
        bool playing = true;

        internal Tween(Object target, float duration, System.Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        public bool IsPlaying() { return playing; }

        /// <summary>Jumps to the end value and runs OnComplete.</summary>
        public void Complete()
        {
            if (!playing) return;
            Stop();
            if (target == null) return;
            apply(1f);
            if (onComplete != null) onComplete();
        }

        /// <summary>Stops where it is, or at the end (with OnComplete) when complete is true.</summary>
        public void Kill(bool complete = false)
        {
            if (complete) Complete();
            Stop();
        }

        internal void Advance(float deltaTime, float unscaledDeltaTime)
        {
            if (!playing) return;
            if (target == null) { Stop(); return; } // the target was destroyed
            elapsed += independentUpdate ? unscaledDeltaTime : deltaTime;
            if (elapsed >= duration - 0.0001f) { Complete(); return; } // 60 frames of 1/60 s make 1 s
            apply(Evaluate(elapsed / duration));
        }

        void Stop()
        {
            playing = false;
            TweenRunner.Remove(this);
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                default: return t;
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(Object target, float duration, System.Action<float> apply) : base(target, duration, apply) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>True: advanced by real (unscaled) time, so it runs while the game is paused.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        /// <summary>Called once a frame; tweens made during the tick start on the next one.</summary>
        internal static void HostTick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                try { t.Advance(deltaTime, unscaledDeltaTime); }
                catch (System.Exception e)
                {
                    t.Kill();
                    Debug.LogException(e);
                }
            }
        }

        internal static void HostReset()
        {
            foreach (Tween t in tweens.ToArray()) t.Kill();
        }
    }
}
