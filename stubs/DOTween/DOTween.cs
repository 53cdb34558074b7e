// A small stand-in replacement of the DOTween library (namespace DG.Tweening): only the tween
// core, the settings and the eases the game's scripts use. Tweens run each frame on scaled time,
// driven by one hidden updater object named "[DOTween]" that survives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Callback of a tween (OnComplete).</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves; Unset means DOTween's default, OutQuad.</summary>
    public enum Ease { Unset, Linear, OutQuad, OutBack, InOutBack, OutBounce }

    /// <summary>How a looping tween plays its next loop.</summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// A running tween. It captures its start value on its first update, eases a 0..1 progress
    /// over its duration, loops as set, lands exactly on its end, then calls onComplete once.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Called once when the tween ends (after the last loop).</summary>
        public TweenCallback onComplete;

        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool active = true;

        private readonly Func<Action<float>> _startup;
        private Action<float> _apply;
        private float _position;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            _startup = startup;
            TweenManager.Add(this);
        }

        /// <summary>Advances by dt; false once the tween has reached its end.</summary>
        internal bool Step(float dt)
        {
            const float epsilon = 1e-5f;
            _position += dt;
            if (duration <= 0f || (loops >= 0 && _position >= duration * loops - epsilon))
            {
                GoToEnd();
                return false;
            }
            // Infinite loops keep the position small, keeping the loop parity for Yoyo.
            if (loops < 0 && _position >= 2f * duration) _position -= 2f * duration;
            int loop = (int)(_position / duration);
            float k = (_position - loop * duration) / duration;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - k : k);
            return true;
        }

        /// <summary>Sets the value of the end of the last loop (of the first one when infinite).</summary>
        internal void GoToEnd()
        {
            bool backwards = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            Apply(backwards ? 0f : 1f);
        }

        private void Apply(float k)
        {
            if (_apply == null) _apply = _startup();
            _apply(k <= 0f ? 0f : k >= 1f ? 1f : Eases.Evaluate(ease, k));
        }
    }

    /// <summary>A tween of one value of one target (what the DO shortcuts return).</summary>
    public sealed class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
            : base(target, duration, startup) { }
    }

    /// <summary>Chained settings: SetEase, SetLoops, OnComplete.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the easing curve.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        /// <summary>Plays the tween this many times in all (-1: forever), restarting each loop.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, LoopType.Restart);

        /// <summary>Plays the tween this many times in all (-1: forever) with that loop type.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>Sets (replaces) the callback called when the tween ends.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    /// <summary>Control of a tween: Kill.</summary>
    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, first sets its end value and calls onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            TweenManager.Kill(t, complete);
        }
    }

    /// <summary>Keeps the running tweens and steps them from the hidden updater.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _updater;

        internal static void Add(Tween t)
        {
            if (_updater == null)
            {
                // A missing updater means a fresh world: tweens of the old one can never run again.
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                _updater = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            _tweens.Add(t);
        }

        internal static void Update(float dt)
        {
            foreach (var t in _tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target == null) { t.active = false; continue; }
                if (!t.Step(dt)) { t.active = false; Fire(t); }
            }
            _tweens.RemoveAll(t => !t.active);
        }

        internal static void Kill(Tween t, bool complete)
        {
            t.active = false;
            _tweens.Remove(t);
            if (!complete || t.target == null) return;
            t.GoToEnd();
            Fire(t);
        }

        /// <summary>Kills the tweens of that target; returns how many.</summary>
        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (var t in _tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                Kill(t, complete);
                count++;
            }
            return count;
        }

        private static void Fire(Tween t)
        {
            try { t.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>The hidden updater on "[DOTween]": steps every tween once a frame on scaled time.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update() => TweenManager.Update(Time.deltaTime);
    }

    /// <summary>The easing curves (Robert Penner's equations, as DOTween uses).</summary>
    internal static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2f);
            }
        }
    }
}
