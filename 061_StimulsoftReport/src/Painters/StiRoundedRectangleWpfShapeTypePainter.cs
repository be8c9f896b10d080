/*
 * Paints a rounded rectangle into a WPF DrawingContext. It takes one corner radius from the
 * shorter side and the shape type's Round factor, and hands it to
 * StiWpfDrawing.DrawRoundedRectangle for both corner axes.
 */
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using System.Windows.Media;

namespace Stimulsoft.Report.Painters
{
    public class StiRoundedRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any other context type throws before drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            // shapeType must be an StiRoundedRectangleShapeType; otherwise the as-cast gives null
            // and reading Round throws.
            var rrect = shapeType as StiRoundedRectangleShapeType;
            // The shorter side, capped at 100, times Round gives the radius, and the width is used
            // when the sides are equal. For example, with Round 0.2 a 300 by 80 rect gives 16,
            // while 300 by 250 gives 100 × 0.2 = 20.
            var radius = rect.Height < rect.Width ? Math.Min(rect.Height, 100.0f) * rrect.Round : Math.Min(rect.Width, 100.0f) * rrect.Round;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // Fix for incorrect rendering on High-DPI screens
            radius = (float)Math.Round(radius, 2);

            // After rounding, a radius below 0.01 is raised to 0.01 so it stays positive.
            if (radius < 0.01)
                radius = 0.01f;

            // A None pen style passes a null pen, so only the fill is drawn.
            StiWpfDrawing.DrawRoundedRectangle(g, brush, shape.Style != StiPenStyle.None ? pen : null, wpfRect, radius, radius);
        }

        #endregion
    }
}
