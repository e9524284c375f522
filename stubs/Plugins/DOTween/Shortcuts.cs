// Stand-in for DOTween's shortcut extensions: ShortcutExtensions (Transform, Material) and the
// modules DOTweenModuleUI (CanvasGroup) and DOTweenModuleAudio (AudioSource). Each tween
// targets the component it moves, so it dies with it.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return e => target.localPosition = Lerp(from, endValue, e, snapping);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(target, duration, () =>
            {
                float from = target.localPosition.x;
                return e =>
                {
                    Vector3 position = target.localPosition;
                    position.x = Snap(from + (endValue - from) * e, snapping);
                    target.localPosition = position;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = Lerp(from, endValue, e, false);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                float from = target.localScale.y;
                return e =>
                {
                    Vector3 scale = target.localScale;
                    scale.y = from + (endValue - from) * e;
                    target.localScale = scale;
                };
            });
        }

        /// <summary>
        /// Shakes the world position vibrato times a second, back and forth around the start, each
        /// swing up to strength (less with fadeOut; randomness 0 to 180 makes the swings uneven),
        /// and ends where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Make(target, duration, () =>
            {
                Vector3 from = target.position;
                int shakes = Math.Max(2, (int)(vibrato * duration));
                Vector3[] points = new Vector3[shakes + 1];
                points[0] = from;
                points[shakes] = from;
                for (int i = 1; i < shakes; i++)
                {
                    // Every axis swings to the same side at each shake, only its size being
                    // random, whereas DOTween picks a random direction for each shake within the
                    // randomness angle.
                    float swing = (i % 2 == 0 ? 1 : -1) * (fadeOut ? 1 - (float)i / shakes : 1);
                    float uneven = Math.Min(randomness, 180) / 180;
                    points[i] = from + new Vector3(
                        strength.x * swing * (1 - uneven * UnityEngine.Random.value),
                        strength.y * swing * (1 - uneven * UnityEngine.Random.value),
                        strength.z * swing * (1 - uneven * UnityEngine.Random.value));
                }
                return e =>
                {
                    float step = e * shakes;
                    int i = Math.Min((int)step, shakes - 1);
                    target.position = Lerp(points[i], points[i + 1], step - i, snapping);
                };
            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Moves the world position to endValue in numJumps hops of jumpPower height; a Sequence, so
        /// more can be appended or joined.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            numJumps = Math.Max(numJumps, 1);
            Tweener jump = DOTween.Make(target, duration, () =>
            {
                Vector3 from = target.position;
                return e =>
                {
                    Vector3 position = Lerp(from, endValue, e, snapping);
                    float hop = e * numJumps - (int)(e * numJumps);
                    position.y += Snap(jumpPower * 4 * hop * (1 - hop), snapping);
                    target.position = position;
                };
            }).SetEase(Ease.Linear);
            return DOTween.Sequence().Append(jump).SetTarget(target);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            // There is no check that the material has the property; DOTween logs an error and
            // returns null when it does not.
            return DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration).SetTarget(target);
        }

        internal static Vector3 Lerp(Vector3 from, Vector3 to, float e, bool snapping)
        {
            return new Vector3(
                Snap(from.x + (to.x - from.x) * e, snapping),
                Snap(from.y + (to.y - from.y) * e, snapping),
                Snap(from.z + (to.z - from.z) * e, snapping));
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(() => target.volume, x => target.volume = x, Math.Max(0, Math.Min(endValue, 1)), duration).SetTarget(target);
        }
    }
}
