/*
 * Paints a division sign into a WPF DrawingContext: a full-width horizontal bar with one circle
 * centered above it and one below. The bar's position and the circles' size both come from a third
 * of the box height. All three parts are filled with the shape's brush and outlined with its
 * border pen.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiDivisionWpfShapeTypePainter
	
	public class StiDivisionWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// A third of the height plus 4 sets the bar's distance from the top and bottom edges.
			// For example, a height of 60 gives 24, so the bar spans Y + 24 to Bottom - 24 and is
			// 12 high.
			double greatRadius = (float)rect.Height / 3;
			greatRadius = greatRadius + 4;

			System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
			geometry.Figures.Add(figure);

			figure.StartPoint = new System.Windows.Point(r.X, r.Y + greatRadius);
			figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + greatRadius), true));
			figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom - greatRadius), true));
			figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - greatRadius), true));
			figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + greatRadius), true));
            

			// Removing the 4 again gives the circle diameter, which is 20 for a height of 60. Both
			// circles are centered horizontally, the upper one 1 unit below the top and the lower
			// one 2 units above the bottom. That leaves gaps of 3 and 2 to the bar.
			greatRadius = greatRadius - 4;
			Rect rectUpperCircle = new Rect(((float)rect.Width / 2) - greatRadius / 2 + rect.X, rect.Y + 1, greatRadius, greatRadius);
			Rect rectLowerCircle = new Rect(((float)rect.Width / 2) - greatRadius / 2 + rect.X, rect.Bottom - 2 - greatRadius, greatRadius, greatRadius);
			System.Windows.Media.EllipseGeometry geometryUpperCircle = new System.Windows.Media.EllipseGeometry(rectUpperCircle);
			System.Windows.Media.EllipseGeometry geometryLowerCircle = new System.Windows.Media.EllipseGeometry(rectLowerCircle);

			// The bar is drawn first and each circle in its own call, so the circles paint over
			// the bar wherever they overlap.
			g.DrawGeometry(brush, pen, geometry);

			g.DrawGeometry(brush, pen, geometryUpperCircle);
			g.DrawGeometry(brush, pen, geometryLowerCircle);
		}
		#endregion
	}
	#endregion
}
