/*
 * Draws a multiplication sign (an X) as one twelve-sided polygon path. The path is filled with the
 * shape's brush and outlined with the border color, size and pen style. Its outline walks
 * clockwise from the upper left. A notch cut into the middle of each side forms the crossing arms:
 * the top and bottom notches are a quarter of the height deep, and the side notches a quarter of
 * the width deep.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiMultiplyShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods.Draw
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var r = new global::Avalonia.Rect(0, 0, visual.Width, visual.Height);

            // Arm offsets are a quarter of each dimension; for an 80x40 visual dx = 20 and dy =
            // 10, so the top runs p1 (0, 10), p2 (20, 0), p2_1 (40, 10), p3 (60, 0), p4 (80, 10).
            double dx = r.Width / 4;
            double dy = r.Height / 4;

            var p1 = new Point(r.X, r.Y + dy);
            var p2 = new Point(r.X + dx, r.Y);

            var p2_1 = new Point(r.X + r.Width / 2, r.Y + dy);

            var p3 = new Point(r.Right - dx, r.Y);
            var p4 = new Point(r.Right, r.Y + dy);

            // p5 and p10 are the side notches at mid-height, dx in from each edge: (60, 20) and
            // (20, 20) in the 80x40 example.
            var p5 = new Point(r.Right - dx, r.Y + r.Height / 2);

            var p6 = new Point(r.Right, r.Bottom - dy);
            var p7 = new Point(r.Right - dx, r.Bottom);

            var p7_1 = new Point(r.X + r.Width / 2, r.Bottom - dy);

            var p8 = new Point(r.X + dx, r.Bottom);
            var p9 = new Point(r.X, r.Bottom - dy);

            var p10 = new Point(r.X + dx, r.Y + r.Height / 2);

            var figure = new PathFigure { StartPoint = p1 };
            figure.Segments = new PathSegments();
            figure.Segments.Add(new LineSegment { Point = p2 });
            figure.Segments.Add(new LineSegment { Point = p2_1 });
            figure.Segments.Add(new LineSegment { Point = p3 });
            figure.Segments.Add(new LineSegment { Point = p4 });
            figure.Segments.Add(new LineSegment { Point = p5 });
            figure.Segments.Add(new LineSegment { Point = p6 });
            figure.Segments.Add(new LineSegment { Point = p7 });
            figure.Segments.Add(new LineSegment { Point = p7_1 });
            figure.Segments.Add(new LineSegment { Point = p8 });
            figure.Segments.Add(new LineSegment { Point = p9 });
            figure.Segments.Add(new LineSegment { Point = p10 });
            // The final segment goes back to p1, closing the outline.
            figure.Segments.Add(new LineSegment { Point = p1 });

            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            var path = new global::Avalonia.Controls.Shapes.Path
            { 
                Width = visual.Width, 
                Height = visual.Height, 
                Fill = StiBrushHelper.ToBrush(shape.Brush, false), 
                Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                StrokeThickness = shape.Size,
                Data = geometry
            };
            StiAvaloniaPenStyleHelper.Init(path, shape.Style);
            visual.Children.Add(path);
        }
        #endregion
    }
}
