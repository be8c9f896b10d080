/*
 * Draws an X-shaped outline into a WPF DrawingContext by turning the shape's brush, border color,
 * size and style into WPF objects. It then traces a twelve-corner path inside the given rectangle.
 * Any other kind of context makes Paint throw instead of drawing.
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
	public class StiMultiplyWpfShapeTypePainter : StiWpfShapeTypePainter
	{
		#region Paint
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
		{
			// The context arrives as object, so this type test guards the cast below; anything
			// that is not a DrawingContext goes to the throwing else branch.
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

				// These are a quarter of the width and a quarter of the height, whichever side is
				// longer. For a 100 by 80 rectangle at the origin they are 25 and 20, giving
				// vertices (0,20), (25,0), (50,20), (75,0), (100,20), (75,40), (100,60), (75,80),
				// (50,60), (25,80), (0,60), (25,40).
				double longSide = rect.Width/4;
				double shortSide = rect.Height/4;

		        var pg = new PathGeometry();
		        var pf = new PathFigure();
		        pg.Figures.Add(pf);

                pf.StartPoint = new Point(wpfRect.X, wpfRect.Y + shortSide);

                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + longSide, wpfRect.Y), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Y + shortSide), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - longSide, wpfRect.Y), true));
                
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Y + shortSide), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - longSide, wpfRect.Y + wpfRect.Height / 2), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Bottom - shortSide), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - longSide, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Bottom - shortSide), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + longSide, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Bottom - shortSide), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + longSide, wpfRect.Y + wpfRect.Height / 2), true));
                // The last segment returns to the start point explicitly because the figure's
                // IsClosed stays false; without it the pen would leave the final edge undrawn.
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Y + shortSide), true));

				dc.DrawGeometry(wpfBrush, wpfPen, pg);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
