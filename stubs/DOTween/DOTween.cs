// Stand-in for DOTween: tweens run on game time (or unscaled time with SetUpdate(true)) from the
// current value to the end value, with the eases, loops, callbacks and sequences the game uses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, OutSine, OutBack, InExpo, OutCubic }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool alive = true;
        internal bool inSequence;
        internal TweenCallback onComplete;

        internal Tween() { TweenRunner.Add(this); }

        /// <summary>Moves the tween on; a loop that ends mid-step carries the rest into the next.</summary>
        internal void Advance(float dt)
        {
            while (alive && playing)
            {
                float step = Math.Min(dt, duration - elapsed);
                elapsed += step;
                dt -= step;
                Apply();
                if (elapsed < duration) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    playing = false;
                    onComplete?.Invoke();
                    if (autoKill && !inSequence) alive = false;
                    return;
                }
                elapsed = 0;
                OnLoop();
                if (dt <= 0 || duration <= 0) return;
            }
        }

        internal abstract void Apply();
        internal virtual void OnLoop() { }
        internal virtual void Rewind() { elapsed = 0; completedLoops = 0; }

        public void Pause() => playing = false;
        public void Play() => playing = true;
        /// <summary>
        /// Stops the tween without completing it. DOTween's Kill also takes a complete flag that
        /// first moves the tween to its end; this stub has no form of that flag.
        /// </summary>
        public void Kill() => alive = false;

        /// <summary>
        /// includeDelay is ignored in this stub, since its tweens have no delay. In DOTween the
        /// flag decides whether the delay is played again.
        /// </summary>
        public void Restart(bool includeDelay = true)
        {
            Rewind();
            playing = true;
            alive = true;
            TweenRunner.Keep(this);
        }
    }

    public class Tweener : Tween
    {
        readonly Func<float[]> getter;
        readonly Action<float[]> setter;
        readonly float[] change;
        float[] start, last;
        internal bool relative;
        internal bool blendable;
        internal int waypoint = -1;
        internal TweenCallback<int> waypointChange;
        float[] end;

        internal Tweener(object target, float duration, Func<float[]> getter, Action<float[]> setter, float[] endOrChange, bool relative)
        {
            this.target = target;
            this.duration = duration;
            this.getter = getter;
            this.setter = setter;
            this.relative = relative;
            change = endOrChange;
        }

        internal override void Apply()
        {
            if (start == null)
            {
                start = getter();
                end = relative ? start.Zip(change, (s, c) => s + c).ToArray() : change;
                last = start;
            }
            float t = duration <= 0 ? 1 : Eases.Evaluate(ease, elapsed / duration);
            int k = completedLoops;
            float[] value = new float[start.Length];
            for (int i = 0; i < value.Length; i++)
            {
                float from = start[i], to = end[i];
                if (loopType == LoopType.Incremental)
                {
                    from += k * (end[i] - start[i]);
                    to += k * (end[i] - start[i]);
                }
                else if (loopType == LoopType.Yoyo && k % 2 == 1)
                {
                    (from, to) = (to, from);
                }
                value[i] = from + (to - from) * t;
            }
            if (target is UnityEngine.Object o && !o)
            {
                alive = false;
                return;
            }
            if (blendable)
            {
                float[] now = getter();
                setter(now.Select((v, i) => v + value[i] - last[i]).ToArray());
            }
            else
            {
                setter(value);
            }
            last = value;
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (start != null) setter(start);
            last = start;
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence() { }

        float End => duration;

        public Sequence Append(Tween t) => Insert(End, t);
        public Sequence AppendInterval(float interval) => Add(new Item { at = End }, End + interval);
        public Sequence AppendCallback(TweenCallback callback) => Add(new Item { at = End, callback = callback }, End);

        public Sequence Insert(float atPosition, Tween t)
        {
            t.inSequence = true;
            TweenRunner.Remove(t);
            return Add(new Item { at = atPosition, tween = t }, atPosition + t.duration);
        }

        Sequence Add(Item item, float end)
        {
            items.Add(item);
            duration = Math.Max(duration, end);
            return this;
        }

        internal override void Apply()
        {
            foreach (Item item in items.ToList())
            {
                if (elapsed < item.at) continue;
                if (item.tween != null)
                {
                    float local = Math.Min(elapsed - item.at, item.tween.duration);
                    item.tween.elapsed = local;
                    item.tween.Apply();
                    if (local >= item.tween.duration && !item.fired)
                    {
                        item.fired = true;
                        item.tween.onComplete?.Invoke();
                    }
                }
                else if (item.callback != null && !item.fired)
                {
                    item.fired = true;
                    item.callback();
                }
            }
        }

        internal override void OnLoop()
        {
            foreach (Item item in items) item.fired = false;
        }
    }

    /// <summary>Updates the running tweens once a frame, after the behaviours.</summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Scene.AfterUpdate += Update;
            }
            running.Add(t);
        }

        public static void Remove(Tween t) => running.Remove(t);

        static void Update(float scaled, float unscaled)
        {
            foreach (Tween t in running.ToArray())
                if (t.alive && t.playing) t.Advance(t.unscaled ? unscaled : scaled);
            running.RemoveAll(t => !t.alive);
        }

        public static int Kill(object target)
        {
            int n = 0;
            foreach (Tween t in running.Where(t => t.alive && ReferenceEquals(t.target, target)))
            {
                t.alive = false;
                n++;
            }
            running.RemoveAll(t => !t.alive);
            return n;
        }

        public static void Keep(Tween t)
        {
            if (!running.Contains(t)) running.Add(t);
        }
    }

    internal static class Eases
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Calls back with the index of each waypoint the path reaches.</summary>
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t is Tweener tw) tw.waypointChange = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float[] V(Vector3 v) => new[] { v.x, v.y, v.z };
        static Vector3 V(float[] a) => new Vector3(a[0], a[1], a[2]);

        static Tweener Move(Transform t, float duration, Vector3 end, bool relative) =>
            new Tweener(t, duration, () => V(t.localPosition), a => t.localPosition = V(a), V(end), relative);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => Move(t, duration, endValue, false);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () => new[] { t.localPosition.y }, a => t.localPosition = new Vector3(t.localPosition.x, a[0], t.localPosition.z), new[] { endValue }, false);

        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration)
        {
            Tweener tw = Move(t, duration, byValue, true);
            tw.blendable = true;
            return tw;
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => V(t.localScale), a => t.localScale = V(a), V(endValue), false);

        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);

        static Tweener Rotate(Transform t, float duration, float[] endOrChange, bool relative) =>
            new Tweener(t, duration, () => V(t.localEulerAngles), a => t.localRotation = Quaternion.Euler(a[0], a[1], a[2]), endOrChange, relative);

        /// <summary>Fast turns the short way to the end angles; the Add modes turn by the given angles.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Both Add modes add the angles to the local Euler angles here, whereas DOTween turns
            // around the world axes for WorldAxisAdd.
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) return Rotate(t, duration, V(endValue), true);
            Vector3 now = t.localEulerAngles;
            float[] change = new[] { endValue.x - now.x, endValue.y - now.y, endValue.z - now.z };
            if (mode == RotateMode.Fast)
                for (int i = 0; i < 3; i++) change[i] = ((change[i] % 360) + 540) % 360 - 180;
            return Rotate(t, duration, change, true);
        }

        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration)
        {
            Tweener tw = Rotate(t, duration, V(byValue), true);
            tw.blendable = true;
            return tw;
        }

        /// <summary>Straight segments through the points in order, timed by their lengths.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathType, pathMode and resolution are ignored in this stub, so CatmullRom still
            // gives straight segments. DOTween curves the path through the points for CatmullRom.
            Vector3[] points = null;
            float[] lengths = null;
            Tweener tw = null;
            tw = new Tweener(t, duration, () =>
            {
                points = new[] { t.localPosition }.Concat(path).ToArray();
                lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                return new[] { 0f };
            }, a =>
            {
                float d = a[0] * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < d) i++;
                float seg = lengths[i] - lengths[i - 1];
                t.localPosition = Vector3.Lerp(points[i - 1], points[i], seg <= 0 ? 1 : (d - lengths[i - 1]) / seg);
                int reached = Array.FindLastIndex(lengths, l => l <= d + 1e-4f) - 1;
                if (reached > tw.waypoint)
                {
                    tw.waypoint = reached;
                    tw.waypointChange?.Invoke(reached);
                }
            }, new[] { 1f }, false);
            return tw;
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            new Tweener(g, duration, () => new[] { g.color.r, g.color.g, g.color.b, g.color.a },
                a => g.color = new Color(a[0], a[1], a[2], a[3]), new[] { endValue.r, endValue.g, endValue.b, endValue.a }, false);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            new Tweener(g, duration, () => new[] { g.alpha }, a => g.alpha = a[0], new[] { endValue }, false);

        /// <summary>
        /// complete is ignored in this stub. In DOTween, complete true brings each tween to its end
        /// and fires its completion callbacks before killing it.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => TweenRunner.Kill(target);
    }
}
