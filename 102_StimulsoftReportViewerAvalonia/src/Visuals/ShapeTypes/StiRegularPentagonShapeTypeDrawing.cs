/*
 * Draws a pentagon with its apex at the top centre, fitted to the visual's box by fixed
 * proportions of the width and height. The outline is added as an Avalonia Path with the shape's
 * fill, stroke and thickness, after Init applies its style.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiRegularPentagonShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // The shoulders sit Height/2.6 below the top, and the base is inset Width/5.5 from
            // each side. For example, a 110 by 130 visual puts the shoulders at y = 50 and the
            // base from x = 20 to 90.
            var yShift = rect.Height / 2.6;
            var xShift = rect.Width / 5.5;

            Point pt1 = new Point(rect.X, rect.Y + yShift);
            // The apex is always at the horizontal centre, so the figure is symmetric about the
            // vertical midline.
            Point pt2 = new Point(rect.X + rect.Width / 2, rect.Y);
            Point pt3 = new Point(rect.Right, rect.Y + yShift);
            Point pt4 = new Point(rect.Right - xShift, rect.Bottom);
            Point pt5 = new Point(rect.X + xShift, rect.Bottom);
            // pt6 repeats pt1, so the last segment draws the left lower edge back up to the left
            // shoulder.
            Point pt6 = new Point(rect.X, rect.Y + yShift);

            var figure = new PathFigure { StartPoint = pt1, Segments = new PathSegments() };

            figure.Segments.Add(new LineSegment { Point = pt2 });
            figure.Segments.Add(new LineSegment { Point = pt3 });
            figure.Segments.Add(new LineSegment { Point = pt4 });
            figure.Segments.Add(new LineSegment { Point = pt5 });
            figure.Segments.Add(new LineSegment { Point = pt6 });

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
