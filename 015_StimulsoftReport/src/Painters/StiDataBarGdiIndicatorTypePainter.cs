using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Paints the data bar indicator of a text on a GDI+ Graphics: the bar from the zero line, its share of the
    /// rectangle the value's share of the scale, in the positive or negative color (solid or fading), with its border.
    /// </summary>
    public class StiDataBarGdiIndicatorTypePainter : StiIndicatorTypePainter
    {
        public override RectangleD Paint(object context, StiComponent component, RectangleD rect)
        {
            var g = context as Graphics;
            var indicator = (component as StiText)?.Indicator as StiDataBarIndicator;
            if (g == null || indicator == null) return rect;

            var min = Math.Min(indicator.Minimum, 0);
            var max = Math.Max(indicator.Maximum, 0);
            if (max - min <= 0) return rect;

            var bounds = new RectangleF((float)rect.X + indicator.Padding, (float)rect.Y + indicator.Padding,
                (float)rect.Width - indicator.Padding * 2, (float)rect.Height - indicator.Padding * 2);
            if (bounds.Width <= 0 || bounds.Height <= 0) return rect;

            var rightToLeft = indicator.Direction == StiDataBarDirection.RighToLeft;
            var zero = bounds.Width * (0 - min) / (max - min);
            var length = bounds.Width * Math.Abs(indicator.Value) / (max - min);
            var start = indicator.Value >= 0 ? zero : zero - length;
            var x = rightToLeft ? bounds.Right - start - length : bounds.X + start;
            var bar = new RectangleF(x, bounds.Y, length, bounds.Height);
            if (bar.Width <= 0) return rect;

            var color = indicator.Value >= 0 ? indicator.PositiveColor : indicator.NegativeColor;
            using (Brush brush = indicator.BrushType == Stimulsoft.Report.Components.StiBrushType.Gradient
                ? new LinearGradientBrush(bar, color, Color.White, rightToLeft ^ indicator.Value < 0 ? 180f : 0f)
                : new SolidBrush(color))
            {
                g.FillRectangle(brush, bar);
            }

            if (indicator.ShowBorder)
            {
                using (var pen = new Pen(indicator.Value >= 0 ? indicator.PositiveBorderColor : indicator.NegativeBorderColor))
                    g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
            }
            return rect;
        }
    }
}
