// Stand-in for DOTween Pro's spiral plugin (SpiralPlugin, SpiralOptions, SpiralMode), the names that
// src/DG/Tweening/DOTweenProShortcuts.cs uses: the tween's end value is the spiral's axis.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum SpiralMode
    {
        Expand,
        ExpandThenContract
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct SpiralOptions
    {
        public SpiralMode mode;
        public float speed;
        public float frequency;
        public float depth;
        public bool snapping;
    }
}

namespace DG.Tweening.Plugins
{
    public class SpiralPlugin
    {
        private static SpiralPlugin instance;

        public static SpiralPlugin Get()
        {
            if (instance == null)
            {
                instance = new SpiralPlugin();
            }
            return instance;
        }

        /// <summary>
        /// Circles the axis frequency times a second, the radius growing by speed a second (with
        /// ExpandThenContract shrinking back over the second half), and moves depth a second along the axis.
        /// </summary>
        internal Vector3 Evaluate(TweenerCore<Vector3, Vector3, SpiralOptions> t, float eased)
        {
            SpiralOptions options = t.plugOptions;
            float time = eased * t.duration;
            Vector3 axis = Normalize(t.endValue);
            Vector3 u = Normalize(Cross(axis, Math.Abs(axis.x) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0)));
            Vector3 v = Cross(axis, u);
            float radius = options.speed * (options.mode == SpiralMode.Expand ? time : Math.Min(time, t.duration - time));
            double angle = 2 * Math.PI * options.frequency * time;
            Vector3 offset = u * (float)(Math.Cos(angle) * radius) + v * (float)(Math.Sin(angle) * radius) + axis * (options.depth * time);
            return ShortcutExtensions.Lerp(t.startValue, t.startValue + offset, 1, options.snapping);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        private static Vector3 Normalize(Vector3 a)
        {
            float length = (float)Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
            return new Vector3(a.x / length, a.y / length, a.z / length);
        }
    }
}
