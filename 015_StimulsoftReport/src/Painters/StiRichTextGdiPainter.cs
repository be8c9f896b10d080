using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the rich text components: the back color, the RTF text inside the margins and the border.
    /// The RTF is read as HTML (RtfPipe) and drawn through the text renderer, which shows its fonts, colors,
    /// styles and line breaks; paragraph alignment, indents, tables and pictures are left out.
    /// </summary>
    public class StiRichTextGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var richText = (StiRichText)component;

            // A pass that only draws topmost borders skips components whose border is not topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !richText.Border.Topmost)
                return;

            if (e.DrawBorderFormatting)
                richText.InvokePainting(richText, e);

            if (!e.Cancel && (richText.Enabled || richText.IsDesigning))
            {
                var g = e.Graphics;
                var rect = richText.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = richText.Page != null ? (float)richText.Page.Zoom : 1f;

                    if (e.DrawBorderFormatting)
                    {
                        StiDrawing.FillRectangle(g, richText.BackColor, rect);
                        PaintRtf(richText, g, rect, zoom);
                        PaintMarkers(richText, g, rect);
                    }

                    PaintBorder(richText, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                richText.InvokePainted(richText, e);
        }

        /// <summary>
        /// Draws the RTF text inside the margins (in hundredths of an inch); a text that is no RTF is drawn as it is.
        /// </summary>
        private static void PaintRtf(StiRichText richText, Graphics g, RectangleD rect, float zoom)
        {
            var value = richText.GetTextValue();
            if (string.IsNullOrEmpty(value) || richText.DefaultFont == null)
                return;

            var margins = richText.Margins;
            if (margins != null)
                rect = new RectangleD(rect.X + margins.Left * zoom, rect.Y + margins.Top * zoom,
                    rect.Width - (margins.Left + margins.Right) * zoom, rect.Height - (margins.Top + margins.Bottom) * zoom);

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            var html = value.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal)
                ? RtfPipe.Rtf.ToHtml(value)
                : StiTextRenderer.ConvertSymbolsToTags(value);

            var runs = new List<StiTextRenderer.RunInfo>();
            var fonts = new List<StiTextRenderer.StiFontState>();
            StiTextRenderer.DrawTextForOutput(g, html, richText.DefaultFont, rect, richText.DefaultColor, Color.Transparent,
                1, StiTextHorAlignment.Left, StiVertAlignment.Top, richText.WordWrap, richText.RightToLeft, zoom, 0,
                StringTrimming.None, false, true, runs, fonts);

            var state = g.Save();
            var prevHint = g.TextRenderingHint;
            try
            {
                g.IntersectClip(rect.ToRectangleF());
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                foreach (var run in runs)
                {
                    var font = fonts[run.FontIndex].FontScaled ?? fonts[run.FontIndex].FontBase;
                    using (var brush = new SolidBrush(run.TextColor))
                        g.DrawString(run.Text, font, brush, (float)(rect.X + run.XPos), (float)(rect.Y + run.YPos), StringFormat.GenericTypographic);
                }
            }
            finally
            {
                g.TextRenderingHint = prevHint;
                g.Restore(state);

                foreach (var fontState in fonts)
                {
                    fontState.FontBase.Dispose();
                    fontState.FontScaled?.Dispose();
                }
            }
        }
        #endregion
    }
}
