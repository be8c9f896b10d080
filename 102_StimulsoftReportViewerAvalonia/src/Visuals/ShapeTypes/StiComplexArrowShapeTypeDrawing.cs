/*
 * Draws a double-headed arrow as a single Avalonia Path. Draw sizes the outline from the visual's
 * Width and Height. It picks a horizontal or vertical set of eleven points from the shape type's
 * Direction and joins them with line segments into one figure. It then adds the Path to the
 * visual, filled with the shape's brush and stroked with its border colour, size and pen style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;

internal sealed class StiComplexArrowShapeTypeDrawing : StiShapeTypeDrawing
{
    #region StiShapeTypeDrawing override

    public override void Draw(StiShapeVisual visual, StiShape shape)
    {
        var shapeType = (StiComplexArrowShapeType)shape.ShapeType;
        var rect = new Rect(0, 0, visual.Width, visual.Height);

        // Half the shorter side, used as the length of each arrowhead. It never exceeds half the
        // width, so in a square box the two heads meet at the centre and leave no shaft. Example:
        // 200 by 100 gives 50.
        double lineSize= rect.Width < rect.Height ? rect.Width / 2 : rect.Height / 2;
        // The 3.8 divisor sets the notch from a head's outer corner in to the shaft. At height 100
        // the shaft spans y 26.3 to 73.7.
        double sizeHeight = rect.Height / 3.8;
        double sizeWidth = rect.Width / 3.8;
        double lineSize2 = rect.Height < rect.Width ? rect.Height / 2 : rect.Width / 2;

        Point lineLeftTop;
        Point lineTop;
        Point lineRightTop;
        Point lineRightTop2;
        Point lineRightBottom;
        Point lineRight;
        Point lineRightBottom2;
        Point lineLeftBottom;
        Point lineLeftBottom2;
        Point lineBottom;
        Point lineLeft;

        // Left and Right give the same outline, with a head at each end; every other direction
        // takes the vertical layout.
        if (shapeType.Direction == StiShapeDirection.Left || shapeType.Direction == StiShapeDirection.Right)
        {
            // Points run clockwise from the left tip: over the left head, along the top of the
            // shaft, round the right head and back along the bottom. The final point repeats the
            // first, so the outline closes.
            lineLeftTop = new Point(rect.X, rect.Y + (rect.Height / 2));
            lineTop = new Point(rect.X + lineSize, rect.Y);
            lineRightTop = new Point(rect.X + lineSize, rect.Y + (sizeHeight));
            lineRightTop2 = new Point(rect.Right - (lineSize), rect.Y + sizeHeight);
            lineRightBottom = new Point(rect.Right - (lineSize), rect.Y);
            lineRight = new Point(rect.Right, rect.Y + (rect.Height / 2));
            lineRightBottom2 = new Point(rect.Right - (lineSize), rect.Bottom);
            lineLeftBottom = new Point(rect.Right - (lineSize), rect.Bottom - sizeHeight);
            lineLeftBottom2 = new Point(rect.X + lineSize, rect.Bottom - sizeHeight);
            lineBottom = new Point(rect.X + lineSize, rect.Bottom);
            lineLeft = new Point(rect.X, rect.Y + (rect.Height / 2));
        }
        else
        {
            // In the vertical layout the heads at top and bottom span the full width and are
            // lineSize2 tall, which equals lineSize. The shaft is inset by sizeWidth from each
            // side.
            lineLeftTop = new Point(rect.X, rect.Y + lineSize2);
            lineTop = new Point(rect.X + (rect.Width / 2), rect.Y);
            lineRightTop = new Point(rect.Right, rect.Y + lineSize2);
            lineRightTop2 = new Point(rect.Right - (sizeWidth), rect.Y + lineSize2);
            lineRightBottom = new Point(rect.Right - (sizeWidth), rect.Bottom - lineSize2);
            lineRight = new Point(rect.Right, rect.Bottom - lineSize2);
            lineRightBottom2 = new Point(rect.X + rect.Width / 2, rect.Bottom);
            lineLeftBottom = new Point(rect.X, rect.Bottom - lineSize2);
            lineLeftBottom2 = new Point(rect.X + sizeWidth, rect.Bottom - lineSize2);
            lineBottom = new Point(rect.X + sizeWidth, rect.Y + lineSize2);
            lineLeft = new Point(rect.X, rect.Y + lineSize2);
        }

        PathFigure pathFigure = new PathFigure()
        {
            StartPoint = lineLeftTop,
            Segments = new PathSegments
            {
                new LineSegment { Point = lineTop },
                new LineSegment { Point = lineRightTop },
                new LineSegment { Point = lineRightTop2 },
                new LineSegment { Point = lineRightBottom },
                new LineSegment { Point = lineRight },
                new LineSegment { Point = lineRightBottom2 },
                new LineSegment { Point = lineLeftBottom },
                new LineSegment { Point = lineLeftBottom2 },
                new LineSegment { Point = lineBottom },
                new LineSegment { Point = lineLeft }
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
