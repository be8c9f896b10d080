/*
 * Draws a right-leaning parallelogram inside the rectangle on a WPF DrawingContext: the bottom
 * edge starts at the left side and the top edge is shifted right by a fifth of the width. Fill and
 * outline come from the shape's brush and border settings, and other context types throw.
 */
using System;
using System.Windows.Media;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using System.Windows;

namespace Stimulsoft.Report.Painters
{
	public class StiParallelogramWpfShapeTypePainter : StiWpfShapeTypePainter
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

			    // The cast truncates to whole units. A width of 103 gives 20.6 and so an offset of
			    // 20, placing the top edge at X+20 to Right and the bottom edge at X to Right-20.
			    int width = (int) (wpfRect.Width/5);

			    var pg = new PathGeometry();
			    var pf = new PathFigure();
			    pg.Figures.Add(pf);

			    pf.StartPoint = new Point(wpfRect.X, wpfRect.Bottom);

			    pf.Segments.Add(new LineSegment(new Point(wpfRect.X + width, wpfRect.Y), true));
			    pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Y), true));
			    pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - width, wpfRect.Bottom), true));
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
