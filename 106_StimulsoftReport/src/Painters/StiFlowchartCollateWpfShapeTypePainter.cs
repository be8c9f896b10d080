/*
 * Draws a flowchart collate symbol into a WPF DrawingContext as two triangles that meet at the
 * centre of the bounds. The triangles are filled with the shape's brush and outlined with a pen
 * taken from the shape's border color, size and style. The shape type's Direction only picks
 * between two layouts: Left and Right share one, and Up and Down share the other. Each layout is
 * one PathFigure of crossing diagonals, drawn with a single DrawGeometry call.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartCollateWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var g = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
            // The as-cast yields null for any other shape type, and reading Direction below would
            // then throw, so callers must pass a StiFlowchartCollateShapeType.
            StiFlowchartCollateShapeType flowchartCollatShape =(shapeType as StiFlowchartCollateShapeType);

            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            switch (flowchartCollatShape.Direction)
            {
                case StiShapeDirection.Left:
                case StiShapeDirection.Right:
                    {
                        // The diagonals cross at the centre, with the triangle bases on the left
                        // and right edges; for a 100 by 60 rect at the origin the meeting point is
                        // (50,30).
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y), true));
                    }
                    break;
                case StiShapeDirection.Up:
                case StiShapeDirection.Down:
                    {
                        // Same diagonals, but the closing edges are the bottom and the top, so the
                        // two triangles point at each other vertically.
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y), true));

                    }
                    break;
            }
            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
