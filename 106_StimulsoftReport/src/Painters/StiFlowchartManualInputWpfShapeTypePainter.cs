/*
 * Draws a flowchart manual-input shape into a WPF DrawingContext: a quadrilateral whose top edge
 * slopes up from left to right, filled and outlined from the shape's brush and border settings.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartManualInputWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var g = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);

            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            // The path starts at the bottom-left corner and ends there again, so the stroke meets
            // itself and the outline looks closed.
            figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Bottom);
            // The left edge stops a fifth of the height below the top while the right edge reaches
            // the top; at a height of 50 the slope starts 10 units down.
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 5), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));

            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
