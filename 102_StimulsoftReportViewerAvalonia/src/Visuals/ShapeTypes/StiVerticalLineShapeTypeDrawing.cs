/*
 * Draws a filled area with one vertical line through its middle. First it fills the whole visual
 * with the shape's brush using a plain rectangle. Then, unless the pen style is None, it strokes a
 * line from top to bottom at half the width, using the border color, size and pen style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiVerticalLineShapeTypeDrawing : StiShapeTypeDrawing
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

            // A pen style of None leaves only the fill, with no line.
            if (shape.Style != Base.Drawing.StiPenStyle.None)
            {

                // The line sits at x = Width / 2. A 30-wide visual gets a line at x 15, running
                // from y 0 to y = Height.
                var linesGeom = new PathFigure
                    {
                        StartPoint = new Point(rect.X + rect.Width / 2, rect.Y),
                        Segments =
                        [
                            new LineSegment { Point = new Point(rect.X + rect.Width / 2, rect.Bottom) }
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
            }
        }
    }
}
