// Stand-in for the DOTween tweening package (DG.Tweening): sequences, jump and scale tweens, eases, loops.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Object = UnityEngine.Object;

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public T1 startValue;
        public T2 endValue;
        Func<T1> getter;
        Action<T1> setter;
        Func<T1, T2, float, T1> lerp;
        bool started;

        internal TweenerCore(object target, Func<T1> getter, Action<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            this.target = target; this.getter = getter; this.setter = setter;
            this.endValue = endValue; this.duration = duration; this.lerp = lerp;
        }

        internal override void Apply(float p)
        {
            if (!started) { startValue = getter(); started = true; }
            setter(lerp(startValue, endValue, p));
        }
    }
}

namespace DG.Tweening
{
    public interface IDOTweenInit { }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    /// <summary>
    /// Only seven eases exist here; DOTween has many more, such as sine, elastic and bounce.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic }

    public static class DOTween
    {
        class Settings : IDOTweenInit { }

        class TweenRunner : MonoBehaviour
        {
            void Update() { Advance(Time.deltaTime); }
        }

        static readonly IDOTweenInit settings = new Settings();
        static readonly List<Tween> live = new List<Tween>();
        static TweenRunner runner;

        /// <summary>
        /// All three settings are ignored here, where DOTween applies them.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return settings;
        }

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                live.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            live.Add(t);
        }

        internal static void Remove(Tween t) { live.Remove(t); }

        internal static int Kill(Component c, bool complete)
        {
            object a = c, b = c.transform;
            int n = 0;
            foreach (Tween t in live.ToArray())
            {
                // A tween aimed at the component's transform is killed too, where DOTween kills
                // only tweens whose target or id is the component itself.
                if (t.target == null || (t.target != a && t.target != b)) continue;
                if (complete) t.Goto(t.duration);
                t.isPlaying = false;
                live.Remove(t);
                n++;
            }
            return n;
        }

        static void Advance(float dt)
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.Dead()) { live.Remove(t); continue; }
                if (t.isPlaying) t.Update(dt);
                if (t.complete) live.Remove(t);
            }
        }
    }

    public abstract class Tween
    {
        public float duration;
        public float elapsed;
        public int loops = 1;
        /// <summary>
        /// An unset ease is Linear here, where DOTween defaults to OutQuad.
        /// </summary>
        public Ease ease;
        public bool isPlaying;
        public bool complete;
        public object target;
        int loopsDone;

        internal Tween()
        {
            isPlaying = true;
            DOTween.Add(this);
        }

        public void Update(float dt)
        {
            if (complete) return;
            elapsed += dt;
            while (elapsed >= duration)
            {
                loopsDone++;
                if ((loops >= 0 && loopsDone >= Math.Max(loops, 1)) || duration <= 0)
                {
                    elapsed = duration;
                    Goto(duration);
                    complete = true;
                    isPlaying = false;
                    return;
                }
                elapsed -= duration;
            }
            Goto(elapsed);
        }

        internal void Goto(float time)
        {
            Apply(Eval(ease, duration <= 0 ? 1f : Math.Clamp(time / duration, 0f, 1f)));
        }

        internal abstract void Apply(float p);

        internal virtual bool Dead()
        {
            return target is Object o && o == null;
        }

        static float Eval(Ease e, float p)
        {
            float q = 1f - p;
            switch (e)
            {
                case Ease.InQuad: return p * p;
                case Ease.OutQuad: return 1f - q * q;
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * q * q;
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1f - q * q * q;
                case Ease.InOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * q * q * q;
                default: return p;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();

        internal Sequence() { }

        internal void Add(Tween t)
        {
            DOTween.Remove(t);
            children.Add(t);
            starts.Add(duration);
            duration += t.duration;
        }

        internal override void Apply(float p)
        {
            float time = p * duration;
            for (int i = 0; i < children.Count; i++)
                if (time >= starts[i]) children[i].Goto(Math.Min(time - starts[i], children[i].duration));
        }

        internal override bool Dead()
        {
            if (base.Dead()) return true;
            foreach (Tween t in children) if (t.Dead()) return true;
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(numJumps, 1);
            var move = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, v => target.position = v, endValue, duration,
                (a, b, p) =>
                {
                    float f = p * jumps;
                    f -= (float)Math.Floor(f);
                    if (p >= 1f) f = 0f;
                    Vector3 v = a + (b - a) * p + Vector3.up * (jumpPower * 4f * f * (1f - f));
                    return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
                });
            Sequence s = new Sequence();
            s.target = target;
            s.Add(move);
            return s;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v, endValue, duration,
                (a, b, p) => a + (b - a) * p);
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (!t.complete) t.isPlaying = true;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t);
            return s;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }
}
