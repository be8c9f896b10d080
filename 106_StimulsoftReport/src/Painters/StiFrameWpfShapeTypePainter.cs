/*
 * Draws a frame into a WPF DrawingContext as an outer rectangle and an inner rectangle inset by a
 * seventh of each dimension, filled and stroked in one call.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFrameWpfShapeTypePainter : StiWpfShapeTypePainter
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

            // The insets are truncated to whole units: a 100 by 50 rect gives x1 = 14 and y1 = 7,
            // so the inner rect is 72 by 36 at offset (14,7).
            int x1 = (int)(wpfRect.Width / 7);
            int y1 = (int)(wpfRect.Height / 7);

            var rect1 = new System.Windows.Rect(wpfRect.X, wpfRect.Y, wpfRect.Width, wpfRect.Height);
            var rect2 = new System.Windows.Rect(wpfRect.X + x1, wpfRect.Y + y1, wpfRect.Width - x1 * 2, wpfRect.Height - y1 * 2);

            var rg1 = new RectangleGeometry(rect1);
            var rg2 = new RectangleGeometry(rect2);

            // A GeometryGroup fills with the EvenOdd rule by default, so the area inside the inner
            // rectangle is left unfilled and only the band between the two takes the brush; both
            // outlines are stroked.
            var geometryGrp = new GeometryGroup();
            geometryGrp.Children.Add(rg1);
            geometryGrp.Children.Add(rg2);

            g.DrawGeometry(fillBrush, pen, geometryGrp);
        }
        #endregion
    }
}
