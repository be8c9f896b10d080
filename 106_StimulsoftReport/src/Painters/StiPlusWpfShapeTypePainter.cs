/*
 * Draws a plus sign as one twelve-corner outline on a WPF DrawingContext, splitting the rectangle
 * into thirds in each direction so the arms are the middle column and middle row. Brush and pen
 * come from the shape's fill and border settings, and a context that is not a DrawingContext
 * throws.
 */
using System;
using System.Windows.Media;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using System.Windows;

namespace Stimulsoft.Report.Painters
{
	public class StiPlusWpfShapeTypePainter : StiWpfShapeTypePainter
	{
        #region Paint
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            if (context is DrawingContext)
            {
                var dc = context as DrawingContext;

                #region Create Rectangle
                var wpfRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                #endregion

                #region Create Brush brush
                var wpfBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
                #endregion

                #region Create Pen
                var wpfPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
                wpfPen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
                #endregion

                // A third of the width sets how far the vertical arm is inset from the left and
                // right sides; a third of the height sets how far the horizontal arm is inset from
                // the top and bottom.
                double sideLength = rect.Width / 3;
                double topLength = rect.Height / 3;

                var pg = new PathGeometry();
                var pf = new PathFigure();
                pg.Figures.Add(pf);

                // Tracing starts at the top-left of the upper arm and runs clockwise. For a 90 by
                // 60 rectangle at the origin the corners are (30,0), (60,0), (60,20), (90,20),
                // (90,40), (60,40), (60,60), (30,60), (30,40), (0,40), (0,20), (30,20).
                pf.StartPoint = new Point(wpfRect.X + sideLength, wpfRect.Y);

                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - sideLength, wpfRect.Y), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - sideLength, wpfRect.Y + topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Y + topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right,  wpfRect.Bottom - topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - sideLength, wpfRect.Bottom - topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - sideLength, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + sideLength, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + sideLength, wpfRect.Bottom - topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Bottom - topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Y + topLength), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + sideLength, wpfRect.Y + topLength), true));
                // Ends on the start point so the pen also strokes the upper arm's left edge, since
                // the figure is not marked closed.
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + sideLength, wpfRect.Y), true));

                dc.DrawGeometry(wpfBrush, wpfPen, pg);
            }
            else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
        }
        #endregion
	}
}
