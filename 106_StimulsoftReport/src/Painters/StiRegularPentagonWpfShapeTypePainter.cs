/*
 * Draws a five-sided outline on a WPF DrawingContext, with an apex at the middle of the top edge,
 * a shoulder point on each side and a bottom edge inset from both corners. Fill and border come
 * from the shape's settings, and any other context type throws.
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
	public class StiRegularPentagonWpfShapeTypePainter : StiWpfShapeTypePainter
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

                // Both offsets scale with the rectangle, so the figure stretches with it. A 110 by
                // 52 rectangle at the origin gives 20 and 20, and vertices (0,20), (55,0),
                // (110,20), (90,52), (20,52).
                double sideHeight = rect.Height / 2.6;
                double sideWidth = rect.Width / 5.5;

                var pg = new PathGeometry();
                var pf = new PathFigure();
                pg.Figures.Add(pf);

                pf.StartPoint = new Point(wpfRect.X, wpfRect.Y + sideHeight);

                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Y), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Y + sideHeight), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - sideWidth, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + sideWidth, wpfRect.Bottom), true));
                // The path ends on its start point so the pen strokes the left shoulder edge as
                // well.
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Y + sideHeight), true));

                dc.DrawGeometry(wpfBrush, wpfPen, pg);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
