/*
 * Paints a chevron into a WPF DrawingContext: a band with a pointed tip at one end and a matching
 * notch cut into the other, oriented by the shape's Direction. Paint converts the shape's brush,
 * border color and style to WPF objects. It sizes the tip and notch from half the smaller side of
 * the bounds and traces one six-vertex polygon for the chosen direction. A single DrawGeometry
 * call fills and outlines the polygon.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiChevronWpfShapeTypePainter
	
	public class StiChevronWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			// Only a WPF DrawingContext is accepted; any other context throws before drawing
			// starts.
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// Any service other than StiChevronShapeType makes this null, and the Direction read
			// in the switch then throws a NullReferenceException.
			var chevronShapeType = shapeType as StiChevronShapeType;
			// This is the depth of both the tip and the notch: half the smaller side, truncated to
			// int. For example, 120 wide by 40 high gives 20, so for Right the notch reaches X +
			// 20 and the tip's slopes start at Right - 20. The same rule applies to Up and Down,
			// so a 40-wide, 120-high Up chevron also gets 20.
			int chevronSize = rect.Width > rect.Height ? (int)(rect.Height/2) : (int)(rect.Width/2);

            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

            // Each case adds six segments and ends back at the start point, which draws the
            // closing edge because IsClosed stays false. Other Direction values leave the figure
            // empty.
            switch (chevronShapeType.Direction)
            {
                // For Right, the tip sits at the middle of the right edge and the notch apex at X
                // + chevronSize on the midline. Midpoints use r.Height / 2 as a double, without
                // truncation.
                case StiShapeDirection.Right:
                    figure.StartPoint = new System.Windows.Point(r.X, r.Y);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + chevronSize, r.Y + r.Height / 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - chevronSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + r.Height / 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - chevronSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y), true));
                    break;
                // Left mirrors Right: the tip is at the middle of the left edge and the notch apex
                // at Right - chevronSize.
                case StiShapeDirection.Left:
                    figure.StartPoint = new System.Windows.Point(r.Right, r.Y);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + chevronSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + r.Height / 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + chevronSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - chevronSize, r.Y + r.Height / 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y), true));
                    break;
                // For Up, the apex is at the top center and the notch apex at Bottom - chevronSize
                // on the center line. The side edges run from Y + chevronSize down to Bottom.
                case StiShapeDirection.Up:
                    figure.StartPoint = new System.Windows.Point(r.X, r.Y + chevronSize);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + chevronSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Bottom - chevronSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + chevronSize), true));
                    break;
                // Down mirrors Up: the tip is at the bottom center, the notch apex at Y +
                // chevronSize, and the side edges run from Y to Bottom - chevronSize.
                case StiShapeDirection.Down:
                    figure.StartPoint = new System.Windows.Point(r.X, r.Y);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Y + chevronSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom - chevronSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - chevronSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y), true));
                    break;
            }

            geometry.Figures.Add(figure);
			// One call fills the polygon with the shape brush and strokes it with the border pen.
			g.DrawGeometry(brush, pen, geometry);

		}
		#endregion
	}
	#endregion
}
