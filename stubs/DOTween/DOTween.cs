// Small working replacement for DOTween, written from the calls in src/; not DOTween's code.
// Tweens move values by scaled time inside the Unity stand-in's frame, in the order they were made.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate float DOGetter();
    public delegate void DOSetter(float value);
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutSine, OutQuad, OutCubic }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool started, complete, killed;

        internal static float Eased(Ease ease, float t) => ease switch
        {
            Ease.Linear => t,
            Ease.InSine => 1 - (float)Math.Cos(t * Math.PI / 2),
            Ease.OutSine => (float)Math.Sin(t * Math.PI / 2),
            Ease.OutCubic => 1 - (1 - t) * (1 - t) * (1 - t),
            _ => t * (2 - t),
        };

        // Puts the tween at a time on its own timeline; its start values are taken the first time.
        internal abstract void Goto(float at);

        internal void Update(float dt)
        {
            elapsed += dt;
            Goto(Math.Min(elapsed, duration));
            if (elapsed >= duration) complete = true;
        }

        public void Kill(bool complete = false)
        {
            if (killed || this.complete) return;
            if (complete)
            {
                Goto(duration);
                this.complete = true;
            }
            killed = true;
        }

        public CustomYieldInstruction WaitForCompletion() => new Completion(this);

        sealed class Completion : CustomYieldInstruction
        {
            readonly Tween tween;
            public Completion(Tween tween) { this.tween = tween; }
            public override bool keepWaiting => !tween.complete && !tween.killed;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Goto(float at)
        {
            if (target is not null && !target) return;
            if (!started)
            {
                started = true;
                begin();
            }
            apply(Eased(ease, duration <= 0 ? 1 : Math.Clamp(at / duration, 0, 1)));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        int fired;

        // A sequence's ease runs over its whole timeline; unset, it is Linear, unlike a tweener's.
        internal Sequence() { ease = Ease.Linear; }

        // Runs, in order, what the timeline has reached; a Kill from a callback stops the rest.
        internal override void Goto(float at)
        {
            float position = duration <= 0 ? 0 : duration * Eased(ease, Math.Clamp(at / duration, 0, 1));
            for (int i = 0; i < items.Count && !killed; i++)
            {
                var (start, tween, callback) = items[i];
                if (start > position + 1e-5f) break;
                if (tween != null && !tween.complete)
                {
                    tween.Goto(position - start);
                    tween.complete = position - start >= tween.duration - 1e-5f;
                }
                if (callback != null && i >= fired)
                {
                    fired = i + 1;
                    try { callback(); }
                    catch (Exception e) { Engine.Report(e); }
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.AfterCoroutines += Update;
            Engine.SceneLoading += tweens.Clear;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => tweens.Remove(tween);

        // Tweens of destroyed targets are killed quietly.
        static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.killed || t.complete || t.target is not null && !t.target) t.killed |= !t.complete;
                else
                {
                    try { t.Update(Time.deltaTime); }
                    catch (Exception e) { Engine.Report(e); }
                }
                if (t.killed || t.complete) tweens.Remove(t);
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter getter, DOSetter setter, float endValue, float duration)
        {
            float start = 0;
            return Add(new Tweener(null, duration, () => start = getter(), e => setter(start + (endValue - start) * e)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        // Every tween here is killed once complete, as src/ asks (SetAutoKill(true)).
        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion = true) where T : Tween => tween;

        public static Sequence Append(this Sequence s, Tween tween)
        {
            DOTween.Remove(tween);
            s.items.Add((s.duration, tween, null));
            s.duration += tween.duration;
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.items.Add((s.duration, null, callback));
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Action begin, Action<float> apply) =>
            DOTween.Add(new Tweener(target, duration, begin, apply));

        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return Make(t, duration, () => start = t.position, e => t.position = start + (endValue - start) * e);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            float start = 0;
            return Make(t, duration, () => start = t.position.x,
                e => t.position = new Vector3(Lerp(start, endValue, e), t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            float start = 0;
            return Make(t, duration, () => start = t.position.y,
                e => t.position = new Vector3(t.position.x, Lerp(start, endValue, e), t.position.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float start = 0;
            return Make(t, duration, () => start = t.localPosition.y,
                e => t.localPosition = new Vector3(t.localPosition.x, Lerp(start, endValue, e), t.localPosition.z));
        }

        // Fast turns the shortest way; FastBeyond360 turns through the whole difference.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Only z is tweened, and x and y are set to 0, unlike DOTween, which rotates toward
            // all three axes of endValue.
            float start = 0, change = 0;
            return Make(t, duration, () =>
            {
                start = t.eulerAngles.z;
                change = endValue.z - start;
                if (mode == RotateMode.Fast) change = ((change % 360) + 540) % 360 - 180;
            }, e => t.eulerAngles = new Vector3(0, 0, start + change * e));
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            float start = 0;
            return Make(r, duration, () => start = r.color.a,
                e => r.color = new Color(r.color.r, r.color.g, r.color.b, Lerp(start, endValue, e)));
        }

        public static Tweener DOFloat(this Material m, float endValue, string property, float duration)
        {
            float start = 0;
            return Make(m, duration, () => start = m.GetFloat(property), e => m.SetFloat(property, Lerp(start, endValue, e)));
        }

        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration)
        {
            float start = 0;
            return Make(c, duration, () => start = c.orthographicSize, e => c.orthographicSize = Lerp(start, endValue, e));
        }

        // Shakes around where it started, then puts it back there.
        public static Tweener DOShakePosition(this Camera c, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            // vibrato and randomness are ignored here. Each update jumps to a fresh random offset
            // within reach, while DOTween uses vibrato to set how many shakes occur and randomness
            // to vary their direction.
            Vector3 start = default;
            Tweener shake = Make(c, duration, () => start = c.transform.position, e =>
            {
                float reach = e >= 1 ? 0 : strength * (fadeOut ? 1 - e : 1);
                c.transform.position = start + new Vector3(UnityEngine.Random.Range(-reach, reach), UnityEngine.Random.Range(-reach, reach), 0);
            });
            return shake.SetEase(Ease.Linear);
        }
    }
}
