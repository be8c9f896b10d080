using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Takes the margin of an element off its rectangle: the painters and the designer's in-place
    /// editors place the element's content inside it.
    /// </summary>
    public static class StiMarginHelper
    {
        /// <summary>
        /// The rectangle less the element's margin. The margin is in pixels: applyScale multiplies it by
        /// StiScale.Factor (screen rectangles); without it the margin is taken as it is (page rectangles).
        /// </summary>
        public static RectangleD ApplyMargin(IStiElement element, RectangleD rect, bool applyScale = true)
        {
            var margin = (element as IStiMargin)?.Margin;
            if (margin == null || margin.IsDefault) return rect;

            var scale = applyScale ? StiScale.Factor : 1d;

            return new RectangleD(
                rect.X + margin.Left * scale,
                rect.Y + margin.Top * scale,
                rect.Width - (margin.Left + margin.Right) * scale,
                rect.Height - (margin.Top + margin.Bottom) * scale);
        }
    }
}
