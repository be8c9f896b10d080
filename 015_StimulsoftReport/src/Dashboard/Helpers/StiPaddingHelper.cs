using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Takes the padding of an element off its content rectangle: the painters place the element's content
    /// inside it. The padding is in pixels, multiplied by the scale the caller gives.
    /// </summary>
    public static class StiPaddingHelper
    {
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
