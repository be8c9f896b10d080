/*
 * Paints a rectangle with two opposite corners cut off, the top-right and the bottom-left, into a
 * WPF DrawingContext. The cut sizes are fixed fractions of the GetRect rectangle. Paint builds
 * seven vertices, the last repeating the first, and fills them through FillGeometry when a brush
 * exists. It then strokes the edges with StiWpfDrawing.DrawLine unless the pen style is None.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using System;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;

namespace Stimulsoft.Report.Painters
{
    public class StiSnipDiagonalSideCornerRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any context other than DrawingContext throws before drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // Each cut spans width/7.2 across and height/4.6 down; e.g. a 72 by 46 rect gives 10
            // and 10, so the top-right cut runs from (Right-10, Y) to (Right, Y+10).
            var rectWidth = wpfRect.Width / 7.2;
            var rectHeight = wpfRect.Height / 4.6;

            // Vertices run clockwise from the top-left corner, which stays square, and pt7 repeats
            // pt1 so the fill path closes.
            var pt1 = new Point(wpfRect.X, wpfRect.Y);
            var pt2 = new Point(wpfRect.Right - rectWidth, wpfRect.Y);
            var pt3 = new Point(wpfRect.Right, wpfRect.Y + rectHeight);
            var pt4 = new Point(wpfRect.Right, wpfRect.Bottom);
            var pt5 = new Point(wpfRect.X + rectWidth, wpfRect.Bottom);
            var pt6 = new Point(wpfRect.X, wpfRect.Bottom - rectHeight);
            var pt7 = new Point(wpfRect.X, wpfRect.Y);

            // The fill comes before the edges so the border is drawn on top; a null brush leaves
            // the shape unfilled.
            if (brush != null)
            {
                var figure = new PathFigure
                {
                    StartPoint = pt1
                };
                figure.Segments.Add(new LineSegment(pt2, true));
                figure.Segments.Add(new LineSegment(pt3, true));
                figure.Segments.Add(new LineSegment(pt4, true));
                figure.Segments.Add(new LineSegment(pt5, true));
                figure.Segments.Add(new LineSegment(pt6, true));
                figure.Segments.Add(new LineSegment(pt7, true));
                FillGeometry(g, figure, brush);

            }

            // Each DrawLine joins consecutive vertices, and the cut corners appear as the pt2 to
            // pt3 and pt5 to pt6 segments.
            if (shape.Style != StiPenStyle.None)
            {
                StiWpfDrawing.DrawLine(g, pen, pt1, pt2);
                StiWpfDrawing.DrawLine(g, pen, pt2, pt3);
                StiWpfDrawing.DrawLine(g, pen, pt3, pt4);
                StiWpfDrawing.DrawLine(g, pen, pt4, pt5);
                StiWpfDrawing.DrawLine(g, pen, pt5, pt6);
                StiWpfDrawing.DrawLine(g, pen, pt6, pt7);
                StiWpfDrawing.DrawLine(g, pen, pt7, pt1);
            }
        }

        #endregion
    }
}
