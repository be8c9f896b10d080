using System;
using System.Drawing;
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

            var margins = text.Margins;
            if (margins != null)
            {
                var unit = text.Page != null ? text.Page.Unit : null;
                double left = unit != null ? unit.ConvertToHInches(margins.Left) : margins.Left;
                double top = unit != null ? unit.ConvertToHInches(margins.Top) : margins.Top;
                double right = unit != null ? unit.ConvertToHInches(margins.Right) : margins.Right;
                double bottom = unit != null ? unit.ConvertToHInches(margins.Bottom) : margins.Bottom;

                rect = new RectangleD(rect.X + left * zoom, rect.Y + top * zoom,
                    rect.Width - (left + right) * zoom, rect.Height - (top + bottom) * zoom);
            }

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (text.Font.SizeInPoints * zoom < 1 && StiOptions.Engine.TinyTextOptimization)
            {
                StiDrawing.FillRectangle(g, Color.FromArgb(128, StiBrush.ToColor(text.TextBrush)), rect);
                return;
            }

            StiTypographicTextRender.DrawString(g, rect, value, text, text.Font, text.TextBrush,
                text.TextOptions, text.HorAlignment, text.VertAlignment);
        }
        #endregion
    }
}
