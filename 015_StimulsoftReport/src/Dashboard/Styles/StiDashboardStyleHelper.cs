using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Gives the colors and fonts of dashboard elements from their styles.
    /// </summary>
    public static class StiDashboardStyleHelper
    {
        #region Methods
        /// <summary>
        /// The font that the element draws a part with: the styles of the elements set colors, not
        /// fonts, so the font of the part is kept.
        /// </summary>
        public static Font GetElementFontFromStyle(IStiElement element, Font font)
        {
            return font;
        }

        /// <summary>
        /// The back color of the element: its own where it sets one, else the color of its style part,
        /// else white. Without opacity the color is made solid.
        /// </summary>
        public static Color GetBackColor(IStiElement element, Color? styleColor = null, bool allowOpacity = true)
        {
            var color = (element as IStiBackColor)?.BackColor ?? Color.Transparent;
            if (color.A == 0)
                color = styleColor ?? Color.White;

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        /// <summary>
        /// The fore color of the element: its own where it sets one, else the color of its style part
        /// where that is set, else black.
        /// </summary>
        public static Color GetForeColor(IStiElement element, Color? styleColor = null)
        {
            var color = (element as IStiForeColor)?.ForeColor ?? Color.Transparent;
            if (color.A > 0)
                return color;

            return styleColor != null && styleColor.Value.A > 0 ? styleColor.Value : Color.Black;
        }

        /// <summary>
        /// The back color of the dashboard: its own where it sets one, else white.
        /// </summary>
        public static Color GetDashboardBackColor(IStiDashboard dashboard, bool allowOpacity)
        {
            var color = (dashboard as IStiBackColor)?.BackColor ?? Color.Transparent;
            if (color.A == 0)
                color = Color.White;

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }
        #endregion
    }
}
