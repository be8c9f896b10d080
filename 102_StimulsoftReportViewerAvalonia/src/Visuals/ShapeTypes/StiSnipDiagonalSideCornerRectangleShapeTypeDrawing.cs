/*
 * Draws a rectangle whose top-right and bottom-left corners are cut off diagonally. The outline is
 * one filled and stroked path that fills the shape visual. The size of each cut is a fixed
 * fraction of the visual's width and height, so the cuts scale with the shape.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiSnipDiagonalSideCornerRectangleShapeTypeDrawing : StiShapeTypeDrawing
    {
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // The cuts are about 14% of the width and 22% of the height. A 144 × 92 visual gets
            // cuts 20 wide and 20 tall.
            var cornerWidth = rect.Width / 7.2;
            var cornerHeight = rect.Height / 4.6;

            // The outline runs clockwise from the top-left corner. It goes along the top to the
            // cut, slants down to the right edge, and goes down to the bottom-right corner. It
            // then goes left to the bottom cut, slants up to the left edge, and returns to the
            // start.
            var lineGeom = new PathFigure
            {
                StartPoint = new Point(rect.X, rect.Y),
                Segments =
                [
                    new LineSegment { Point = new Point(rect.Right - cornerWidth, rect.Y) },
                    new LineSegment { Point = new Point(rect.Right, rect.Y + cornerHeight) },
                    new LineSegment { Point = new Point(rect.Right, rect.Bottom) },
                    new LineSegment { Point = new Point(rect.X + cornerWidth, rect.Bottom) },
                    new LineSegment { Point = new Point(rect.X, rect.Bottom - cornerHeight) },
                    new LineSegment { Point = new Point(rect.X, rect.Y) }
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
