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
    /// Gdi painter of the text components: the brush, the text inside the margins and the border.
    /// </summary>
    public class StiTextGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var text = (StiText)component;

            // A pass that only draws topmost borders skips components whose border is not topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !text.Border.Topmost)
                return;

            if (e.DrawBorderFormatting)
                text.InvokePainting(text, e);

            if (!e.Cancel && (text.Enabled || text.IsDesigning))
            {
                var g = e.Graphics;
                var rect = text.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = text.Page != null ? (float)text.Page.Zoom : 1f;

                    if (e.DrawBorderFormatting)
                    {
                        StiDrawing.FillRectangle(g, text.Brush, rect);
                        PaintText(text, g, rect, zoom);

                        if (text.HighlightState == StiHighlightState.Hide && text.Border.Side != StiBorderSides.All)
                            PaintMarkers(text, g, rect);
                    }

                    PaintBorder(text, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                text.InvokePainted(text, e);
        }

        /// <summary>
        /// Draws the text of the component inside its margins. Text that is smaller than a pixel is
        /// drawn as a block of its color at half alpha when the engine asks for it.
        /// </summary>
        protected virtual void PaintText(StiText text, Graphics g, RectangleD rect, float zoom)
        {
            var value = text.GetTextValue();
            if (string.IsNullOrEmpty(value) || text.Font == null)
                return;

            rect = text.ConvertTextMargins(rect, true);

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (text.Font.SizeInPoints * zoom < 1 && StiOptions.Engine.TinyTextOptimization)
            {
                StiDrawing.FillRectangle(g, Color.FromArgb(128, StiBrush.ToColor(text.TextBrush)), rect);
                return;
            }

            // Html tags and justified lines are laid out by the text renderer; other text by GDI+ itself.
            if (text.AllowHtmlTags || text.HorAlignment == StiTextHorAlignment.Width)
                PaintRuns(text, g, rect, value, zoom);
            else
                StiTypographicTextRender.DrawString(g, rect, value, text, text.Font, text.TextBrush,
                    text.TextOptions, text.HorAlignment, text.VertAlignment);
        }

        /// <summary>
        /// Draws the runs that the text renderer lays out in the rectangle, turned by the angle of the text.
        /// </summary>
        private static void PaintRuns(StiText text, Graphics g, RectangleD rect, string value, float zoom)
        {
            var runs = new List<StiTextRenderer.RunInfo>();
            var fonts = new List<StiTextRenderer.StiFontState>();
            var options = text.TextOptions ?? new StiTextOptions();

            StiTextRenderer.DrawTextForOutput(g, value, text.Font, rect, StiBrush.ToColor(text.TextBrush), Color.Transparent,
                1, text.HorAlignment, text.VertAlignment, options.WordWrap, options.RightToLeft, zoom, options.Angle,
                options.Trimming, options.LineLimit, text.AllowHtmlTags, runs, fonts, options);

            var state = g.Save();
            var prevHint = g.TextRenderingHint;
            try
            {
                g.IntersectClip(rect.ToRectangleF());
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                // The runs stand in the rectangle turned around its center, as the renderer laid them out.
                var sin = Math.Abs(Math.Sin(options.Angle * Math.PI / 180));
                g.TranslateTransform((float)(rect.X + rect.Width / 2), (float)(rect.Y + rect.Height / 2));
                g.RotateTransform(-options.Angle);
                g.TranslateTransform(-(float)(rect.Width * (1 - sin) + rect.Height * sin) / 2, -(float)(rect.Height * (1 - sin) + rect.Width * sin) / 2);

                foreach (var run in runs)
                {
                    var font = fonts[run.FontIndex].FontScaled ?? fonts[run.FontIndex].FontBase;
                    using (var brush = new SolidBrush(run.TextColor))
                        g.DrawString(run.Text, font, brush, (float)run.XPos, (float)run.YPos, StringFormat.GenericTypographic);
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
