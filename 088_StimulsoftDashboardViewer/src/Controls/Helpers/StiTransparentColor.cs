/*
 * Returns the color with its alpha forced to 255 and its red, green and blue kept; opaque colors
 * come back unchanged.
 */
using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    internal static class StiTransparentColor
    {
        internal static Color Fix(Color color)
        {
            return color.A >= 255 ? color : Color.FromArgb(255, color.R, color.G, color.B);
        }
    }
}
