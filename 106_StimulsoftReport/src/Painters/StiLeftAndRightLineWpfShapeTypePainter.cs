/*
 * Fills the bounds of the shape and strokes only its left and right edges as vertical lines, using
 * StiWpfDrawing helpers on a WPF DrawingContext.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public class StiLeftAndRightLineWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var context1 = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);

            // The fill comes first with no pen, so the edge lines drawn next lie on top of it and
            // no top or bottom border appears.
            StiWpfDrawing.DrawRectangle(context1, fillBrush, null, wpfRect);
            // Each line runs the full height of the rect along one side edge, using the Rect
            // corner properties.
            StiWpfDrawing.DrawLine(context1, pen, wpfRect.TopLeft, wpfRect.BottomLeft);
            StiWpfDrawing.DrawLine(context1, pen, wpfRect.TopRight, wpfRect.BottomRight);
        }
        #endregion
    }
}
