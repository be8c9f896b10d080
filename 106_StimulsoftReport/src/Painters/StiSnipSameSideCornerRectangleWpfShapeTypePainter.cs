/*
 * Draws a rectangle with both top corners cut off diagonally on a WPF DrawingContext while the
 * bottom corners stay square. The cut sizes are fixed fractions of width and height, and fill and
 * border follow the shape's settings; a context other than DrawingContext throws.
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
	public class StiSnipSameSideCornerRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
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

                // Both cuts are truncated to whole units. For a 144 by 92 rectangle at the origin
                // both are 20, giving vertices (0,20), (20,0), (124,0), (144,20), (144,92),
                // (0,92).
                int width = (int)(wpfRect.Width / 7.2);
                int height = (int)(wpfRect.Height / 4.6);

                var pg = new PathGeometry();
                var pf = new PathFigure();
                pg.Figures.Add(pf);

                pf.StartPoint = new Point(wpfRect.X, wpfRect.Y + height);

                pf.Segments.Add(new LineSegment(new Point(wpfRect.X + width, wpfRect.Y), true));

                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right - width, wpfRect.Y), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Y + height), true));

                pf.Segments.Add(new LineSegment(new Point(wpfRect.Right, wpfRect.Bottom), true));
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Bottom), true));
                // Returning to the start point lets the pen stroke the left side from the bottom
                // up to where the top-left cut begins.
                pf.Segments.Add(new LineSegment(new Point(wpfRect.X, wpfRect.Y + height), true));

                dc.DrawGeometry(wpfBrush, wpfPen, pg);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
