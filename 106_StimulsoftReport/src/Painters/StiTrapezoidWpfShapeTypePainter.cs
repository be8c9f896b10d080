/*
 * Draws a trapezoid on a WPF DrawingContext whose bottom edge spans the full width and whose top
 * edge is inset equally from both sides. Fill and border come from the shape's settings, and other
 * context types throw.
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
	public class StiTrapezoidWpfShapeTypePainter : StiWpfShapeTypePainter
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

			    // The inset is truncated to whole units. A width of 95 gives 20, so the top edge
			    // runs from X+20 to Right-20 while the bottom runs from X to Right.
			    int size = (int) (wpfRect.Width/4.75);

			    var pg = new PathGeometry();
			    var pf = new PathFigure();
			    pg.Figures.Add(pf);

			    pf.StartPoint = new Point(wpfRect.X, wpfRect.Bottom);

			    pf.Segments.Add(new LineSegment(new Point(wpfRect.X + size, wpfRect.Y), true));
			    pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - size, wpfRect.Y), true));
			    pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Bottom), true));
			    // Ending on the start point lets the pen stroke the bottom edge, since the figure
			    // is not marked closed.
			    pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Bottom), true));

			    dc.DrawGeometry(wpfBrush, wpfPen, pg);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
