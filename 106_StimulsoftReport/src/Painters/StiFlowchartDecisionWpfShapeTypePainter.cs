/*
 * Draws a flowchart decision diamond into a WPF DrawingContext, filled with the shape's brush and
 * outlined with a pen built from its border color, size and dash style.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartDecisionWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            // Any context other than a DrawingContext, null included, throws here before drawing.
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

            // The four vertices are the midpoints of the rect's edges, visited left, top, right,
            // bottom and back to left; for a 100 by 60 rect at the origin they are (0,30), (50,0),
            // (100,30) and (50,60).
            figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 2);
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Y), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + wpfRect.Height / 2), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Bottom), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 2), true));

            // DrawGeometry fills the diamond and then strokes its outline in one call.
            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
