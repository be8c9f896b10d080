using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Surface;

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
        public static Color GetForeColor(IStiElement element, Color? styleColor, bool allowOpacity)
        {
            var color = GetForeColor(element, styleColor);
            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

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
        public static Color GetDashboardBackColor(IStiSurface dashboard)
        {
            return GetDashboardBackColor(dashboard as IStiDashboard, true);
        }

        public static Color GetDashboardBackColor(IStiDashboard dashboard, bool allowOpacity)
        {
            var color = (dashboard as IStiBackColor)?.BackColor ?? Color.Transparent;
            if (color.A == 0)
                color = Color.White;

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        /// <summary>
        /// The style of the element: its own, or, where it takes the dashboard's (Auto), the style of
        /// its dashboard; a dashboard that sets none has the blue style.
        /// </summary>
        public static StiElementStyleIdent GetStyle(IStiElement element)
        {
            var style = (element as IStiDashboardElementStyle)?.Style ?? StiElementStyleIdent.Auto;
            if (style == StiElementStyleIdent.Auto && (element as StiComponent)?.Page is IStiDashboardElementStyle dashboard && dashboard != element)
                style = dashboard.Style;

            return style == StiElementStyleIdent.Auto ? StiElementStyleIdent.Blue : style;
        }

        /// <summary>
        /// The control style of the element's style (see GetStyle); a null element has the blue style.
        /// </summary>
        public static StiControlElementStyle GetControlStyle(IStiElement element)
        {
            return StiControlElementStyle.Get(GetStyle(element));
        }

        public static bool IsDarkStyle(IStiElement element)
        {
            return IsDarkStyle(GetStyle(element));
        }

        /// <summary>
        /// Whether the style draws light text on dark backs.
        /// </summary>
        public static bool IsDarkStyle(StiElementStyleIdent style)
        {
            switch (style)
            {
                case StiElementStyleIdent.Dark:
                case StiElementStyleIdent.Black:
                case StiElementStyleIdent.DarkTransparent:
                case StiElementStyleIdent.DarkTurquoise:
                case StiElementStyleIdent.Office2013DarkBlue:
                    return true;

                default:
                    return false;
            }
        }
        #endregion
    }
}
