// Stand-in for Unity's UnityEngine.Mathf: float maths helpers with Unity's rules (Round to even,
// Approximately within max(1e-6 * larger magnitude, 8 * float.Epsilon)).
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;

        /// <summary>
        /// A NaN among the values makes this Min give NaN, because Enumerable.Min returns NaN;
        /// Unity's loop only takes a smaller value, so it skips a NaN that is not first.
        /// </summary>
        public static float Min(params float[] values) { return values.Length == 0 ? 0f : values.Min(); }
        public static float Max(params float[] values) { return values.Length == 0 ? 0f : values.Max(); }
        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
        }

        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }
}
