using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Measures the text of components with GDI+ in standard quality (the default string format).
    /// </summary>
    public static class StiStandardTextRenderer
    {
        #region Methods
        /// <summary>
        /// Returns the size, in hundredths of an inch, that the text of the component takes in the
        /// width (its text area, without margins) with the font and its text options.
        /// </summary>
        public static SizeD MeasureString(double width, Font font, StiText textComp)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Pixel;

                // The layout is done in pixels: at 96 dpi a pixel is 1.04 hundredths of an inch.
                var scale = g.DpiX / 100d;
                var size = StiTextDrawing.MeasureString(g, textComp.GetTextValue(), font, Math.Max(1, width * scale),
                    textComp.TextOptions, textComp.HorAlignment, textComp.VertAlignment, false);

                return new SizeD(size.Width / scale, size.Height / scale);
            }
        }
        #endregion
    }
}
