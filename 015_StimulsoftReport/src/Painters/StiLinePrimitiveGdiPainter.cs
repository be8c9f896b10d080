using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the Gdi painters of the primitives: the events, the enabled and clip checks and the
    /// designer's markers around the drawing of the primitive, and the drawing of line caps.
    /// </summary>
    public abstract class StiLinePrimitiveGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        /// <summary>
        /// Draws the primitive in its paint rectangle (at the page zoom).
        /// </summary>
        protected abstract void PaintPrimitive(StiLinePrimitive primitive, Graphics g, RectangleF rect, float zoom);

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            // Primitives have no border, so the pass of the topmost borders draws none of them.
            if (!e.DrawBorderFormatting)
                return;

            var primitive = (StiLinePrimitive)component;
            primitive.InvokePainting(primitive, e);

            if (!e.Cancel && (primitive.Enabled || primitive.IsDesigning))
            {
                var rect = primitive.GetPaintRectangle();

                // A line has no height (or width), so only the sides that must be there are checked.
                if (rect.Width >= 0 && rect.Height >= 0 && rect.Width + rect.Height > 0 &&
                    (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = primitive.Page != null ? (float)primitive.Page.Zoom : 1f;
                    PaintPrimitive(primitive, e.Graphics, rect.ToRectangleF(), zoom);
                    PaintMarkers(primitive, e.Graphics, rect);
                }
            }

            e.Cancel = false;
            primitive.InvokePainted(primitive, e);
        }

        /// <summary>
        /// Draws a line with the pen of the primitive; a double line is two thin lines, one on each
        /// side of the line.
        /// </summary>
        protected static void DrawLine(StiLinePrimitive primitive, Graphics g, float zoom, float x1, float y1, float x2, float y2)
        {
            if (primitive.Style == StiPenStyle.None || primitive.Color.A == 0)
                return;

            if (primitive.Style == StiPenStyle.Double)
            {
                float offset = Math.Max(1f, zoom);
                float dx = y1 == y2 ? 0 : offset;
                float dy = y1 == y2 ? offset : 0;

                using (var pen = new Pen(primitive.Color, 1f))
                {
                    g.DrawLine(pen, x1 - dx, y1 - dy, x2 - dx, y2 - dy);
                    g.DrawLine(pen, x1 + dx, y1 + dy, x2 + dx, y2 + dy);
                }
                return;
            }

            using (var pen = primitive.GetPen(zoom))
                g.DrawLine(pen, x1, y1, x2, y2);
        }

        /// <summary>
        /// Draws the cap at the end of a line. The angle (degrees) turns the cap so that it points
        /// from the end into the line: 0 for a line going right from the end, 90 for one going down.
        /// The cap is its Width by Height (hundredths of an inch) at the zoom, centred on the end;
        /// arrows reach the width twice into the line.
        /// </summary>
        protected static void PaintCap(Graphics g, StiCap cap, PointF end, float angle, float lineSize, float zoom)
        {
            if (cap == null || cap.Style == StiCapStyle.None)
                return;

            float w = cap.Width / 2f * zoom;
            float h = cap.Height / 2f * zoom;
            float s = Math.Max(1f, lineSize * zoom);

            var state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(end.X, end.Y);
            g.RotateTransform(angle);

            using (var path = new GraphicsPath())
            using (var pen = new Pen(cap.Color, s))
            using (var brush = new SolidBrush(cap.Color))
            {
                switch (cap.Style)
                {
                    case StiCapStyle.Arrow:
                        path.AddPolygon(new[] { new PointF(-s, 0), new PointF(2 * w, h), new PointF(2 * w, -h) });
                        break;

                    case StiCapStyle.Stealth:
                        path.AddPolygon(new[] { new PointF(-s, 0), new PointF(2 * w, -h), new PointF(1.3f * w, 0), new PointF(2 * w, h) });
                        break;

                    case StiCapStyle.Diamond:
                        path.AddPolygon(new[] { new PointF(-w, 0), new PointF(0, -h), new PointF(w, 0), new PointF(0, h) });
                        break;

                    case StiCapStyle.Square:
                        path.AddRectangle(new RectangleF(-w, -h, 2 * w, 2 * h));
                        break;

                    case StiCapStyle.Oval:
                        path.AddEllipse(-w, -h, 2 * w, 2 * h);
                        break;

                    case StiCapStyle.Open:
                        // Two strokes from the end; an open arrow is never filled.
                        g.DrawLine(pen, 0, 0, 2 * w, -h);
                        g.DrawLine(pen, 0, 0, 2 * w, h);
                        break;
                }

                if (path.PointCount > 0)
                {
                    if (cap.Fill)
                        g.FillPath(brush, path);
                    else
                        g.DrawPath(pen, path);
                }
            }

            g.Restore(state);
        }
        #endregion
    }
}
