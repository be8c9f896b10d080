using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Takes the padding of an element off its rectangle: the painters place the element's content
    /// inside it.
    /// </summary>
    public static class StiPaddingHelper
    {
        /// <summary>
        /// The rectangle less the element's padding, the padding multiplied by the scale.
        /// </summary>
        public static RectangleD ApplyPadding(IStiElement element, RectangleD rect, double scale = 1d)
        {
            var padding = (element as IStiPadding)?.Padding;
            if (padding == null || padding.IsDefault) return rect;

            return new RectangleD(
                rect.X + padding.Left * scale,
                rect.Y + padding.Top * scale,
                rect.Width - (padding.Left + padding.Right) * scale,
                rect.Height - (padding.Top + padding.Bottom) * scale);
        }
    }
}
