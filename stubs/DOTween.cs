// Stand-in for the DOTween tweening library (DG.Tweening): the members the scripts call. Tweens
// advance with the engine stand-in's frames (scaled time), with loops, yoyo, eases and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only three of DOTween's many eases exist here.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad }

    public class Tween
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal UnityEngine.Object target;
        internal float from, to, duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool started, killed;
        internal TweenCallback onUpdate, onStepComplete, onStart;

        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween OnStepComplete(TweenCallback action) { onStepComplete = action; return this; }
        public Tween OnStart(TweenCallback action) { onStart = action; return this; }
        /// <summary>
        /// With complete, this sets only the end value and runs no callback; DOTween's Kill(true)
        /// completes the tween first, which fires its completion callbacks.
        /// </summary>
        public void Kill(bool complete = false) { if (complete) Apply(1f); killed = true; }

        static float Eased(Ease e, float t) => e == Ease.Linear ? t : e == Ease.InQuad ? t * t : 1 - (1 - t) * (1 - t);

        void Apply(float t)
        {
            bool back = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            float k = Eased(ease, back ? 1 - t : t);
            setter(from + (to - from) * k);
        }

        internal void Step(float dt)
        {
            if (!started)
            {
                started = true;
                from = getter();
                onStart?.Invoke();
                if (killed) return;
            }
            elapsed += dt;
            while (!killed)
            {
                if (elapsed < duration) { Apply(duration > 0 ? elapsed / duration : 1f); onUpdate?.Invoke(); return; }
                Apply(1f);
                onUpdate?.Invoke();
                elapsed -= duration;
                completedLoops++;
                onStepComplete?.Invoke();
                if (loops >= 0 && completedLoops >= loops) { killed = true; return; }
                if (duration <= 0) return;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(UnityEngine.Object target, Func<float> getter, Action<float> setter, float to, float duration)
        {
            var t = new Tween { target = target, getter = getter, setter = setter, to = to, duration = duration };
            tweens.Add(t);
            return t;
        }

        /// <summary>Kills every tween; with complete, each first jumps to its end.</summary>
        public static int KillAll(bool complete = false)
        {
            int n = tweens.Count;
            foreach (var t in tweens.ToList()) t.Kill(complete && t.target);
            tweens.Clear();
            return n;
        }

        /// <summary>Called by the engine stand-in once a frame.</summary>
        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!t.killed && t.target) t.Step(dt);
                if (t.killed || !t.target) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.Add(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }
}
