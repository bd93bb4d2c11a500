// Stand-in for DOTween (not the library itself): tweens and sequences that move their value over their
// duration in scaled time, loop, and call OnComplete at the end. The player loop steps them each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true, playing = true;

        internal abstract void Goto(float time);

        internal float Eased(float time)
        {
            float t = duration > 0 ? Math.Min(time / duration, 1) : 1;
            return ease == Ease.Linear ? t : t * (2 - t);
        }

        internal void Update(float dt)
        {
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops != -1 && ++loopsDone >= loops || duration <= 0)
                {
                    Goto(duration);
                    Kill(false);
                    onComplete?.Invoke();
                    return;
                }
                Goto(duration);
                elapsed -= duration;
            }
            Goto(elapsed);
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
            if (complete)
            {
                Goto(duration);
                onComplete?.Invoke();
            }
        }

        public bool IsPlaying() => active && playing;
        public void Play() => playing = true;
        public void Pause() => playing = false;
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;
        bool begun;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        // The start value is read when the tween first runs, as DOTween does.
        internal override void Goto(float time)
        {
            if (!begun) { begun = true; begin(); }
            apply(Eased(time));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() { ease = Ease.Linear; }

        /// <summary>
        /// Unlike DOTween, which counts a nested tween's loops in the sequence's length and fires
        /// its callbacks, this stub adds one pass of the appended tween's duration and only calls
        /// its Goto, so the appended tween's loops and OnComplete take no effect inside a sequence.
        /// </summary>
        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((duration, t));
            duration += t.duration;
            return this;
        }

        internal override void Goto(float time)
        {
            float p = Eased(time) * duration;
            foreach (var (at, tween) in items)
            {
                if (p < at) break;
                tween.Goto(Math.Min(p - at, tween.duration));
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList()) if (t.IsPlaying()) t.Update(dt);
        }

        public static void KillAll()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static Tweener To<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return Add(new Tweener(duration, () => start = get(), t => set(lerp(start, end, t))));
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.To(() => t.localScale, v => t.localScale = v, end, duration, Vector3.Lerp);

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);

        /// <summary>
        /// The snapping argument is ignored here, as it is in DOMove; in DOTween, true rounds the
        /// moved values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            DOTween.To(() => t.localPosition, v => t.localPosition = v, end, duration, Vector3.Lerp);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            DOTween.To(() => t.position, v => t.position = v, end, duration, Vector3.Lerp);

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.To(() => t.localEulerAngles, v => t.localEulerAngles = v, end, duration,
                (a, b, k) => Vector3.Lerp(a, mode == RotateMode.Fast ? a + Shortest(b - a) : b, k));

        // The scene's rotating parts have unrotated parents, so world and local angles agree.
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            t.DOLocalRotate(end, duration, mode);

        static Vector3 Shortest(Vector3 d) => new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
        static float Wrap(float a) => ((a % 360) + 540) % 360 - 180;

        /// <summary>
        /// pathMode, resolution and gizmoColor are ignored in this stub, whereas DOTween uses
        /// resolution to sample curved paths and gizmoColor to draw the path in the editor.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = null;
            return DOTween.Add(new Tweener(duration,
                () => points = new[] { t.position }.Concat(path).ToArray(),
                k => t.position = PathPoint(points, k, pathType)));
        }

        // The share of each segment follows its length; CatmullRom bends through the waypoints.
        static Vector3 PathPoint(Vector3[] p, float k, PathType type)
        {
            float total = 0;
            for (int i = 1; i < p.Length; i++) total += (p[i] - p[i - 1]).magnitude;
            float along = k * total;
            for (int i = 1; i < p.Length; i++)
            {
                float len = (p[i] - p[i - 1]).magnitude;
                if (along > len && i < p.Length - 1) { along -= len; continue; }
                float u = len > 0 ? Math.Min(along / len, 1) : 1;
                if (type == PathType.Linear) return Vector3.Lerp(p[i - 1], p[i], u);
                Vector3 a = p[Math.Max(i - 2, 0)], b = p[i - 1], c = p[i], d = p[Math.Min(i + 1, p.Length - 1)];
                return ((b * 2) + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
            }
            return p[p.Length - 1];
        }

        public static Tweener DOFade(this Graphic g, float end, float duration) =>
            DOTween.To(() => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), end, duration, Lerp);

        public static Tweener DOColor(this Graphic g, Color end, float duration) =>
            DOTween.To(() => g.color, c => g.color = c, end, duration, Color.Lerp);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }
}
