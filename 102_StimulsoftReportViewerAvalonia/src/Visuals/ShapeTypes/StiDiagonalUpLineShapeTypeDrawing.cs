/*
 * Draws a rectangle crossed by a diagonal rising from bottom-left to top-right, as two Paths in
 * the shape visual. Underneath is a borderless filled rectangle. On top is a stroked line using
 * the shape's border colour, size and pen style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;

internal sealed class StiDiagonalUpLineShapeTypeDrawing : StiShapeTypeDrawing
{
    #region StiShapeTypeDrawing override

    public override void Draw(StiShapeVisual visual, StiShape shape)
    {
        var rect = new Rect(0, 0, visual.Width, visual.Height);

        // The four corners go clockwise from top-left, and the edge back to the start comes from
        // the figure closing. No Stroke is set on this path, so only the fill shows.
        var pathFigure = new PathFigure()
        {
            StartPoint = new Point(rect.X, rect.Y),
            Segments = new PathSegments
            {
                new LineSegment { Point = new Point(rect.Right, rect.Y) },
                new LineSegment { Point = new Point(rect.Right, rect.Bottom) },
                new LineSegment { Point = new Point(rect.Left, rect.Bottom) }
            }
        };

        // Starts at the top-right corner and ends at the bottom-left, so in a 100 by 40 box the
        // line runs from (100,0) to (0,40).
        var pathFigure2 = new PathFigure()
        {
            StartPoint = new Point(rect.Right, rect.Y),
            Segments = new PathSegments
            {
                new LineSegment { Point = new Point(rect.Left, rect.Bottom) }
            }
        };

        var pathGeometry = new PathGeometry();
        pathGeometry.Figures.Add(pathFigure);

        var path = new Path
        {
            Width = visual.Width,
            Height = visual.Height,
            Fill = shape.Brush.ToBrush(),
            Data = pathGeometry
        };
        visual.Children.Add(path);

        var pathGeometry2 = new PathGeometry();
        pathGeometry2.Figures.Add(pathFigure2);

        var path2 = new Path
        {
            Width = visual.Width,
            Height = visual.Height,
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size,
            Data = pathGeometry2
        };
        StiAvaloniaPenStyleHelper.Init(path2, shape.Style);

        visual.Children.Add(path2);
    }

    #endregion
}
