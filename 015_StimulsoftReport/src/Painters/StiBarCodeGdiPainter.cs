using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the bar code component: the bar code of its type, clipped to the component, and the border.
    /// It is also the bar code painter with which the bar code types draw on a System.Drawing.Graphics.
    /// </summary>
    public class StiBarCodeGdiPainter : StiComponentGdiPainter, IStiBarCodePainter
    {
        #region Fields
        [ThreadStatic]
        private static Stack<GraphicsState> states;
        #endregion

        #region IStiBarCodePainter
        public void BaseTransform(object context, float x, float y, float angle, float dx, float dy)
        {
            var g = (Graphics)context;
            if (states == null) states = new Stack<GraphicsState>();
            states.Push(g.Save());

            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.TranslateTransform(dx, dy);
        }

        public void BaseRollbackTransform(object context)
        {
            if (states != null && states.Count > 0)
                ((Graphics)context).Restore(states.Pop());
        }

        public void BaseFillRectangle(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (width <= 0 || height <= 0) return;
            using (var br = StiBrush.GetBrush(brush, new RectangleF(x, y, width, height)))
            {
                ((Graphics)context).FillRectangle(br, x, y, width, height);
            }
        }

        public void BaseFillRectangle2D(object context, StiBrush brush, float x, float y, float width, float height)
        {
            BaseFillRectangle(context, brush, x, y, width, height);
        }

        public void BaseFillPolygon(object context, StiBrush brush, PointF[] points)
        {
            using (var path = new GraphicsPath())
            {
                path.AddPolygon(points);
                using (var br = StiBrush.GetBrush(brush, path.GetBounds()))
                {
                    ((Graphics)context).FillPath(br, path);
                }
            }
        }

        public void BaseFillPolygons(object context, StiBrush brush, List<List<PointF>> points, RectangleF? rectf = null)
        {
            using (var path = new GraphicsPath(FillMode.Alternate))
            {
                foreach (var polygon in points)
                    path.AddPolygon(polygon.ToArray());

                using (var br = StiBrush.GetBrush(brush, rectf ?? path.GetBounds()))
                {
                    ((Graphics)context).FillPath(br, path);
                }
            }
        }

        public void BaseFillEllipse(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (width <= 0 || height <= 0) return;
            using (var br = StiBrush.GetBrush(brush, new RectangleF(x, y, width, height)))
            {
                ((Graphics)context).FillEllipse(br, x, y, width, height);
            }
        }

        public void BaseDrawRectangle(object context, Color penColor, float penSize, float x, float y, float width, float height)
        {
            using (var pen = new Pen(penColor, penSize))
            {
                ((Graphics)context).DrawRectangle(pen, x, y, width, height);
            }
        }

        public void BaseDrawImage(object context, Image image, StiReport report, float x, float y, float width, float height)
        {
            ((Graphics)context).DrawImage(image, x, y, width, height);
        }

        public void BaseDrawString(object context, string st, Font font, StiBrush brush, RectangleF rect, StringFormat sf)
        {
            using (var br = StiBrush.GetBrush(brush, rect))
            {
                ((Graphics)context).DrawString(st, font, br, rect, sf);
            }
        }

        public SizeF BaseMeasureString(object context, string st, Font font)
        {
            return ((Graphics)context).MeasureString(st, font);
        }
        #endregion

        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var barCode = (StiBarCode)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (barCode.Border == null || !barCode.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                barCode.InvokePainting(barCode, e);

            if (!e.Cancel && (barCode.Enabled || barCode.IsDesigning))
            {
                var g = e.Graphics;
                var rect = barCode.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = barCode.Page != null ? (float)barCode.Page.Zoom : 1f;

                    // The bars are drawn without smoothing, so that their edges stay sharp.
                    if (e.DrawBorderFormatting && (barCode.IsDesigning || !string.IsNullOrEmpty(barCode.GetBarCodeString())))
                    {
                        var state = g.Save();
                        g.SetClip(rect.ToRectangleF(), CombineMode.Intersect);
                        g.SmoothingMode = SmoothingMode.None;
                        g.PixelOffsetMode = PixelOffsetMode.Half;
                        barCode.BarCodeType.Draw(g, barCode, rect.ToRectangleF(), zoom);
                        g.Restore(state);
                    }

                    PaintBorder(barCode, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                    if (e.DrawBorderFormatting)
                        PaintMarkers(barCode, g, rect);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                barCode.InvokePainted(barCode, e);
        }
        #endregion
    }
}
