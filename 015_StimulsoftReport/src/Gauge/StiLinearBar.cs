using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The bar of a straight scale: the band from the start value to the value.
    /// </summary>
    public class StiLinearBar : StiBarBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var linear = Scale as StiLinearScale;
            if (linear == null) return;

            var size = linear.IsVertical ? context.Rect.Width : context.Rect.Height;
            var half = linear.GetBandWidth(context, Scale.Minimum) / 2;
            var width = StartWidth * size;
            var start = Placement == StiPlacement.Outside ? half + Offset * size : Placement == StiPlacement.Inside ? -half - width - Offset * size : -width / 2 + Offset * size;

            if (!(EmptyBrush is StiEmptyBrush))
                Draw(context, linear, Scale.Minimum, Scale.Maximum, start, width, EmptyBrush, null, 0);
            Draw(context, linear, GetStartValue(), ValueObj, start, width, Brush, BorderBrush, BorderWidth);
        }

        private static void Draw(StiGaugeContextPainter context, StiLinearScale linear, float from, float to, float start, float width, StiBrush brush, StiBrush border, float borderWidth)
        {
            var a = linear.GetPoint(context, from, start);
            var b = linear.GetPoint(context, to, start + width);
            var rect = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            if (rect.Width > 0 && rect.Height > 0)
                context.AddRectangleGaugeGeom(rect, brush, border, borderWidth);
        }
    }
}
