/*
 * Adds DOSpiral extension methods that tween a Transform or a Rigidbody along a spiral through
 * SpiralPlugin. Each overload cleans up its speed and axis, then calls DOTween.To with a getter
 * and setter for the position and passes the axis as the end value. It then tags the tween with
 * its target and applies the spiral options. The static constructor runs before either method.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTweenPro's shortcuts
    /// </summary>
    public static class DOTweenProShortcuts
    {
        static DOTweenProShortcuts() {
            // Ensure plugins are present in AOT builds
            SpiralPlugin sp = new SpiralPlugin();
        }

        #region SpiralTween

        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            // A speed of about zero is replaced by 1, so speed 0 or 0.0000001 behaves like the
            // default.
            if (Mathf.Approximately(speed, 0)) speed = 1;
            // A null or zero axis falls back to Vector3.forward, which is what makes the
            // axis.Value read below safe.
            if (axis == null || (axis != null && axis == Vector3.zero)) axis = Vector3.forward;
            return DOTween.To(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x, axis.Value, duration)
                .SetTarget(target)
                .SetOptions(mode, speed, frequency, depth, snapping);
        }

        public static Tweener DOSpiral(this Rigidbody target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || (axis != null && axis == Vector3.zero)) axis = Vector3.forward;
            // This overload reads the world position and writes each step through MovePosition,
            // whereas the Transform overload uses localPosition.
            return DOTween.To(SpiralPlugin.Get(), () => target.position, target.MovePosition, axis.Value, duration)
                .SetTarget(target)
                .SetOptions(mode, speed, frequency, depth, snapping);
        }

        #endregion
    }
}
