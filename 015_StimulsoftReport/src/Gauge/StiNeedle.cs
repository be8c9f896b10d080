using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The needle of a round scale: from its cap at the center (CenterPoint further, a share of the radius) to the angle of its value, RelativeWidth of the radius long and RelativeHeight wide; its tail StartWidth of its length.
    /// </summary>
    public class StiNeedle : StiIndicatorBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        #region ICloneable
        public override object Clone()
        {
            var obj = (StiNeedle)base.Clone();
            obj.Value = this.Value?.Clone() as StiValueExpression;
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
            obj.CapBrush = this.CapBrush?.Clone() as StiBrush;
            obj.CapBorderBrush = this.CapBorderBrush?.Clone() as StiBrush;
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.TextBrush = this.TextBrush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public PointF CenterPoint { get; set; } = PointF.Empty;

        [StiSerializable]
        [DefaultValue(0.06f)]
        public float RelativeHeight { get; set; } = 0.06f;

        [StiSerializable]
        [DefaultValue(0.45f)]
        public float RelativeWidth { get; set; } = 0.45f;

        [StiSerializable]
        [DefaultValue(0.1f)]
        public float StartWidth { get; set; } = 0.1f;

        [StiSerializable]
        [DefaultValue(0f)]
        public float EndWidth { get; set; }

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(244, 152, 78));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(0f)]
        public float BorderWidth { get; set; }

        [StiSerializable]
        public StiBrush CapBrush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public StiBrush CapBorderBrush { get; set; } = new StiSolidBrush(Color.FromArgb(244, 152, 78));

        [StiSerializable]
        [DefaultValue(2f)]
        public float CapBorderWidth { get; set; } = 2f;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 7);

        [StiSerializable]
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.DimGray);

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowValue { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string Format { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the skin drawn in place of the needle's own shape (none here: the shape is drawn).
        /// </summary>
        [Browsable(false)]
        public object CustomSkin { get; set; }

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var radial = Scale as StiRadialScale;
            if (radial == null) return;

            var radius = radial.GetRadius(context);
            var center = radial.GetCenter(context);
            center = new PointF(center.X + CenterPoint.X * radius, center.Y + CenterPoint.Y * radius);
            var length = RelativeWidth * radius * 2;
            var width = RelativeHeight * radius * 2;
            var tail = StartWidth * length;
            var tip = EndWidth * width;

            context.AddPushMatrixGaugeGeom(radial.GetAngle(ValueObj), center);
            var points = new[]
            {
                new PointF(center.X - tail, center.Y - width / 2), new PointF(center.X + length, center.Y - tip / 2),
                new PointF(center.X + length, center.Y + tip / 2), new PointF(center.X - tail, center.Y + width / 2)
            };
            var path = context.AddGraphicsPathGaugeGeom(new RectangleF(center.X - tail, center.Y - width / 2, length + tail, width), points[0], Brush, BorderBrush, BorderWidth);
            path.AddGraphicsPathLinesGaugeGeom(points);
            path.AddGraphicsPathCloseFigureGaugeGeom();
            context.AddPopTransformGaugeGeom();

            context.AddEllipseGaugeGeom(new RectangleF(center.X - width, center.Y - width, width * 2, width * 2), CapBrush, CapBorderBrush, CapBorderWidth);

            if (ShowValue)
            {
                var text = Chart.StiSeriesLabelsCoreXF.FormatValue(ValueObj, Format);
                var size = context.MeasureString(text, Font);
                context.AddTextGaugeGeom(text, Font, TextBrush, new RectangleF(center.X - size.Width / 2, center.Y + width * 2, size.Width + 2, size.Height),
                    new StringFormat { Alignment = StringAlignment.Center });
            }
        }
    }
}
