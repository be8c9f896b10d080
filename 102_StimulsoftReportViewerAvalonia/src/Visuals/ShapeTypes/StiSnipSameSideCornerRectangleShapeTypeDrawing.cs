/*
 * Draws a rectangle with both top corners cut off diagonally. The outline is one filled and
 * stroked path that fills the shape visual. The size of each cut is a fixed fraction of the
 * visual's width and height, so the cuts scale with the shape. The bottom corners stay square.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiSnipSameSideCornerRectangleShapeTypeDrawing : StiShapeTypeDrawing
    {
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // The cuts match the diagonal variant. A 144 × 92 visual gets cuts 20 wide and 20
            // tall.
            var cornerWidth = rect.Width / 7.2;
            var cornerHeight = rect.Height / 4.6;

            // The figure starts on the left edge just below the top-left cut, so it begins and
            // ends at the same point. It then runs clockwise across both cuts, down the right
            // side, along the bottom and back up the left side.
            var lineGeom = new PathFigure
            {
                StartPoint = new Point(rect.X, rect.Y + cornerHeight),
                Segments =
                [
                    new LineSegment { Point = new Point(rect.X + cornerWidth, rect.Y) },
                    new LineSegment { Point = new Point(rect.Right - cornerWidth, rect.Y) },
                    new LineSegment { Point = new Point(rect.Right, rect.Y + cornerHeight) },
                    new LineSegment { Point = new Point(rect.Right, rect.Bottom) },
                    new LineSegment { Point = new Point(rect.X, rect.Bottom) },
                    new LineSegment { Point = new Point(rect.X, rect.Y + cornerHeight) }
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
