// Stand-in for DOTween (DG.Tweening): tweens that move their target from its value at their start
// to the end value over their duration after their delay, eased, in game or real time; sequences
// play their tweens in turn. They are stepped each frame by a hidden object's Update.
// Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        OutCubic,
        OutBack
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float _delay;
        internal int _loops = 1;
        internal bool _unscaled;
        internal Ease _ease = Ease.Linear;
        internal TweenCallback _onComplete;
        private float _elapsed;
        private int _loopsDone;

        internal abstract float Duration { get; }

        internal abstract bool TargetAlive { get; }

        // Puts the target where it is at time t (0 to Duration) of the current loop.
        internal abstract void Goto(float t);

        internal virtual void Rewind()
        {
        }

        // Steps by dt; true once the last loop has ended.
        internal bool Step(float dt)
        {
            _elapsed += dt;
            float t = _elapsed - _delay;
            while (t >= 0f)
            {
                if (t < Duration)
                {
                    Goto(t);
                    return false;
                }

                Goto(Duration);
                _loopsDone++;
                if (_loops >= 0 && _loopsDone >= _loops)
                {
                    _onComplete?.Invoke();
                    return true;
                }

                Rewind();
                t = Duration > 0f ? t - Duration : -1f;
                _elapsed = _delay + Math.Max(t, 0f);
            }
            return false;
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Object _target;
        private readonly float _duration;
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        // begin reads the start value when the tween starts and returns how to set an eased 0 to 1.
        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            DOTween.Add(this);
        }

        internal override float Duration => _duration;

        internal override bool TargetAlive => _target != null;

        internal override void Goto(float t)
        {
            _apply = _apply ?? _begin();
            _apply(Evaluate(_ease, _duration > 0f ? t / _duration : 1f));
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCubic:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBack:
                    const float overshoot = 1.70158f;
                    return 1f + (overshoot + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + overshoot * (t - 1f) * (t - 1f);
                default:
                    return t;
            }
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private readonly HashSet<Tween> _finished = new HashSet<Tween>();

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal override float Duration => _tweens.Sum(t => t._delay + t.Duration);

        internal override bool TargetAlive => _tweens.All(t => t.TargetAlive);

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            _tweens.Add(tween);
            return this;
        }

        internal override void Goto(float t)
        {
            float start = 0f;
            foreach (Tween tween in _tweens)
            {
                float local = t - start - tween._delay;
                if (local >= 0f && !_finished.Contains(tween))
                {
                    tween.Goto(Math.Min(local, tween.Duration));
                    if (local >= tween.Duration)
                    {
                        _finished.Add(tween);
                    }
                }
                start += tween._delay + tween.Duration;
            }
        }

        internal override void Rewind() => _finished.Clear();
    }

    public static class DOTween
    {
        private static DOTweenComponent _runner;

        public static Sequence Sequence() => new Sequence();

        internal static void Add(Tween tween)
        {
            if (_runner == null)
            {
                _runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            _runner._tweens.Add(tween);
        }

        internal static void Remove(Tween tween) => _runner?._tweens.Remove(tween);
    }

    /// <summary>The hidden object's component that steps every running tween.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> _tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                // Tweens whose target is destroyed stop without completing.
                if (!tween.TargetAlive || tween.Step(tween._unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is; a null tween is ignored.</summary>
        public static void Kill(this Tween tween) => DOTween.Remove(tween);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween._ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween._delay = delay;
            return tween;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween._loops = loops;
            return tween;
        }

        /// <summary>True counts real time, false game time.</summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween._unscaled = isIndependentUpdate;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween._onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { Vector3 from = target.position; return k => target.position = Vector3.LerpUnclamped(from, endValue, k); });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { float from = target.localPosition.x; return k => target.localPosition = new Vector3(from + (endValue - from) * k, target.localPosition.y, target.localPosition.z); });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { float from = target.localPosition.y; return k => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * k, target.localPosition.z); });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => { Vector3 from = target.localScale; return k => target.localScale = Vector3.LerpUnclamped(from, endValue, k); });

        /// <summary>Shakes the camera around its place, less and less, and puts it back.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Transform transform = target.transform;
            System.Random random = new System.Random(vibrato);
            return new Tweener(target, duration, () =>
            {
                Vector3 from = transform.position;
                return k =>
                {
                    double angle = random.NextDouble() * 2 * Math.PI;
                    float offset = k < 1f ? strength * (fadeOut ? 1f - k : 1f) : 0f;
                    transform.position = from + new Vector3((float)Math.Cos(angle) * offset, (float)Math.Sin(angle) * offset, 0f);
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { Vector3 from = target.anchoredPosition; return k => target.anchoredPosition = Vector3.LerpUnclamped(from, endValue, k); });

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { Vector3 from = target.anchoredPosition3D; return k => target.anchoredPosition3D = Vector3.LerpUnclamped(from, endValue, k); });

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () => { Vector3 from = target.sizeDelta; return k => target.sizeDelta = Vector3.LerpUnclamped(from, endValue, k); });

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            new Tweener(target, duration, () => { Color from = target.color; return k => target.color = Color.LerpUnclamped(from, endValue, k); });

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            new Tweener(target, duration, () => { float from = target.color.a; return k => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * k); });
    }
}
