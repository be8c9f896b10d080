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
    /// Base of the tick labels: the values (or texts) drawn beside the band of the scale in their font and brush.
    /// </summary>
    public abstract class StiTickLabelBase : StiTickBase
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiTickLabelBase)base.Clone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.TextBrush = this.TextBrush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 10);

        [StiSerializable]
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));

        [StiSerializable]
        [DefaultValue(null)]
        public string TextFormat { get; set; }

        #endregion

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var font = Font;
            if (context.Zoom != 1) font = new Font(Font.FontFamily, Font.Size * context.Zoom, Font.Style);
            var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            foreach (var value in GetValues())
            {
                var size = context.MeasureString(value.Value, font);
                PointF point;
                if (Scale is StiRadialScale radial)
                {
                    var radius = radial.GetRadius(context);
                    var band = radial.GetBandWidth(context, value.Key);
                    var half = Math.Max(size.Width, size.Height) / 2;
                    var distance = Placement == StiPlacement.Outside ? radius + half + 2 + Offset * radius
                        : Placement == StiPlacement.Inside ? radius - band - half - 2 - Offset * radius
                        : radius - band / 2 + Offset * radius;
                    point = radial.GetPoint(context, radial.GetAngle(value.Key) + OffsetAngle, distance);
                }
                else if (Scale is StiLinearScale linear)
                {
                    var scaleSize = linear.IsVertical ? context.Rect.Width : context.Rect.Height;
                    var half = linear.GetBandWidth(context, value.Key) / 2;
                    var textHalf = (linear.IsVertical ? size.Width : size.Height) / 2;
                    var distance = Placement == StiPlacement.Outside ? half + textHalf + 2 + Offset * scaleSize
                        : Placement == StiPlacement.Inside ? -half - textHalf - 2 - Offset * scaleSize
                        : Offset * scaleSize;
                    point = linear.GetPoint(context, value.Key, distance);
                }
                else continue;

                var rect = new RectangleF(point.X - size.Width / 2 - 1, point.Y - size.Height / 2, size.Width + 2, size.Height);
                context.AddTextGaugeGeom(value.Value, font, TextBrush, rect, format);
            }
        }
    }
}
