/*
 * Color helpers for theme code: scaling brightness, parsing hex strings into colors, and picking
 * dark or white text for a background; GetLetterColor builds its results through
 * ConvertStringToColor.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace Evdanor.Themes.Services
{
    public static class ColorServices
    {
        /// <summary>
        /// Change the brightness of a color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="percent">Examples: 30% => 30, 150% => 150</param>
        /// <returns></returns>
        public static Color ChangeBrightness(Color color, int percent)
        {
            // Integer math truncates before the clamp, and alpha is kept: R 200 at 150 gives 255
            // (300 clamped), at 30 gives 60.
            return (Color.FromArgb(color.A,
                (byte)Math.Clamp(color.R * percent / 100, 0, 255),
                (byte)Math.Clamp(color.G * percent / 100, 0, 255),
                (byte)Math.Clamp(color.B * percent / 100, 0, 255)));
        }

        public static Color ConvertStringToColor(string hex)
        {
            // Eight digits put alpha first; otherwise alpha is 255 and "#1A2B3C" gives 26, 43, 60.
            // Fewer than six digits make Substring throw, non-hex digits make byte.Parse throw.
            hex = hex.Replace("#", string.Empty);

            byte a = Byte.MaxValue;
            var offset = 0;
            if (hex.Length == 8)
            {
                a = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
                offset = 2;
            }

            var r = byte.Parse(hex.Substring(offset, 2), NumberStyles.HexNumber);
            var g = byte.Parse(hex.Substring(offset + 2, 2), NumberStyles.HexNumber);
            var b = byte.Parse(hex.Substring(offset + 4, 2), NumberStyles.HexNumber);

            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Get letter color, based on comparedColor to choose between black and white
        /// </summary>
        /// <param name="comparedColor"></param>
        /// <returns></returns>
        public static Color GetLetterColor(Color comparedColor)
        {
            Color dynamicFontColor;
            // Weighted brightness from 0 to 255; yellow (255,255,0) scores about 226 and gets dark
            // gray text, pure blue about 29 and gets white.
            double grayscalePosition = (comparedColor.R * 0.299) + (comparedColor.G * 0.587) + (comparedColor.B * 0.114);
            if (grayscalePosition > 149)
                dynamicFontColor = ConvertStringToColor("#333333");
            else
                dynamicFontColor = ConvertStringToColor("#ffffff");

            return dynamicFontColor;
        }
    }
}
