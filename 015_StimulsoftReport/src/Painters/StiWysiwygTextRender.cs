using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Measures the text of components in wysiwyg quality: laid out by the text renderer
    /// (StiTextRenderer) as the GDI text painter draws it, with its html tags where they are allowed.
    /// </summary>
    public static class StiWysiwygTextRender
    {
        #region Methods
        /// <summary>
        /// Returns the size, in hundredths of an inch, that the laid out lines of the text take in the
        /// width (its text area, without margins) with the font.
        /// </summary>
        public static SizeD MeasureString(double width, Font font, StiText textComp)
        {
            var text = textComp.GetTextValue();
            if (string.IsNullOrEmpty(text) || font == null)
                return new SizeD(0, 0);

            var options = textComp.TextOptions ?? new StiTextOptions();
            var runs = new List<StiTextRenderer.RunInfo>();
            var fonts = new List<StiTextRenderer.StiFontState>();

            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                var scale = g.DpiX / 100d;

                // Laid out from the top-left corner of a rectangle of no height limit, unturned.
                StiTextRenderer.DrawTextForOutput(g, text, font, new RectangleD(0, 0, Math.Max(1, width * scale), 1000000),
                    Color.Black, Color.Transparent, 1, StiTextHorAlignment.Left, StiVertAlignment.Top, options.WordWrap,
                    options.RightToLeft, 1, 0, options.Trimming, false, textComp.AllowHtmlTags, runs, fonts, options);

                double right = 0, bottom = 0;
                foreach (var run in runs)
                {
                    right = Math.Max(right, run.XPos + (run.Widths?.Sum() ?? 0));
                    bottom = Math.Max(bottom, run.YPos + fonts[run.FontIndex].LineHeight);
                }

                return new SizeD(right / scale, bottom / scale);
            }
        }
        #endregion
    }
}
