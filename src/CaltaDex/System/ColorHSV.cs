/*
 * Converts between Unity Colors and HSV values given as integers: hue 0–360, saturation and value
 * 0–255. FromHsv(int…) wraps the hue and clamps the other two, then scales them to 0–1 for the
 * float overload, which does the standard six-sector HSV-to-RGB conversion. The extension methods
 * h, s and v read the three components back from a Color. Offset chains these: it reads a color's
 * HSV, adds offsets, and rebuilds the color through FromHsv. Reading truncates to integers, so a
 * round trip can shift s and v by one step.
 */
using System;
using System.Linq;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// 色相操作
    /// </summary>
    public static class ColorHSV
    {
        /// <summary>
        /// HSV形式で色を作る
        /// </summary>
        public static Color FromHsv(int h, int s, int v)
        {
            // These two loops bring any hue into 0–359. For example, 725 becomes 365 and then 5,
            // and -30 becomes 330.
            for (; h >= 360; h -= 360)
            { }

            for (; h < 0; h += 360)
            { }

            if (s > 255)
                s = 255;

            if (s < 0)
                s = 0;

            if (v > 255)
                v = 255;

            if (v < 0)
                v = 0;

            // After the wrap and clamps, h is 0–359 and s and v are 0–1, so the range checks in
            // the float overload never fire on this path.
            return FromHsv(h, s / (float)255, v / (float)255);
        }

        /// <summary>
        /// HSV形式で色を作る
        /// </summary>
        /// <param name="h">H(色相)：0～360で指定してください</param>
        /// <param name="s">S(彩度)：0.0～1.0で指定してください</param>
        /// <param name="v">V(輝度値)：0.0～1.0で指定してください</param>
        static Color FromHsv(float h, float s, float v)
        {
            if (h > 360)
                throw new ArgumentOutOfRangeException("h", h, "0～360で指定してください。");
            if (h < 0)
                throw new ArgumentOutOfRangeException("h", h, "0～360で指定してください。");
            if (s > 1)
                throw new ArgumentOutOfRangeException("s", s, "0.0～1.0で指定してください。");
            if (s < 0)
                throw new ArgumentOutOfRangeException("s", s, "0.0～1.0で指定してください。");
            if (v > 1)
                throw new ArgumentOutOfRangeException("v", v, "0.0～1.0で指定してください。");
            if (v < 0)
                throw new ArgumentOutOfRangeException("v", v, "0.0～1.0で指定してください。");

            Color result = Color.clear;

            // Zero saturation gives a gray. v is rounded to a whole step out of 255, so v = 0.5
            // gives 128/255 on all three channels.
            if (s == 0)
            {
                int monocolorValue = Convert.ToInt16(v * 255);
                result = new Color(monocolorValue / 255f, monocolorValue / 255f, monocolorValue / 255f);
            }
            else
            {
                // Hi is the 60-degree sector and f is the position inside it. For h = 200, s = v =
                // 1, Hi is 3 and f is about 0.333, so p = 0, q ≈ 0.667, t ≈ 0.333, and case 3
                // gives RGB (0, 0.667, 1). The % 6 maps h = 360 back to sector 0.
                int Hi = (int)(Mathf.Floor(h / 60) % 6);
                float f = h / 60 - Hi;
                float p = v * (1 - s);
                float q = v * (1 - f * s);
                float t = v * (1 - (1 - f) * s);
                float resultR = 0;
                float resultG = 0;
                float resultB = 0;

                switch (Hi)
                {
                    case 0:
                        resultR = v;
                        resultG = t;
                        resultB = p;
                        break;
                    case 1:
                        resultR = q;
                        resultG = v;
                        resultB = p;
                        break;
                    case 2:
                        resultR = p;
                        resultG = v;
                        resultB = t;
                        break;
                    case 3:
                        resultR = p;
                        resultG = q;
                        resultB = v;
                        break;
                    case 4:
                        resultR = t;
                        resultG = p;
                        resultB = v;
                        break;
                    case 5:
                        resultR = v;
                        resultG = p;
                        resultB = q;
                        break;
                    default:
                        break;
                }
                result = new Color(resultR, resultG, resultB);
            }

            return result;
        }
    }

    public static class ColorExtension
    {
        /// <summary>
        /// 色相を取得(0～360)
        /// </summary>
        public static int h(this Color c)
        {
            float min = Mathf.Min(c.r, c.g, c.b);
            float max = Mathf.Max(c.r, c.g, c.b);

            // Black and all grays have no defined hue, and returning early also avoids a divide by
            // zero through max - min.
            if (max == 0 || max == min)
                return 0;

            float num4 = 0;

            if (max == c.r)
            {
                num4 = 60 * (c.g - c.b) / (max - min);
            }
            else if (max == c.g)
            {
                num4 = 60 * (c.b - c.r) / (max - min) + 120;
            }
            else if (max == c.b)
            {
                num4 = 60 * (c.r - c.g) / (max - min) + 240;
            }

            // Only the red-max branch can come out negative. For example, (1, 0, 0.5) gives 60 *
            // -0.5 = -30, which wraps to 330.
            if (num4 < 0)
                num4 = num4 + 360;

            return (int)Mathf.Round(num4);
        }

        /// <summary>
        /// 彩度を取得(0～255)
        /// </summary>
        public static int s(this Color c)
        {
            float min = Mathf.Min(c.r, c.g, c.b);
            float max = Mathf.Max(c.r, c.g, c.b);

            // The cast truncates rather than rounds, so (1, 0.5, 0.5) gives 127, not 128.
            return (max == 0) ? 0 : (int)(255 * (max - min) / max);
        }

        /// <summary>
        /// 輝度値を取得(0～255)
        /// </summary>
        public static int v(this Color c)
        {
            float max = Mathf.Max(c.r, c.g, c.b);

            return (int)(255 * max);
        }

        /// <summary>
        /// 自身の色相にオフセットを足した色を作成
        /// </summary>
        /// <param name="offsetH">色相のオフセット値 0～360</param>
        /// <param name="offsetS">彩度のオフセット値 -255～255</param>
        /// <param name="offsetV">輝度値のオフセット値 -255～255</param>
        public static Color Offset(this Color c, int offsetH, int offsetS, int offsetV)
        {
            // The sums can leave the valid ranges, for example hue 350 + 30 = 380. The int FromHsv
            // wraps that to 20 and clamps s and v to 0–255.
            int h = c.h() + offsetH;
            int s = c.s() + offsetS;
            int v = c.v() + offsetV;

            return ColorHSV.FromHsv(h, s, v);
        }


        public static string ToString2(this Color c)
        {
            // Prints the raw 0–1 RGB floats next to the integer HSV values from the extension
            // methods above.
            return string.Format("R={0}, G={1}, B={2}, H={3}, S={4}, V={5}", c.r, c.g, c.b, c.h(), c.s(), c.v());
        }
    }
}
