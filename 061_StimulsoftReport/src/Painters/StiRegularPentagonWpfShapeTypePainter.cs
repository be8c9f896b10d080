/*
 * Paints a pentagon with its apex at the top center into a WPF DrawingContext. Fixed fractions of
 * the incoming rectangle place the two side vertices and the two bottom corners. Paint fills the
 * six-point figure, whose last point repeats the first, through FillGeometry when a brush exists.
 * It then strokes the five edges with StiWpfDrawing.DrawLine unless the pen style is None.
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
    public class StiRegularPentagonWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // A context that is not a DrawingContext throws before drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // The side vertices sit height/2.6 below the top, and the bottom corners sit width/5.5
            // in from each side. For example, a 110 by 104 rect gives 40 and 20, placing vertices
            // at (0,40), (55,0), (110,40), (90,104) and (20,104) for a rect at the origin.
            var height = rect.Height/2.6;
            var width = rect.Width / 5.5;

            var pt1 = new Point(wpfRect.X, wpfRect.Y + height);
            var pt2 = new Point(wpfRect.X + wpfRect.Width / 2.0, wpfRect.Y);
            var pt3 = new Point(wpfRect.Right, wpfRect.Y + height);
            var pt4 = new Point(wpfRect.Right - width, wpfRect.Bottom);
            var pt5 = new Point(wpfRect.X + width, wpfRect.Bottom);
            var pt6 = new Point(wpfRect.X, wpfRect.Y + height);

            // The fill is drawn before the edges so the outline lies on top; a null brush skips
            // the fill.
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

                FillGeometry(g, figure, brush);

            }


            if (shape.Style != StiPenStyle.None)
            {
                StiWpfDrawing.DrawLine(g, pen, pt1, pt2);
                StiWpfDrawing.DrawLine(g, pen, pt2, pt3);
                StiWpfDrawing.DrawLine(g, pen, pt3, pt4);
                StiWpfDrawing.DrawLine(g, pen, pt4, pt5);
                StiWpfDrawing.DrawLine(g, pen, pt5, pt6);
            }
        }

        #endregion
    }
}
