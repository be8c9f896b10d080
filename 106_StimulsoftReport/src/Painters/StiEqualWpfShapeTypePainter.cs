/*
 * Paints an equals sign into a WPF DrawingContext as two full-width bars, one against the top edge
 * and one against the bottom. The bars are separated by a gap of one sixth of the height. Both
 * bars are closed figures in a single PathGeometry, filled with the shape's brush and outlined
 * with its border pen in one DrawGeometry call.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiEqualWpfShapeTypePainter
	
	public class StiEqualWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			// Any context other than a WPF DrawingContext throws before drawing.
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// The gap is one sixth of the height, and each bar gets half of what remains. For
			// example, a height of 60 gives a gap of 10 and bars 25 high, spanning Y to Y + 25 and
			// Bottom - 25 to Bottom.
			double greatHeight = (float)rect.Height / 6;
			double stepHeight = (rect.Height - greatHeight) / 2;

			System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
			System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();

			// Each figure ends with a segment back to its start point, which draws the closing
			// edge because IsClosed is left false.
			System.Windows.Media.PathFigure topFigure = new System.Windows.Media.PathFigure();
			topFigure.StartPoint = new System.Windows.Point(r.X, r.Y);
			topFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y), true));
			topFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + stepHeight), true));
			topFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + stepHeight), true));
			topFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y), true));

			// The lower bar mirrors the upper one, measured up from Bottom by the same stepHeight.
			System.Windows.Media.PathFigure lowerFigure = new System.Windows.Media.PathFigure();
			lowerFigure.StartPoint = new System.Windows.Point(r.X, r.Bottom);
			lowerFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom), true));
			lowerFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom - stepHeight), true));
			lowerFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - stepHeight), true));
			lowerFigure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom), true));

			geometry.Figures.Add(topFigure);
			geometry.Figures.Add(lowerFigure);
			// One call draws both figures, and the gap between them stays unpainted.
			g.DrawGeometry(brush, pen, geometry);
		}
		#endregion
	}
	#endregion
}
