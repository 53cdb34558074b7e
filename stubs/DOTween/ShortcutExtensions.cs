// A small stand-in replacement of the DOTween library (namespace DG.Tweening): the DO shortcut
// extension methods the game's scripts call on Transform, RectTransform, UI graphics and
// SpriteRenderer. Each tween targets the object it was called on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>The DO shortcuts: each starts a tween from the current value to the end value.</summary>
    public static class ShortcutExtensions
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>Moves the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 s = target.position; return k => target.position = L(s, endValue, k); });

        /// <summary>Moves the world x to endValue.</summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.position.x;
                return k => { Vector3 p = target.position; p.x = L(s, endValue, k); target.position = p; };
            });

        /// <summary>Moves the world y to endValue.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.position.y;
                return k => { Vector3 p = target.position; p.y = L(s, endValue, k); target.position = p; };
            });

        /// <summary>Moves the local x to endValue.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.localPosition.x;
                return k => { Vector3 p = target.localPosition; p.x = L(s, endValue, k); target.localPosition = p; };
            });

        /// <summary>Moves the local y to endValue.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.localPosition.y;
                return k => { Vector3 p = target.localPosition; p.y = L(s, endValue, k); target.localPosition = p; };
            });

        /// <summary>Scales the local scale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 s = target.localScale; return k => target.localScale = L(s, endValue, k); });

        /// <summary>Scales the local scale uniformly to endValue.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Moves the anchored y to endValue.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return k => { Vector2 p = target.anchoredPosition; p.y = L(s, endValue, k); target.anchoredPosition = p; };
            });

        /// <summary>Fades the color alpha of a UI graphic (Image, Text) to endValue.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.color.a;
                return k => { Color c = target.color; c.a = L(s, endValue, k); target.color = c; };
            });

        /// <summary>Fades the color alpha of a sprite to endValue.</summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            To(target, duration, () =>
            {
                float s = target.color.a;
                return k => { Color c = target.color; c.a = L(s, endValue, k); target.color = c; };
            });

        /// <summary>Punches the local scale towards punch and springs back to it, vibrato times a second.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            To(target, duration, () =>
            {
                Vector3 s = target.localScale;
                Vector3[] path = PunchPath(punch, duration, vibrato, elasticity);
                return k => target.localScale = s + OnPath(path, k);
            });

        /// <summary>Punches the local rotation (Euler degrees) towards punch and springs back to it.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            To(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3[] path = PunchPath(punch, duration, vibrato, elasticity);
                return k => target.localEulerAngles = s + OnPath(path, k);
            });

        /// <summary>Shakes the local scale by up to strength, vibrato times a second, and ends back on it.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            To(target, duration, () =>
            {
                Vector3 s = target.localScale;
                int n = Math.Max(2, (int)(vibrato * duration));
                var path = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    float amount = strength * (fadeOut ? 1f - (float)(i - 1) / n : 1f);
                    path[i] = new Vector3(Rand(), Rand(), Rand()) * amount;
                }
                path[0] = path[n] = Vector3.zero;
                return k => target.localScale = s + OnPath(path, k);
            });

        /// <summary>Kills the tweens started on this target; with complete they first jump to their end.</summary>
        public static int DOKill(this Component target, bool complete = false) => TweenManager.KillTarget(target, complete);

        private static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> startup) =>
            new Tweener(target, duration, startup);

        private static float L(float a, float b, float k) => k == 1f ? b : a + (b - a) * k;

        private static Vector3 L(Vector3 a, Vector3 b, float k) => k == 1f ? b : a + (b - a) * k;

        private static float Rand() => (float)(_random.NextDouble() * 2.0 - 1.0);

        /// <summary>Offsets of a punch: punch, then springing back and forth with falling strength, then zero.</summary>
        private static Vector3[] PunchPath(Vector3 punch, float duration, int vibrato, float elasticity)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            float back = Math.Clamp(elasticity, 0f, 1f);
            var path = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                float decay = 1f - (float)(i - 1) / n;
                path[i] = punch * (i % 2 == 1 ? decay : -back * decay);
            }
            path[0] = path[n] = Vector3.zero;
            return path;
        }

        /// <summary>The point at progress k (0..1) along equal segments of the path.</summary>
        private static Vector3 OnPath(Vector3[] path, float k)
        {
            int segments = path.Length - 1;
            float f = Math.Clamp(k, 0f, 1f) * segments;
            int i = Math.Min((int)f, segments - 1);
            return L(path[i], path[i + 1], f - i);
        }
    }
}
