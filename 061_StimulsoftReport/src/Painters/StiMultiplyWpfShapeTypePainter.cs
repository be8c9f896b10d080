/*
 * Paints a twelve-sided multiplication sign (an X made of two crossing bars) for a report shape
 * into a WPF DrawingContext. Paint checks the context, turns the shape's brush, border color,
 * border size and pen style into WPF objects, and builds thirteen vertices from quarter-size
 * offsets. When a brush exists it fills the closed figure through the base class FillGeometry.
 * Unless the pen style is None, it then strokes each edge on its own with StiWpfDrawing.DrawLine.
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
    public class StiMultiplyWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any other context type throws before anything is drawn, so the as-cast below cannot
            // give null.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // The offsets are a quarter of the incoming rect, while the positions come from the
            // rectangle returned by GetRect; e.g. a 100 by 80 rect gives xEmpty 25 and yEmpty 20.
            double xEmpty = rect.Width / 4.0f;
            double yEmpty = rect.Height / 4.0f;

            // Vertices run clockwise from the upper notch on the left edge. For that 100 by 80
            // rect at the origin they fall at (0,20), (25,0), (50,20), (75,0), (100,20), (75,40),
            // (100,60), (75,80), (50,60), (25,80), (0,60) and (25,40). pt3, pt6, pt9 and pt12 are
            // the inner corners where the arms meet, and pt13 repeats pt1 so both the fill and the
            // outline close.
            var pt1 = new Point(wpfRect.X, wpfRect.Y + yEmpty);
            var pt2 = new Point(wpfRect.X + xEmpty, wpfRect.Y);
            var pt3 = new Point(wpfRect.X + wpfRect.Width / 2.0, wpfRect.Y + yEmpty);
            var pt4 = new Point(wpfRect.Right - xEmpty, wpfRect.Y);
            var pt5 = new Point(wpfRect.Right, wpfRect.Y + yEmpty);
            var pt6 = new Point(wpfRect.Right - xEmpty, wpfRect.Y + wpfRect.Height / 2.0);
            var pt7 = new Point(wpfRect.Right, wpfRect.Bottom - yEmpty);
            var pt8 = new Point(wpfRect.Right - xEmpty, wpfRect.Bottom);
            var pt9 = new Point(wpfRect.X + wpfRect.Width / 2.0, wpfRect.Bottom - yEmpty);
            var pt10 = new Point(wpfRect.X + xEmpty, wpfRect.Bottom);
            var pt11 = new Point(wpfRect.X, wpfRect.Bottom - yEmpty);
            var pt12 = new Point(wpfRect.X + xEmpty, wpfRect.Y + wpfRect.Height / 2.0);
            var pt13 = new Point(wpfRect.X, wpfRect.Y + yEmpty);

            // The fill comes before the border lines so the stroke is drawn on top; a null brush
            // skips the fill.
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
                figure.Segments.Add(new LineSegment(pt8, true));
                figure.Segments.Add(new LineSegment(pt9, true));
                figure.Segments.Add(new LineSegment(pt10, true));
                figure.Segments.Add(new LineSegment(pt11, true));
                figure.Segments.Add(new LineSegment(pt12, true));
                figure.Segments.Add(new LineSegment(pt13, true));

                FillGeometry(g, figure, brush);
            }

            // The edges are drawn as twelve separate segments between consecutive vertices rather
            // than as one stroked path; the last segment ends at pt13, the same point as pt1.
            if (shape.Style != StiPenStyle.None)
            {
                StiWpfDrawing.DrawLine(g, pen, pt1, pt2);
                StiWpfDrawing.DrawLine(g, pen, pt2, pt3);
                StiWpfDrawing.DrawLine(g, pen, pt3, pt4);
                StiWpfDrawing.DrawLine(g, pen, pt4, pt5);
                StiWpfDrawing.DrawLine(g, pen, pt5, pt6);
                StiWpfDrawing.DrawLine(g, pen, pt6, pt7);
                StiWpfDrawing.DrawLine(g, pen, pt7, pt8);
                StiWpfDrawing.DrawLine(g, pen, pt8, pt9);
                StiWpfDrawing.DrawLine(g, pen, pt9, pt10);
                StiWpfDrawing.DrawLine(g, pen, pt10, pt11);
                StiWpfDrawing.DrawLine(g, pen, pt11, pt12);
                StiWpfDrawing.DrawLine(g, pen, pt12, pt13);
            }
        }

        #endregion
    }
}
