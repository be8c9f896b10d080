/*
 * Draws a parallelogram that leans to the right across the visual's box and adds it as an Avalonia
 * Path. Fill, stroke and thickness come from the shape, and Init applies its style.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiParallelogramShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // The slant depends only on the width. For a width of 100 the shift is 20, so the top
            // edge spans x = 20..100 and the bottom edge spans 0..80, whatever the height.
            var shift = rect.Width / 5;

            // The vertices run from the bottom-left corner, up to the inset top-left, across the
            // top, and down to the inset bottom-right.
            Point pt1 = new Point(rect.X, rect.Bottom);
            Point pt2 = new Point(rect.X + shift, rect.Y);
            Point pt3 = new Point(rect.Right, rect.Y);
            Point pt4 = new Point(rect.Right - shift, rect.Bottom);
            // pt5 repeats pt1, so the last segment explicitly draws the left slanted edge back to
            // the start.
            Point pt5 = new Point(rect.X, rect.Bottom);

            var figure = new PathFigure { StartPoint = pt1, Segments = new PathSegments() };

            figure.Segments.Add(new LineSegment { Point = pt2 });
            figure.Segments.Add(new LineSegment { Point = pt3 });
            figure.Segments.Add(new LineSegment { Point = pt4 });
            figure.Segments.Add(new LineSegment { Point = pt5 });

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
