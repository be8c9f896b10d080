/*
 * Draws an octagon by cutting equal-sized corners off the visual's bounding box and adding the
 * outline to the visual as an Avalonia Path. The corner size comes from the shape type's Bevel
 * setting, or is scaled from the visual's width and height when AutoSize is on. It is then limited
 * to half of each side, rounded, and given a minimum of 0.01. The shape's brush, border color and
 * size set the fill, stroke and thickness, and Init applies the shape's style before the path is
 * added.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiOctagonShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var st = shape.ShapeType as StiOctagonShapeType;
            var rect = new Rect(0, 0, visual.Width, visual.Height);
            // When the shape belongs to a report, Bevel is converted with the report unit's
            // ConvertToHInches and narrowed to float. Without a report the raw Bevel value is used
            // unchanged. One value serves both axes until AutoSize overrides them.
            double xBevel = shape.Report != null
                ? (float)shape.Report.Unit.ConvertToHInches(st.Bevel)
                : st.Bevel;
            var yBevel = xBevel;

            if (st.AutoSize)
            {
                // Each axis is scaled from its own side, so the corners are not square on a
                // non-square visual. For example, 100 by 50 gives about 29.30 and 14.65.
                xBevel = rect.Width / 3.413396;
                yBevel = rect.Height / 3.413396;
            }

            // Capping at half a side keeps the top and bottom edges from reversing. For a width of
            // 40 and a bevel of 30, xBevel becomes 20, so pt1 and pt2 meet in the middle.
            if (xBevel > rect.Width / 2)
                xBevel = rect.Width / 2;

            if (yBevel > rect.Height / 2)
                yBevel = rect.Height / 2;

            // Rounding to two decimals is followed by a floor of 0.01. A zero or negative bevel
            // therefore still gives a tiny corner rather than a zero or inverted offset.
            xBevel = (float)Math.Round(xBevel, 2);
            yBevel = (float)Math.Round(yBevel, 2);
            if (xBevel < 0.01) xBevel = 0.01;
            if (yBevel < 0.01) yBevel = 0.01;

            // The eight vertices run clockwise from the left end of the top edge. Each pair sits
            // on one side of the box.
            Point pt1 = new Point(rect.X + xBevel, rect.Y);
            Point pt2 = new Point(rect.Right - xBevel, rect.Y);
            Point pt3 = new Point(rect.Right, rect.Y + yBevel);
            Point pt4 = new Point(rect.Right, rect.Bottom - yBevel);
            Point pt5 = new Point(rect.Right - xBevel, rect.Bottom);
            Point pt6 = new Point(rect.X + xBevel, rect.Bottom);
            Point pt7 = new Point(rect.X, rect.Bottom - yBevel);
            Point pt8 = new Point(rect.X, rect.Y + yBevel);

            var figure = new PathFigure { StartPoint = pt1, Segments = new PathSegments() };

            figure.Segments.Add(new LineSegment { Point = pt2 });
            figure.Segments.Add(new LineSegment { Point = pt3 });
            figure.Segments.Add(new LineSegment { Point = pt4 });
            figure.Segments.Add(new LineSegment { Point = pt5 });
            figure.Segments.Add(new LineSegment { Point = pt6 });
            figure.Segments.Add(new LineSegment { Point = pt7 });
            figure.Segments.Add(new LineSegment { Point = pt8 });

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
