/*
 * Draws an isosceles triangle that fills the shape visual. The triangle's Direction setting
 * chooses which edge holds the base and which opposite midpoint holds the apex. The three chosen
 * points become one filled and stroked path with the shape's brush, border color, size and pen
 * style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiTriangleShapeTypeDrawing : StiShapeTypeDrawing
    {
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            // The cast assumes the shape's type is a triangle. Any other type makes this line
            // throw InvalidCastException.
            var triangle = (StiTriangleShapeType)shape.ShapeType;
            var rect = new Rect(0, 0, visual.Width, visual.Height);

            Point point1;
            Point point2;
            Point point3;

            // Each case puts the base along one full edge and the apex at the middle of the
            // opposite edge. For Up on a 100 × 80 visual, the base runs from (0, 80) to (100, 80)
            // and the apex is at (50, 0).
            switch (triangle.Direction)
            {
                case StiShapeDirection.Up:
                    point1 = new Point(rect.X, rect.Y + rect.Height);
                    point2 = new Point(rect.X + rect.Width, rect.Y + rect.Height);
                    point3 = new Point(rect.X + rect.Width / 2, rect.Y);
                    break;

                case StiShapeDirection.Down:
                    point1 = new Point(rect.X, rect.Y);
                    point2 = new Point(rect.X + rect.Width, rect.Y);
                    point3 = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height);
                    break;

                case StiShapeDirection.Left:
                    point1 = new Point(rect.X + rect.Width, rect.Y);
                    point2 = new Point(rect.X + rect.Width, rect.Y + rect.Height);
                    point3 = new Point(rect.X, rect.Y + rect.Height / 2);
                    break;

                // Any direction that is not Up, Down or Left, Right included, gives a triangle
                // pointing right. On a 100 × 80 visual, the base runs down the left edge and the
                // apex is at (100, 40).
                default:
                    point1 = new Point(rect.X, rect.Y);
                    point2 = new Point(rect.X, rect.Y + rect.Height);
                    point3 = new Point(rect.X + rect.Width, rect.Y + rect.Height / 2);
                    break;
            }

            // Only two segments are listed. The side from point3 back to point1 comes from the
            // figure being closed.
            var lineGeom = new PathFigure
            {
                StartPoint = point1,
                Segments =
                [
                    new LineSegment { Point = point2 },
                    new LineSegment { Point = point3 }
                ]
            };

            var geom = new PathGeometry();
            geom.Figures.Add(lineGeom);

            var path = new Path
                {
                    Width = visual.Width,
                    Height = visual.Height,
                    Fill = StiBrushHelper.ToBrush(shape.Brush),
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor),
                    StrokeThickness = shape.Size,
                    Data = geom
                };

            StiAvaloniaPenStyleHelper.Init(path, shape.Style);

            visual.Children.Add(path);
        }
    }
}
