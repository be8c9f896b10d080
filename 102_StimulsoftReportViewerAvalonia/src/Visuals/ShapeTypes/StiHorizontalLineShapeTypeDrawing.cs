/*
 * Draws a horizontal line shape. The whole visual is filled with the shape's brush. Unless the pen
 * style is None, a line in the border color and size is then stroked on top of that fill, across
 * the full width at mid-height.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiHorizontalLineShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods.Draw
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var r = new global::Avalonia.Rect(0, 0, visual.Width, visual.Height);

            var rect = new global::Avalonia.Controls.Shapes.Rectangle
            { 
                RenderTransform = new TranslateTransform(r.X, r.Y), 
                Width = r.Width, 
                Height = r.Height, 
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(rect);

            if (shape.Style != StiPenStyle.None)
            {
                // The line runs from the left edge to the right edge at half the height; a 100x10
                // visual gives a line from (0, 5) to (100, 5).
                var figure = new PathFigure { StartPoint = new Point(r.X, r.Y + r.Height / 2) };
                figure.Segments = new PathSegments();
                figure.Segments.Add(new LineSegment { Point = new Point(r.Right, r.Y + r.Height / 2) });

                var geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                // The path takes the visual's full size, so its geometry uses the same coordinates
                // as the fill rectangle.
                var path = new global::Avalonia.Controls.Shapes.Path
                {
                    Width = visual.Width, 
                    Height = visual.Height, 
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                    StrokeThickness = shape.Size,
                    Data = geometry
                };
                StiAvaloniaPenStyleHelper.Init(path, shape.Style);
                visual.Children.Add(path);
            }
        }
        #endregion
    }
}
