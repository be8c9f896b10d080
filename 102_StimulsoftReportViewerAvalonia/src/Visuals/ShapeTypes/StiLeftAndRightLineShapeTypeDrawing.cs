/*
 * Draws a shape with vertical lines along its left and right edges. The visual's area is first
 * filled with the shape's brush. Then, when the pen style is not None, two separate paths stroke
 * the edges in the border color and size. Each line is its own Path child with the pen style
 * applied. Both are added after the fill, which keeps them on top of it.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiLeftAndRightLineShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods.Draw
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var r = new global::Avalonia.Rect(0, 0, visual.Width, visual.Height);

            var rect = new global::Avalonia.Controls.Shapes.Rectangle
            { 
                RenderTransform = new TranslateTransform(r.X, r.Y), 
                Width = r.Width, Height = r.Height,
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(rect);

            #region Left Side Line
            if (shape.Style != StiPenStyle.None)
            {
                // The left edge runs from the top-left corner straight down to r.Bottom at x = 0.
                // The stroke is centred on that line, so half its thickness lies to the left of x
                // = 0.
                var figure1 = new PathFigure { StartPoint = new Point(r.X, r.Y) };
                figure1.Segments = new PathSegments();
                figure1.Segments.Add(new LineSegment { Point = new Point(r.X, r.Bottom)});

                var geometry1 = new PathGeometry();
                geometry1.Figures.Add(figure1);
                var path = new global::Avalonia.Controls.Shapes.Path
                { 
                    Width = visual.Width, 
                    Height = visual.Height, 
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                    StrokeThickness = shape.Size,
                    Data = geometry1
                };
                StiAvaloniaPenStyleHelper.Init(path, shape.Style);
                visual.Children.Add(path);
            }
            #endregion

            #region Right Side Line
            if (shape.Style != StiPenStyle.None)
            {
                // The right edge mirrors the left at x = r.Right; for a 100x50 visual it goes from
                // (100, 0) to (100, 50).
                var figure2 = new PathFigure { StartPoint = new Point(r.Right, r.Y) };
                figure2.Segments = new PathSegments();
                figure2.Segments.Add(new LineSegment { Point = new Point(r.Right, r.Bottom) });

                var geometry2 = new PathGeometry();
                geometry2.Figures.Add(figure2);
                var path = new global::Avalonia.Controls.Shapes.Path
                { 
                    Width = visual.Width, 
                    Height = visual.Height, 
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                    StrokeThickness = shape.Size,
                    Data = geometry2
                };
                StiAvaloniaPenStyleHelper.Init(path, shape.Style);
                visual.Children.Add(path);
            }
            #endregion
        }
        #endregion
    }
}
