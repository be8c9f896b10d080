using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Rectangles of a component element: its frame inside the element margins and the part of the
    /// frame below the title band.
    /// </summary>
    public static class StiComponentElementHelper
    {
        #region Methods
        /// <summary>
        /// Returns the rectangle cut in by the element margins scaled by the zoom; without margins the
        /// rectangle is returned as it is.
        /// </summary>
        public static RectangleD ConvertElementMargins(IStiComponentElement element, RectangleD rect, double zoom)
        {
            var margins = element.ElementMargins;
            if (margins == null || margins.IsEmpty)
                return rect;

            return new RectangleD(
                rect.Left + margins.Left * zoom,
                rect.Top + margins.Top * zoom,
                rect.Width - (margins.Left + margins.Right) * zoom,
                rect.Height - (margins.Top + margins.Bottom) * zoom);
        }

        /// <summary>
        /// Returns the part of the rectangle below the title band. The band is as high as the title
        /// text measured in the title font, times the zoom (as the painters draw it).
        /// </summary>
        public static RectangleD ConvertElementTitle(IStiComponentElement element, Graphics g, RectangleD rect, double zoom)
        {
            var titleHeight = g.MeasureString(element.TitleText, element.TitleFont).Height * zoom;

            return new RectangleD(rect.Left, rect.Top + titleHeight, rect.Width, rect.Height - titleHeight);
        }
        #endregion
    }
}
