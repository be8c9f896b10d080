using System.Drawing;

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
        #endregion
    }
}
