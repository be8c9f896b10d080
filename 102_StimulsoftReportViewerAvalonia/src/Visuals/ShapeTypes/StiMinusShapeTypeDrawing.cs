/*
 * Draws a minus sign as a single path that is both filled and stroked. The path is a full-width
 * horizontal bar covering the middle third of the visual's height. It is painted with the shape's
 * brush and outlined in the border color and size, using the shape's pen style.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiMinusShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods.Draw
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var r = new global::Avalonia.Rect(0, 0, visual.Width, visual.Height);

            // The bar starts one third down from the top and ends one third up from the bottom; a
            // 90x30 visual gives dy = 10 and a bar from y = 10 to y = 20 across all 90 units.
            double dy = r.Height / 3;

            var p1 = new Point(r.X, r.Y + dy);
            var p2 = new Point(r.Right, r.Y + dy);

            var p3 = new Point(r.Right, r.Bottom - dy);
            var p4 = new Point(r.X, r.Bottom - dy);
            // p5 repeats p1, so the last segment returns to the start and the outline is complete.
            var p5 = new Point(r.X, r.Y + dy);

            var figure = new PathFigure { StartPoint = p1 };
            figure.Segments = new PathSegments();
            figure.Segments.Add(new LineSegment { Point = p2 });
            figure.Segments.Add(new LineSegment { Point = p3 });
            figure.Segments.Add(new LineSegment { Point = p4 });
            figure.Segments.Add(new LineSegment { Point = p5 });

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
