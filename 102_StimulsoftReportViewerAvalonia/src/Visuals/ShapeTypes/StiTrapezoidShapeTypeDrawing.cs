/*
 * Draws a trapezoid with a wide bottom and a narrow top that fills the shape visual. The top edge
 * is inset on both sides by the same fraction of the width, and it is drawn as one filled and
 * stroked path.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiTrapezoidShapeTypeDrawing : StiShapeTypeDrawing
    {
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // The inset is the width divided by 4.75. For a width of 190, the inset is 40, so the
            // top edge runs from x 40 to x 150 while the bottom spans 0 to 190.
            var cornerWidth = rect.Width / 4.75;

            // The outline starts at the bottom-left corner, rises to the left end of the top edge,
            // crosses it, drops to the bottom-right corner and returns along the bottom.
            var lineGeom = new PathFigure
            {
                StartPoint = new Point(rect.X, rect.Bottom),
                Segments =
                [
                    new LineSegment { Point = new Point(rect.X + cornerWidth, rect.Y) },
                    new LineSegment { Point = new Point(rect.Right - cornerWidth, rect.Y) },
                    new LineSegment { Point = new Point(rect.Right, rect.Bottom) },
                    new LineSegment { Point = new Point(rect.X, rect.Bottom) }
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

            // The shape's pen style is applied to the stroke only after the path's stroke brush
            // and thickness are set.
            StiAvaloniaPenStyleHelper.Init(path, shape.Style);

            visual.Children.Add(path);
        }
    }
}
