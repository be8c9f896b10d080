/*
 * Paints a bent arrow into a WPF DrawingContext. The shape is an L-shaped band of constant
 * thickness, and one arm ends in a triangular head that points toward the shape's Direction. Paint
 * converts the shape's GDI+ brush, border color and style to WPF objects. It then derives two
 * integer thicknesses from the smaller side of the bounds and traces one nine-vertex polygon for
 * the chosen direction. A single DrawGeometry call fills and outlines that polygon.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiBentArrowWpfShapeTypePainter
	
	public class StiBentArrowWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			// Any context other than a WPF DrawingContext is rejected with an exception before any
			// drawing objects are built.
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			// The WPF Rect copy supplies Right and Bottom for the vertex math, while the thickness
			// calculations below read the original RectangleF.
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			// The outline pen is a solid brush in the converted border color, with shape.Size as
			// its thickness.
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// The as-cast yields null for any other shape type service, and reading Direction in
			// the switch would then throw a NullReferenceException, so callers must pass a
			// StiBentArrowShapeType.
			var bentArrowShapeType = shapeType as StiBentArrowShapeType;
			int contourSize;
			int perpendicSize = 0;
			// Both thicknesses come from the smaller side: contourSize is a quarter of it,
			// truncated to int, and perpendicSize is half of contourSize by integer division. For
			// example, 100 wide by 60 high takes the else branch and gives contourSize 15 and
			// perpendicSize 7. With a smaller side under 4, both are 0 and the polygon flattens
			// onto the box edges.
			if (rect.Height > rect.Width)
			{
				perpendicSize = (int)(rect.Width / 4);
				contourSize = perpendicSize;
				perpendicSize = perpendicSize / 2;
			}
			else
			{
				contourSize = (int)(rect.Height / 4);
				perpendicSize = contourSize;
			    perpendicSize = perpendicSize/2;
			}

            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

            // Each case starts at a corner and adds nine line segments, the last returning to the
            // start point. The figure's IsClosed is left false, so that final segment is what
            // draws the closing border edge. A Direction outside these four cases adds nothing and
            // leaves an empty figure.
            switch (bentArrowShapeType.Direction)
            {
                // For Up, the arm runs along the bottom, the shaft rises at the right, and the
                // head is 2*contourSize wide with its tip at Right - contourSize. On a 100-wide
                // box at X 0 with sizes 15 and 7, the shaft spans x 78 to 93 and the head spans 70
                // to 100 with its tip at 85.
                case StiShapeDirection.Up:
                    figure.StartPoint = new System.Windows.Point(r.X, r.Bottom);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - (perpendicSize + contourSize), r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - (perpendicSize + contourSize), r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize * 2, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom), true));  
                    break;
                // For Left, the shaft runs down the right side from Right - contourSize, and the
                // arm lies near the top between Y + perpendicSize and Y + contourSize +
                // perpendicSize. The head points left with its tip at Y + contourSize.
                case StiShapeDirection.Left:
                    figure.StartPoint = new System.Windows.Point(r.Right, r.Bottom);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Y + perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Y + contourSize * 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Y + contourSize + perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Y + contourSize + perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom), true));
                    break;
                // For Down, the arm runs along the top to the right edge, and the shaft descends
                // at the left from X + perpendicSize. The head points down with its tip at X +
                // contourSize on the bottom edge.
                case StiShapeDirection.Down:
                    figure.StartPoint = new System.Windows.Point(r.Right, r.Y);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize * 2, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize + perpendicSize, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize + perpendicSize, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y), true));
                    break;
                // For Right, the shaft runs down the left side, and the arm lies between Bottom -
                // contourSize - perpendicSize and Bottom - perpendicSize. The head points right
                // with its tip at Bottom - contourSize.
                case StiShapeDirection.Right:
                    figure.StartPoint = new System.Windows.Point(r.X, r.Y);
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Bottom - perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Bottom), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom - contourSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Bottom - contourSize * 2), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - contourSize, r.Bottom - contourSize - perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Bottom - contourSize - perpendicSize), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + contourSize, r.Y), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y), true));
                    break;
            }

            geometry.Figures.Add(figure);
			// Fill and outline happen in one call, so the border is stroked over the filled
			// polygon.
			g.DrawGeometry(brush, pen, geometry);

		}
		#endregion
	}
	#endregion
}
