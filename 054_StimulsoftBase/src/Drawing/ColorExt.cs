using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Extension methods of colors.
    /// </summary>
    public static class ColorExt
    {
        #region Methods
        /// <summary>
        /// Returns the color made fully opaque.
        /// </summary>
        public static Color RemoveAlpha(this Color color)
        {
            return Color.FromArgb(255, color);
        }

        /// <summary>
        /// Returns the color with the alpha (0 to 255).
        /// </summary>
        public static Color ChangeAlpha(this Color color, int alpha)
        {
            return Color.FromArgb(alpha, color);
        }

        /// <summary>
        /// Returns the color made lighter by adding the value to each channel (StiColorUtils.Light).
        /// </summary>
        public static Color Light(this Color color, byte value)
        {
            return StiColorUtils.Light(color, value);
        }
        #endregion
    }
}
