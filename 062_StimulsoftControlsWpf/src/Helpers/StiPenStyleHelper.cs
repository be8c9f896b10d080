using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// The dash patterns of the engine's pen styles (StiPenStyle) for a WPF line or path.
    /// </summary>
    public static class StiPenStyleHelper
    {
        #region Methods
        /// <summary>
        /// The stroke dash array of the style, in line widths as WPF's own dash styles give them; null for a
        /// solid, double or absent line.
        /// </summary>
        public static DoubleCollection GetStrokeDashArray(this StiPenStyle style)
        {
            switch (style)
            {
                case StiPenStyle.Dash:
                    return new DoubleCollection(DashStyles.Dash.Dashes);

                case StiPenStyle.DashDot:
                    return new DoubleCollection(DashStyles.DashDot.Dashes);

                case StiPenStyle.DashDotDot:
                    return new DoubleCollection(DashStyles.DashDotDot.Dashes);

                case StiPenStyle.Dot:
                    return new DoubleCollection(DashStyles.Dot.Dashes);

                default:
                    return null;
            }
        }
        #endregion
    }
}
