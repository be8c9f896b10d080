using System;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws and measures the text of components with GDI+ in typographic quality: antialiased
    /// glyphs laid out with the typographic string format, so the text keeps its width at every zoom.
    /// </summary>
    public static class StiTypographicTextRender
    {
        #region Methods
        /// <summary>
        /// Draws the text in the rectangle (already at the page zoom) with the font scaled by the
        /// zoom of the component's page.
        /// </summary>
        public static void DrawString(Graphics g, RectangleD rect, string text, StiComponent component, Font font, StiBrush brush,
            StiTextOptions textOptions, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment)
        {
            if (string.IsNullOrEmpty(text) || font == null || rect.Width <= 0 || rect.Height <= 0)
                return;

            double zoom = component?.Page != null ? component.Page.Zoom : 1d;
            float size = (float)Math.Max(1, font.SizeInPoints * zoom);

            var prevHint = g.TextRenderingHint;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            try
            {
                using (var zoomedFont = new Font(font.FontFamily, size, font.Style, GraphicsUnit.Point))
                using (var gdiBrush = StiBrush.GetBrush(brush, rect))
                using (var sf = StiTextDrawing.GetStringFormat(textOptions, horAlignment, vertAlignment))
                {
                    StiTextDrawing.DrawString(g, text, zoomedFont, gdiBrush, rect, sf, textOptions?.Angle ?? 0);
                }
            }
            finally
            {
                g.TextRenderingHint = prevHint;
            }
        }

        /// <summary>
        /// Returns the size, in hundredths of an inch, that the text of the component takes in the
        /// width with the font: its text options, alignment and margins are taken into account.
        /// </summary>
        public static SizeD MeasureString(double width, Font font, StiText textComp)
        {
            var text = textComp.GetTextValue();
            var margins = textComp.Margins;
            double marginsWidth = margins != null ? margins.Left + margins.Right : 0;
            double marginsHeight = margins != null ? margins.Top + margins.Bottom : 0;

            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                // At 96 dpi a pixel is 1.04 hundredths of an inch; the layout is done in pixels.
                double scale = g.DpiX / 100d;
                var size = StiTextDrawing.MeasureString(g, text, font, Math.Max(1, (width - marginsWidth) * scale),
                    textComp.TextOptions, textComp.HorAlignment, textComp.VertAlignment, true);

                return new SizeD(size.Width / scale + marginsWidth, size.Height / scale + marginsHeight);
            }
        }
        #endregion
    }
}
