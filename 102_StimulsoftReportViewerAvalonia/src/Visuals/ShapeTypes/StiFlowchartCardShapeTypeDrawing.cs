/*
 * Draws a flowchart card symbol, a rectangle with its top-left corner cut off, as one filled and
 * stroked Path added to the shape visual.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;

internal sealed class StiFlowchartCardShapeTypeDrawing : StiShapeTypeDrawing
{
    #region StiShapeTypeDrawing override

    public override void Draw(StiShapeVisual visual, StiShape shape)
    {
        var rect = new Rect(0, 0, visual.Width, visual.Height);

        var pointRightTop = new Point(rect.Right, rect.Y);
        var pointRightBottom = new Point(rect.Right, rect.Bottom);
        var pointLeftBottom = new Point(rect.X, rect.Bottom);
        // The cut runs from a fifth of the way down the left edge to a fifth of the way along the
        // top. A 100 by 50 box gives corner points (0,10) and (20,0).
        var pointLeftTop1 = new Point(rect.X, rect.Y + rect.Height / 5.0);
        var pointLeftTop2 = new Point(rect.X + rect.Width / 5.0, rect.Y);

        // The outline starts at the top-right corner and runs clockwise. The top edge from (W/5,
        // 0) back to the start comes from the figure closing.
        var pathFigure = new PathFigure()
        {
            StartPoint = pointRightTop,
            Segments = new PathSegments
            {
                new LineSegment { Point = pointRightBottom },
                new LineSegment { Point = pointLeftBottom },
                new LineSegment { Point = pointLeftTop1 },
                new LineSegment { Point = pointLeftTop2 }
            }
        };

        var pathGeometry = new PathGeometry();
        pathGeometry.Figures.Add(pathFigure);

        var path = new Path
        {
            Width = visual.Width,
            Height = visual.Height,
            Fill = shape.Brush.ToBrush(),
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size,
            Data = pathGeometry
        };
        StiAvaloniaPenStyleHelper.Init(path, shape.Style);

        visual.Children.Add(path);
    }

    #endregion
}
