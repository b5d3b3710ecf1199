// Stand-in for DOTween (DG.Tweening): value and movement tweens updated once a frame by the engine
// loop, with the callbacks, ease, unscaled-time, kill and pause behaviour that src/ relies on.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Only here so that the namespace src/ names exists.</summary>
    public struct FloatOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }

    public class Tweener
    {
        internal float duration, elapsed;
        internal System.Action begin;
        internal Action<float> apply;
        internal UnityEngine.Object target;
        internal bool started, paused, unscaled, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onUpdate, onComplete, onKill, onPause;

        public Tweener OnStart(TweenCallback action) { onStart = action; return this; }
        public Tweener OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnKill(TweenCallback action) { onKill = action; return this; }
        public Tweener OnPause(TweenCallback action) { onPause = action; return this; }
        public Tweener SetEase(Ease e) { ease = e; return this; }
        /// <summary>true: the tween runs in unscaled time, also while timeScale is 0.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }

        internal void Apply(float p) => apply(ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));

        internal static void Call(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
        }

        internal void Update()
        {
            if (target is UnityEngine.Object o && !o) { killed = true; return; }
            if (paused) return;
            if (!started) { started = true; begin(); Call(onStart); }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float p = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            Apply(p);
            Call(onUpdate);
            if (p >= 1 && !killed) { Call(onComplete); Finish(); }
        }

        internal void Finish()
        {
            if (killed) return;
            killed = true;
            Call(onKill);
        }
    }

    public static class TweenExtensions
    {
        /// <summary>complete: jumps to the end and calls OnComplete first. Nothing happens on a null tween.</summary>
        public static void Kill(this Tweener t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete)
            {
                if (!t.started) { t.started = true; t.begin(); }
                t.Apply(1);
                Tweener.Call(t.onComplete);
            }
            t.Finish();
        }

        public static void Pause(this Tweener t)
        {
            if (t == null || t.paused) return;
            t.paused = true;
            Tweener.Call(t.onPause);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(UnityEngine.Object target, float duration, System.Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(null, duration, () => from = getter(), p => setter(from + (endValue - from) * p));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Add(null, duration, () => from = getter(), p => setter((int)Math.Round(from + (endValue - from) * p)));
        }

        internal static void Step()
        {
            foreach (var t in tweens.ToArray()) if (!t.killed) t.Update();
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration, float jump = 0, int jumps = 1)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            return DOTween.Add(target, duration, () => { from = get(); to = end(from); }, p =>
            {
                Vector3 v = from + (to - from) * p;
                float q = p * jumps % 1;
                set(new Vector3(v.x, v.y + (p < 1 ? jump * 4 * q * (1 - q) : 0), v.z));
            });
        }

        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Move(t, () => t.position, v => t.position = v, v => new Vector3(endValue, v.y, v.z), duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Move(t, () => t.position, v => t.position = v, v => endValue, duration);
        /// <summary>
        /// This stub writes the body's position directly each frame; DOTween's Rigidbody2D
        /// shortcuts move the body through MovePosition.
        /// </summary>
        public static Tweener DOMoveX(this Rigidbody2D rb, float endValue, float duration, bool snapping = false) =>
            Move(rb, () => rb.position, v => rb.position = v, v => new Vector3(endValue, v.y, v.z), duration);
        public static Tweener DOMove(this Rigidbody2D rb, Vector2 endValue, float duration, bool snapping = false) =>
            Move(rb, () => rb.position, v => rb.position = v, v => endValue, duration);
        public static Tweener DOJump(this Rigidbody2D rb, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Move(rb, () => rb.position, v => rb.position = v, v => endValue, duration, jumpPower, numJumps);
    }
}
