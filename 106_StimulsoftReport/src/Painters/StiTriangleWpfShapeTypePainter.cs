/*
 * Draws an isosceles triangle on a WPF DrawingContext, pointing in the direction set on the
 * triangle shape type. Its base lies along the opposite edge and its apex sits at the middle of
 * the edge it points to. The three-point figure is built first, then filled and stroked with the
 * shape's brush and border settings; a context that is not a DrawingContext throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using System.Windows;

namespace Stimulsoft.Report.Painters
{
	public class StiTriangleWpfShapeTypePainter : StiWpfShapeTypePainter
	{
		#region Paint
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
		{
			if (context is DrawingContext)
			{
			    var dc = context as DrawingContext;
			    var triangle = shapeType as StiTriangleShapeType;
			    PathFigure pathFigure = null;

			    // Each figure is created with isClosed set to true, so only two segments are
			    // listed and WPF adds the third edge back to the start point.
			    switch (triangle.Direction)
				{
					// Up puts the base along the bottom edge and the apex at the top middle; a 100
					// by 60 rectangle at the origin gives (0,60), (100,60), (50,0). Down mirrors
					// this vertically.
					case StiShapeDirection.Up:
						pathFigure = new PathFigure(new Point(rect.X, rect.Y + rect.Height), new List<PathSegment>() { new LineSegment(new Point(rect.X + rect.Width, rect.Y + rect.Height), true), new LineSegment(new Point(rect.X + (rect.Width / 2), rect.Y), true) }, true);
						break;
					case StiShapeDirection.Down:
						pathFigure = new PathFigure(new Point(rect.X, rect.Y), new List<PathSegment>() { new LineSegment(new Point(rect.X + rect.Width, rect.Y), true), new LineSegment(new Point(rect.X + (rect.Width / 2), rect.Y + rect.Height), true) }, true);
					    break;
					// Left puts the base along the right edge and the apex at the middle of the
					// left edge; Right mirrors this horizontally.
					case StiShapeDirection.Left:
					    pathFigure = new PathFigure(new Point(rect.X + rect.Width, rect.Y), new List<PathSegment>() { new LineSegment(new Point(rect.X + rect.Width, rect.Y + rect.Height), true), new LineSegment(new Point(rect.X, rect.Y + (rect.Height / 2)), true) }, true);
						break;
					case StiShapeDirection.Right:
						pathFigure = new PathFigure(new Point(rect.X, rect.Y), new List<PathSegment>() { new LineSegment(new Point(rect.X, rect.Y + rect.Height), true), new LineSegment(new Point(rect.X + rect.Width, rect.Y + (rect.Height / 2)), true) }, true);
						break;
				}

			    #region Create Brush brush
			    var wpfBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
			    #endregion

			    #region Create Pen
			    var wpfPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			    wpfPen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
			    #endregion

				dc.DrawGeometry(wpfBrush, wpfPen, new PathGeometry(new List<PathFigure>() { pathFigure }));
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
