using System;
using System.Windows.Media;

namespace LorlaDor
{
    public static class JColor
    {
        /// <summary>
        /// 0 gives red, 0.5 yellow and 1 green.
        /// </summary>
        public static Color ColorGradient(double value)
        {
            value = Math.Max(0, Math.Min(1, value));
            return Color.FromRgb((byte)(255 * Math.Min(1, 2 - 2 * value)), (byte)(255 * Math.Min(1, 2 * value)), 0);
        }
    }
}
