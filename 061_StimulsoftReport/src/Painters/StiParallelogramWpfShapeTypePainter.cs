/*
 * Paints a right-leaning parallelogram into a WPF DrawingContext: the top edge is pushed right and
 * the bottom edge pulled left by a fifth of the width. Paint builds five vertices, the last
 * repeating the first. It fills them through FillGeometry when a brush exists and strokes the four
 * edges with StiWpfDrawing.DrawLine unless the pen style is None.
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
    public class StiParallelogramWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any other context type throws before anything is drawn.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            Point pt1;
            Point pt2;
            Point pt3;
            Point pt4;
            Point pt5;
            // The slant offset is a fifth of the GetRect width; e.g. a width of 100 gives 20, so
            // the top edge runs from X+20 to Right and the bottom edge from X to Right-20.
            var leftPoint = wpfRect.Width / 5.0;

            // Vertices start at the bottom-left and go clockwise, and pt5 equals pt1 so both the
            // fill path and the outline close.
            pt1 = new Point(wpfRect.X, wpfRect.Bottom);
            pt2 = new Point(wpfRect.X + leftPoint, wpfRect.Y);
            pt3 = new Point(wpfRect.Right, wpfRect.Y);
            pt4 = new Point(wpfRect.Right - leftPoint, wpfRect.Bottom);
            pt5 = new Point(wpfRect.X, wpfRect.Bottom);

            // The fill is drawn before the edges so the border stays on top; a null brush leaves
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

                FillGeometry(g, figure, brush);
            }

            if (shape.Style != StiPenStyle.None)
            {
                StiWpfDrawing.DrawLine(g, pen, pt1, pt2);
                StiWpfDrawing.DrawLine(g, pen, pt2, pt3);
                StiWpfDrawing.DrawLine(g, pen, pt3, pt4);
                StiWpfDrawing.DrawLine(g, pen, pt4, pt5);
            }
        }

        #endregion
    }
}
