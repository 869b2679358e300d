/*
 * Holds hue, saturation and lightness, converting to RGB on demand with the chroma formula; from
 * RGB it uses GetHue, GetSaturation and GetBrightness from System.Drawing, which compute HSL
 * values. Setters store values unclamped.
 */
using System;
using System.Drawing;

namespace Veltetec.oComponent
{
    /// <summary>
    /// HSL 颜色：色相 Hue (0~360)，饱和度 Saturation (0~1)，亮度 Lightness (0~1)
    /// </summary>
    internal class HSLColor
    {
        private double hue = 0;
        private double saturation = 0;
        private double lightness = 0;

        public HSLColor()
        {
        }

        /// <summary>
        /// 由RGB颜色构造
        /// </summary>
        public HSLColor(Color color)
        {
            hue = color.GetHue();
            saturation = color.GetSaturation();
            lightness = color.GetBrightness();
        }

        public double Hue
        {
            get { return hue; }
            set { hue = value; }
        }

        public double Saturation
        {
            get { return saturation; }
            set { saturation = value; }
        }

        public double Lightness
        {
            get { return lightness; }
            set { lightness = value; }
        }

        /// <summary>
        /// 对应的RGB颜色
        /// </summary>
        public Color Color
        {
            get
            {
                // Chroma; example: lightness 0.5, saturation 1 gives c = 1.
                double c = (1 - Math.Abs(2 * lightness - 1)) * saturation;
                // Wraps negative and large hues into 0..360, then scales to 0..6; example: hue 210
                // gives h 3.5 and x = 0.5, case 3 gives g 0.5, b 1, m 0, giving RGB (0, 128, 255).
                double h = ((hue % 360) + 360) % 360 / 60;
                double x = c * (1 - Math.Abs(h % 2 - 1));
                double m = lightness - c / 2;
                double r = 0, g = 0, b = 0;
                switch ((int)h)
                {
                    case 0: r = c; g = x; break;
                    case 1: r = x; g = c; break;
                    case 2: g = c; b = x; break;
                    case 3: g = x; b = c; break;
                    case 4: r = x; b = c; break;
                    // Covers h from 5 up to 6.
                    default: r = c; b = x; break;
                }
                return Color.FromArgb(ToByte(r + m), ToByte(g + m), ToByte(b + m));
            }
        }

        private static int ToByte(double v)
        {
            // Clamped to 0..1 before scaling to 0..255.
            return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        }
    }
}
