/*
 * Draws a flowchart sort symbol into a WPF DrawingContext: a diamond through the midpoints of the
 * bounds with a horizontal line across its middle, filled with the shape's brush and stroked with
 * a pen from its border settings.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartSortWpfShapeTypePainter : StiWpfShapeTypePainter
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


            double middleHeight = wpfRect.Height / 2;
            double halfWidth = wpfRect.Width / 2;

            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            // For a 100 by 60 rect at the origin the diamond runs through (0,30), (50,0), (100,30)
            // and (50,60), then back to (0,30).
            figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y + middleHeight);
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + halfWidth, wpfRect.Y), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + middleHeight), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + halfWidth, wpfRect.Bottom), true));

            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + middleHeight), true));
            // This extra segment goes from the left vertex to the right vertex, so the pen draws
            // the dividing line; both ends lie on the diamond, so the filled area stays the same
            // diamond.
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + middleHeight), true));

            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
