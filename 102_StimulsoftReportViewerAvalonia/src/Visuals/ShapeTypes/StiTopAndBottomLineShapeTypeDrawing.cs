/*
 * Draws a shape made of a filled area plus two horizontal lines. First it fills the whole visual
 * with the shape's brush using a plain rectangle. Then, unless the pen style is None, it adds two
 * stroked paths, one along the top edge and one along the bottom edge. Each path gets the border
 * color, size and pen style. The left and right sides are never stroked, and the fill is drawn
 * first so that the lines paint over it.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiTopAndBottomLineShapeTypeDrawing : StiShapeTypeDrawing
    {
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);

            // rect starts at (0, 0), so the translation does not move anything.
            var rectangle = new Rectangle
            {
                RenderTransform = new TranslateTransform(rect.X, rect.Y),
                Width = rect.Width,
                Height = rect.Height,
                Fill = StiBrushHelper.ToBrush(shape.Brush)
            };
            visual.Children.Add(rectangle);

            // A pen style of None leaves only the fill, with no lines at all.
            if (shape.Style != Base.Drawing.StiPenStyle.None)
            {

                // This top line lies on y 0. Stroke width is centered on the geometry, so part of
                // a thick line falls above the visual's area.
                var linesGeom = new PathFigure
                    {
                        StartPoint = new Point(rect.X, rect.Y),
                        Segments =
                        [
                            new LineSegment { Point = new Point(rect.Right, rect.Y) }
                        ]
                    };

                var geom = new PathGeometry();
                geom.Figures.Add(linesGeom);

                var path = new Path
                    {
                        Width = visual.Width,
                        Height = visual.Height,
                        Stroke = StiColorHelper.ToBrush(shape.BorderColor),
                        StrokeThickness = shape.Size,
                        Data = geom
                    };

                StiAvaloniaPenStyleHelper.Init(path, shape.Style);

                visual.Children.Add(path);

                // The bottom line uses the same brush, thickness and pen style as the top line. It
                // runs at y = Height from the left edge to the right edge.
                var lines2Geom = new PathFigure
                    {
                        StartPoint = new Point(rect.X, rect.Bottom),
                        Segments =
                        [
                            new LineSegment { Point = new Point(rect.Right, rect.Bottom) }
                        ]
                    };

                var geom2 = new PathGeometry();
                geom2.Figures.Add(lines2Geom);

                var path2 = new Path
                    {
                        Width = visual.Width,
                        Height = visual.Height,
                        Stroke = StiColorHelper.ToBrush(shape.BorderColor),
                        StrokeThickness = shape.Size,
                        Data = geom2
                    };

                StiAvaloniaPenStyleHelper.Init(path2, shape.Style);

                visual.Children.Add(path2);

            }
        }
    }
}
