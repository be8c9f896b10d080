/*
 * Draws a plus sign whose arms are one third of the visual's width and height, and adds it to the
 * visual as an Avalonia Path. The outline is a single twelve-corner figure, traced point by point
 * and returning to its start. The shape supplies the fill, stroke and thickness, and Init applies
 * its style.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiPlusShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);

            // Splitting each side into thirds makes the middle third the arm thickness. For a 90
            // by 60 visual, xShift is 30 and yShift is 20, so the vertical arm spans x = 30..60
            // and the horizontal arm spans y = 20..40.
            var xShift = rect.Width / 3;
            var yShift = rect.Height / 3;

            // The points go clockwise from the top-left of the upper arm. The pattern is: across
            // its top, down to the right inner corner, out along the right arm, back, down the
            // lower arm, and so on around.
            Point pt1 = new Point(rect.X + xShift, rect.Y);
            Point pt2 = new Point(rect.Right - xShift, rect.Y);
            Point pt3 = new Point(rect.Right - xShift, rect.Y + yShift);
            Point pt4 = new Point(rect.Right, rect.Y + yShift);
            Point pt5 = new Point(rect.Right, rect.Bottom - yShift);
            Point pt6 = new Point(rect.Right - xShift, rect.Bottom - yShift);
            Point pt7 = new Point(rect.Right - xShift, rect.Bottom);
            Point pt8 = new Point(rect.X + xShift, rect.Bottom);
            Point pt9 = new Point(rect.X + xShift, rect.Bottom - yShift);
            Point pt10 = new Point(rect.X, rect.Bottom - yShift);
            Point pt11 = new Point(rect.X, rect.Y + yShift);
            // pt12 is the inner corner where the upper and left arms meet. pt13 repeats pt1, so
            // the final segment closes the left side of the upper arm.
            Point pt12 = new Point(rect.X + xShift, rect.Y + yShift);
            Point pt13 = new Point(rect.X + xShift, rect.Y);

            var figure = new PathFigure { StartPoint = pt1, Segments = new PathSegments() };

            figure.Segments.Add(new LineSegment { Point = pt2 });
            figure.Segments.Add(new LineSegment { Point = pt3 });
            figure.Segments.Add(new LineSegment { Point = pt4 });
            figure.Segments.Add(new LineSegment { Point = pt5 });
            figure.Segments.Add(new LineSegment { Point = pt6 });
            figure.Segments.Add(new LineSegment { Point = pt7 });
            figure.Segments.Add(new LineSegment { Point = pt8 });
            figure.Segments.Add(new LineSegment { Point = pt9 });
            figure.Segments.Add(new LineSegment { Point = pt10 });
            figure.Segments.Add(new LineSegment { Point = pt11 });
            figure.Segments.Add(new LineSegment { Point = pt12 });
            figure.Segments.Add(new LineSegment { Point = pt13 });

            var pathGeometry = new PathGeometry();

            pathGeometry.Figures.Add(figure);

            var path = new global::Avalonia.Controls.Shapes.Path
            {
                Width = visual.Width,
                Height = visual.Height,
                Fill = shape.Brush.ToBrush(),
                Stroke = shape.BorderColor.ToBrush(),
                StrokeThickness = shape.Size,
                Data = pathGeometry
            };

            path.Init(shape.Style);

            visual.Children.Add(path);
        }
        #endregion
    }
}
