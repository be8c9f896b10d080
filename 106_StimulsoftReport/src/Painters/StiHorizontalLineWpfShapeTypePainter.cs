/*
 * Fills the whole bounds of the shape and draws one horizontal line across its vertical middle,
 * both through StiWpfDrawing helpers on a WPF DrawingContext.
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
    public class StiHorizontalLineWpfShapeTypePainter : StiWpfShapeTypePainter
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

            // The null pen leaves the rectangle with fill only, so the pen built above is used
            // just for the line.
            StiWpfDrawing.DrawRectangle(g, fillBrush, null, wpfRect);
            // The line spans the full width at half the height, for example at Y + 20 for a rect
            // 40 units high.
            StiWpfDrawing.DrawLine(g, pen, new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 2),
                new System.Windows.Point(wpfRect.Right, wpfRect.Y + wpfRect.Height / 2));
        }
        #endregion
    }
}
