// Stand-in for DOTween's static API (DOTween, DOVirtual), its settings and control extensions
// (TweenSettingsExtensions, TweenExtensions) and its Ease curves (Robert Penner's equations).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public static class DOTween
    {
        /// <summary>Creates the object that moves the tweens; tweens here are never recycled and always in safe mode.</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            // All three arguments are ignored, log behaviour included, and nothing is returned,
            // while DOTween's Init applies them and returns an IDOTweenInit for further settings
            // such as SetCapacity.
            DOTweenComponent.Create();
        }

        public static Sequence Sequence()
        {
            return DOTweenComponent.Add(new Sequence());
        }

        /// <summary>
        /// Returns a plain Tweener here, while DOTween gives a TweenerCore&lt;float, float,
        /// FloatOptions&gt;, so its float-specific options cannot be set on the result.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, duration, () =>
            {
                float from = getter();
                return e => setter(from + (endValue - from) * e);
            });
        }

        public static TweenerCore<Vector3, Vector3, SpiralOptions> To(SpiralPlugin plugin, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, SpiralOptions> { endValue = endValue, duration = duration };
            t.capture = () =>
            {
                t.startValue = getter();
                return e => setter(plugin.Evaluate(t, e));
            };
            return DOTweenComponent.Add(t);
        }

        /// <summary>Tweens the alpha only: the other channels are read from the getter at each step.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(null, duration, () =>
            {
                float from = getter().a;
                return e =>
                {
                    Color color = getter();
                    color.a = from + (endValue - from) * e;
                    setter(color);
                };
            });
        }

        public static int KillAll(bool complete = false)
        {
            return DOTweenComponent.Each(t =>
            {
                t.Kill(complete);
                return true;
            });
        }

        public static int CompleteAll(bool withCallbacks = false)
        {
            return DOTweenComponent.Each(t => CompleteOne(t, withCallbacks));
        }

        /// <summary>Completes the tweens whose target is targetOrId (a tween passed here is no target, as in DOTween).</summary>
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            // Only the tween's target is compared; DOTween also completes tweens whose id equals
            // targetOrId, and tweens in this stub have no id.
            return DOTweenComponent.Each(t => t.target == targetOrId && CompleteOne(t, withCallbacks));
        }

        private static bool CompleteOne(Tween t, bool withCallbacks)
        {
            if (t.loops < 0 || t.isComplete)
            {
                return false;
            }
            t.DoComplete(withCallbacks);
            return true;
        }

        internal static Tweener Make(object target, float duration, Func<Action<float>> capture)
        {
            return DOTweenComponent.Add(new Tweener { target = target, duration = duration, capture = capture });
        }
    }

    public static class DOVirtual
    {
        /// <summary>An empty Sequence of the delay that calls back at the end of each of its loops.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence().AppendInterval(delay);
            s.onStepComplete = callback;
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t.loopType);
        }

        /// <summary>-1 loops forever; 0 is taken as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3, SpiralOptions> t, SpiralMode mode, float speed, float frequency, float depth, bool snapping)
        {
            t.plugOptions = new SpiralOptions { mode = mode, speed = speed, frequency = frequency, depth = depth, snapping = snapping };
            return t;
        }
    }

    /// <summary>As DOTween's, these take a null or dead tween quietly.</summary>
    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            t.Complete(false);
        }

        /// <summary>Jumps to the end and fires OnComplete; withCallbacks also fires a Sequence's inner callbacks.</summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t != null)
            {
                t.DoComplete(withCallbacks);
            }
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete)
            {
                t.DoComplete(false);
            }
            t.active = false;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.isPlaying = true;
            }
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>Eased progress for a progress from 0 to 1; each family's Out and InOut come from its In.</summary>
    internal static class EaseManager
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0 || t >= 1)
            {
                return t <= 0 ? 0 : 1;
            }
            if (ease <= Ease.Linear)
            {
                return ease == Ease.Unset ? Evaluate(Ease.OutQuad, t) : t;
            }
            int family = (ease - Ease.InSine) / 3;
            switch ((ease - Ease.InSine) % 3)
            {
                case 0:
                    return In(family, t);
                case 1:
                    return 1 - In(family, 1 - t);
                default:
                    // InOut curves are the In curve mirrored at its usual settings, so InOutBack
                    // and InOutElastic differ from DOTween's, whose InOutBack overshoot is 1.525
                    // times larger and whose InOutElastic period is 1.5 times longer.
                    return t < 0.5f ? In(family, t * 2) / 2 : 1 - In(family, 2 - t * 2) / 2;
            }
        }

        private static float In(int family, float t)
        {
            switch (family)
            {
                case 0:
                    return 1 - (float)Math.Cos(t * Math.PI / 2);
                case 1:
                case 2:
                case 3:
                case 4:
                    return (float)Math.Pow(t, family + 1);
                case 5:
                    return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case 6:
                    return 1 - (float)Math.Sqrt(1 - t * t);
                case 7:
                    return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
                case 8:
                    return t * t * (2.70158f * t - 1.70158f);
                default:
                    return 1 - OutBounce(1 - t);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
