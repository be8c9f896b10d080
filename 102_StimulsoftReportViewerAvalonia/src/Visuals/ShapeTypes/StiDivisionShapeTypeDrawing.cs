/*
 * Draws a division sign in the shape visual from three parts. A horizontal bar is a filled,
 * stroked Path, and two equal dots above and below it are Ellipse controls. All are sized from the
 * visual's height and styled with the shape's brush, border colour, size and pen style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;

internal sealed class StiDivisionShapeTypeDrawing : StiShapeTypeDrawing
{
    #region StiShapeTypeDrawing override

    public override void Draw(StiShapeVisual visual, StiShape shape)
    {
        var rect = new Rect(0, 0, visual.Width, visual.Height);
        // Each dot's diameter is a third of the height. It is padded by 4 while placing the bar
        // and restored afterwards, which leaves a small gap between the dots and the bar.
        var ellipseSize = rect.Height / 3;

        ellipseSize += 4;
        // The bar's edges sit ellipseSize from the top and bottom. Example: height 90 gives a
        // padded size of 34, so the bar spans y 34 to 56, a height of H/3 minus 8.
        var lineLeft = new Point(rect.X, rect.Y + ellipseSize);
        var lineRight = new Point(rect.Right, rect.Y + ellipseSize);
        var lineLeft2 = new Point(rect.Right, rect.Bottom - ellipseSize);
        var lineRigth2 = new Point(rect.X, rect.Bottom - ellipseSize);

        var pathFigure = new PathFigure()
        {
            StartPoint = lineLeft,
            Segments = new PathSegments
            {
                new LineSegment { Point = lineRight },
                new LineSegment { Point = lineLeft2 },
                new LineSegment { Point = lineRigth2 }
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

        ellipseSize -= 4;
        // The translation centres the dot horizontally. At height 90 the 30-pixel dot spans y 1 to
        // 31, just above the bar at 34.
        var ellipse = new Ellipse()
        {
            RenderTransform = new TranslateTransform(rect.Width / 2 - ellipseSize / 2 + rect.X, rect.Y + 1),
            Width = ellipseSize,
            Height = ellipseSize,
            Fill = shape.Brush.ToBrush(),
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size
        };
        StiAvaloniaPenStyleHelper.Init(ellipse, shape.Style);

        // The lower dot ends 2 above the bottom; at height 90 it spans y 58 to 88, below the bar's
        // lower edge at 56.
        var ellipse2 = new Ellipse()
        {
            RenderTransform = new TranslateTransform(rect.Width / 2 - ellipseSize / 2 + rect.X, rect.Bottom - 2 - ellipseSize),
            Width = ellipseSize,
            Height = ellipseSize,
            Fill = shape.Brush.ToBrush(),
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size
        };
        StiAvaloniaPenStyleHelper.Init(ellipse2, shape.Style);

        visual.Children.Add(ellipse);
        visual.Children.Add(ellipse2);
    }

    #endregion
}
