using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the shape component: the figure of its shape type with the brush and the
    /// outline, then the text of the shape over it.
    /// </summary>
    public class StiShapeGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            // A shape has no border, so the pass of the topmost borders draws nothing of it.
            if (!e.DrawBorderFormatting)
                return;

            var shape = (StiShape)component;
            shape.InvokePainting(shape, e);

            if (!e.Cancel && (shape.Enabled || shape.IsDesigning))
            {
                var g = e.Graphics;
                var rect = shape.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = shape.Page != null ? (float)shape.Page.Zoom : 1f;

                    var mode = g.SmoothingMode;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    shape.ShapeType.Paint(g, shape, rect.ToRectangleF(), zoom);
                    g.SmoothingMode = mode;

                    DrawText(g, shape, rect);
                    PaintMarkers(shape, g, rect);
                }
            }

            e.Cancel = false;
            shape.InvokePainted(shape, e);
        }

        /// <summary>
        /// Draws the text of the shape inside its margins, wrapped and placed by its alignment, on
        /// its background color.
        /// </summary>
        public void DrawText(Graphics g, StiShape shape, RectangleD rect)
        {
            var text = shape.GetParsedText();
            if (string.IsNullOrEmpty(text) || shape.Font == null)
                return;

            float zoom = shape.Page != null ? (float)shape.Page.Zoom : 1f;
            var margins = shape.Margins;
            if (margins != null)
                rect = new RectangleD(rect.X + margins.Left * zoom, rect.Y + margins.Top * zoom,
                    rect.Width - (margins.Left + margins.Right) * zoom, rect.Height - (margins.Top + margins.Bottom) * zoom);

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            var textOptions = new StiTextOptions { WordWrap = true };

            if (shape.BackgroundColor.A != 0)
            {
                // The background covers the text only: its measured size placed by the alignment.
                using (var font = new Font(shape.Font.FontFamily, Math.Max(1f, shape.Font.SizeInPoints * zoom), shape.Font.Style, GraphicsUnit.Point))
                using (var sf = StiTextDrawing.GetStringFormat(textOptions, shape.HorAlignment, shape.VertAlignment))
                {
                    var size = g.MeasureString(text, font, new SizeF((float)rect.Width, (float)rect.Height), sf);
                    double x = rect.X;
                    double y = rect.Y;

                    if (shape.HorAlignment == StiTextHorAlignment.Center) x += (rect.Width - size.Width) / 2;
                    else if (shape.HorAlignment == StiTextHorAlignment.Right) x += rect.Width - size.Width;

                    if (shape.VertAlignment == StiVertAlignment.Center) y += (rect.Height - size.Height) / 2;
                    else if (shape.VertAlignment == StiVertAlignment.Bottom) y += rect.Height - size.Height;

                    StiDrawing.FillRectangle(g, shape.BackgroundColor, x, y, size.Width, size.Height);
                }
            }

            StiTypographicTextRender.DrawString(g, rect, text, shape, shape.Font, new StiSolidBrush(shape.ForeColor),
                textOptions, shape.HorAlignment, shape.VertAlignment);
        }
        #endregion
    }
}
