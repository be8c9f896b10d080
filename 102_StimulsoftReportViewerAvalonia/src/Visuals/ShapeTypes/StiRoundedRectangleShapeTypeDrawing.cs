/*
 * Draws a rectangle with rounded corners. The corner size is the shape type's Round factor times
 * the shorter side, with the side capped at 100. When that size rounds below 0.01, a plain
 * Avalonia Rectangle is drawn and the method returns early. Otherwise a path of four straight
 * edges and four Bezier corners is built and added as an Avalonia Path. Either way, the shape
 * supplies the fill, stroke and thickness, and Init applies its style before the element joins the
 * visual.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Components.ShapeTypes;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiRoundedRectangleShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var st = shape.ShapeType as StiRoundedRectangleShapeType;
            var rect = new Rect(0, 0, visual.Width, visual.Height);

            // The shorter side is limited to 100 before scaling, and equal sides take the width
            // branch. For example, 200 by 80 with Round 0.2 gives 80 × 0.2 = 16. A 300 by 250
            // visual with Round 0.1 gives 100 × 0.1 = 10.
            var bevel = rect.Height < rect.Width
                ? Math.Min(rect.Height, 100) * st.Round
                : Math.Min(rect.Width, 100) * st.Round;

            bevel = (float)Math.Round(bevel, 2);

            // A near-zero corner, such as Round 0, would produce degenerate curves. The plain
            // rectangle is drawn instead, and the return skips the path code.
            if (bevel < 0.01)
            {
                var ptSq = new Rectangle
                {
                    Width = visual.Width,
                    Height = visual.Height,
                    Fill = shape.Brush.ToBrush(),
                    Stroke = shape.BorderColor.ToBrush(),
                    StrokeThickness = shape.Size
                };

                ptSq.Init(shape.Style);

                visual.Children.Add(ptSq);
                return;
            }

            var figure = new PathFigure { StartPoint = new Point(bevel, 0), Segments = new PathSegments() };

            figure.Segments.Add(new LineSegment { Point = new Point(visual.Width - bevel, 0) });
            // Each corner is a cubic Bezier. Its first control point equals the current point and
            // its second is the sharp box corner, so the curve bends toward that corner and ends
            // bevel units along the next side.
            figure.Segments.Add(new BezierSegment { Point1 = new Point(visual.Width - bevel, 0), Point2 = new Point(visual.Width, 0), Point3 = new Point(visual.Width, bevel) });
            figure.Segments.Add(new LineSegment { Point = new Point(visual.Width, visual.Height - bevel) });
            figure.Segments.Add(new BezierSegment { Point1 = new Point(visual.Width, visual.Height - bevel), Point2 = new Point(visual.Width, visual.Height), Point3 = new Point(visual.Width - bevel, visual.Height) });
            figure.Segments.Add(new LineSegment { Point = new Point(bevel, visual.Height) });
            figure.Segments.Add(new BezierSegment { Point1 = new Point(bevel, visual.Height), Point2 = new Point(0, visual.Height), Point3 = new Point(0, visual.Height - bevel) });
            figure.Segments.Add(new LineSegment { Point = new Point(0, bevel) });
            // The last curve ends at (bevel, 0), which is the figure's StartPoint, so the outline
            // returns to where it began.
            figure.Segments.Add(new BezierSegment { Point1 = new Point(0, bevel), Point2 = new Point(0, 0), Point3 = new Point(bevel, 0) });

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
