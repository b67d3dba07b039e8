// A small working replacement for the DOTween tweening library (which is not to be had here).
// It covers only the calls the game makes: DOMove, DOMoveY, DOScale, DORotate and DOFade shortcuts,
// Tween.OnComplete, Tween.Kill and DOTween.KillAll. Every tween uses DOTween's default ease, OutQuad,
// and is stepped once per frame on Time.deltaTime from UnityEngine.Host.tweenUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal float elapsed;
        internal bool done;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        TweenCallback onComplete;

        // begin() reads the start value, as DOTween does on the tween's first update, and returns
        // apply: apply(e) sets the target to the eased progress e; apply(1) must set the exact end value.
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            TweenManager.Add(this);
        }

        void Apply(float eased)
        {
            if (apply == null)
            {
                apply = begin();
            }
            apply(eased);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public void Kill(bool complete = false)
        {
            if (done)
            {
                return;
            }
            if (complete && target)
            {
                Complete();
                return;
            }
            done = true;
            TweenManager.Remove(this);
        }

        internal void Step(float eased)
        {
            Apply(eased);
        }

        // Sets the end value, removes the tween, then calls OnComplete once.
        internal void Complete()
        {
            done = true;
            TweenManager.Remove(this);
            Apply(1f);
            if (onComplete == null)
            {
                return;
            }
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static class DOTween
    {
        public static int KillAll(bool complete = false)
        {
            return TweenManager.KillAll(complete);
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float e)
        {
            return e >= 1f ? b : a + (b - a) * e;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? MathF.Round(v) : v;
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 start = target.position;
                return e =>
                {
                    Vector3 p = Lerp(start, endValue, e);
                    target.position = new Vector3(Snap(p.x, snapping), Snap(p.y, snapping), Snap(p.z, snapping));
                };
            });
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tween(target, duration, () =>
            {
                float start = target.position.y;
                return e =>
                {
                    Vector3 p = target.position;
                    p.y = Snap(Lerp(start, endValue, e), snapping);
                    target.position = p;
                };
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return e => target.localScale = Lerp(start, endValue, e);
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion end = Quaternion.Euler(endValue);
            return new Tween(target, duration, () =>
            {
                Quaternion start = target.rotation;
                return e => target.rotation = e >= 1f ? end : Quaternion.Slerp(start, end, e);
            });
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tween DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tween DOFade(this UnityEngine.UI.Text target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        static Tween Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float start = get().a;
                return e =>
                {
                    Color c = get();
                    c.a = Lerp(start, endValue, e);
                    set(c);
                };
            });
        }
    }
}

namespace DG.Tweening.Core
{
    // Runs the live tweens once per frame; registers with the engine before the first tween is added.
    public static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            Host.tweenUpdate += Tick;
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static int KillAll(bool complete)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.done)
                {
                    t.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        // Tweens added during this tick are not in the snapshot, so they start on the next frame.
        static void Tick()
        {
            if (tweens.Count == 0)
            {
                return;
            }
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.done)
                {
                    continue;
                }
                if (!t.target)
                {
                    t.done = true;
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += dt;
                if (t.elapsed >= t.duration)
                {
                    t.Complete();
                    continue;
                }
                float k = 1f - t.elapsed / t.duration;
                t.Step(1f - k * k);
            }
        }
    }
}
