using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Draws the cached shadow of the chart and gauge areas on a WPF drawing context, as Base's
    /// StiShadow draws it on a Graphics: strips along the right and bottom sides and the lower right
    /// corner, fading from translucent black; plain light gray when printing.
    /// </summary>
    public static class StiWpfShadow
    {
        /// <summary>
        /// The opacity of the shadow where it starts, as Base's StiShadow draws it.
        /// </summary>
        private const byte ShadowAlpha = 90;

        public static void DrawCachedShadow(DrawingContext dc, Rect rect, StiShadowSides sides, bool isPrinting)
        {
            double size = StiShadow.DefaultShadowSize;
            if (rect.Width <= size || rect.Height <= size)
                return;

            if ((sides & StiShadowSides.Top) > 0)
                FillStrip(dc, new Rect(rect.Right, rect.Top + size, size, size), true, isPrinting);

            if ((sides & StiShadowSides.Right) > 0)
                FillStrip(dc, new Rect(rect.Right, rect.Top + size * 2, size, rect.Height - size * 2), true, isPrinting);

            if ((sides & StiShadowSides.Left) > 0)
                FillStrip(dc, new Rect(rect.Left + size, rect.Bottom, size, size), false, isPrinting);

            if ((sides & StiShadowSides.Bottom) > 0)
                FillStrip(dc, new Rect(rect.Left + size * 2, rect.Bottom, rect.Width - size * 2, size), false, isPrinting);

            if ((sides & StiShadowSides.Edge) > 0)
                FillCorner(dc, new Rect(rect.Right, rect.Bottom, size, size), isPrinting);
        }

        /// <summary>
        /// Draws the shadow on all sides of a page or preview (on screen, not printing).
        /// </summary>
        public static void DrawShadow(DrawingContext dc, Rect rect)
        {
            DrawCachedShadow(dc, rect, StiShadowSides.All, false);
        }

        private static void FillStrip(DrawingContext dc, Rect rect, bool horizontal, bool isPrinting)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (isPrinting)
            {
                dc.DrawRectangle(Brushes.LightGray, null, rect);
                return;
            }

            var brush = new LinearGradientBrush(
                Color.FromArgb(ShadowAlpha, 0, 0, 0), Color.FromArgb(0, 0, 0, 0),
                new Point(0, 0), horizontal ? new Point(1, 0) : new Point(0, 1));
            dc.DrawRectangle(brush, null, rect);
        }

        private static void FillCorner(DrawingContext dc, Rect rect, bool isPrinting)
        {
            if (isPrinting)
            {
                dc.DrawRectangle(Brushes.LightGray, null, rect);
                return;
            }

            // A quarter of a circle centered at the corner of the rectangle, fading outwards.
            var brush = new RadialGradientBrush(Color.FromArgb(ShadowAlpha, 0, 0, 0), Color.FromArgb(0, 0, 0, 0))
            {
                MappingMode = BrushMappingMode.Absolute,
                Center = rect.TopLeft,
                GradientOrigin = rect.TopLeft,
                RadiusX = rect.Width,
                RadiusY = rect.Height
            };
            dc.DrawRectangle(brush, null, rect);
        }
    }
}
