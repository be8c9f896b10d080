using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The round scale: the range of values along an arc of a circle around Center (a share of the gauge's width and height) of Radius (a share of half the smaller side), from StartAngle (clockwise from the right) through SweepAngle.
    /// </summary>
    public class StiRadialScale : StiScaleBase
    {
        #region Properties
        [StiSerializable]
        public PointF Center { get; set; } = new PointF(0.5f, 0.5f);

        [StiSerializable]
        [DefaultValue(0.8f)]
        public float Radius { get; set; } = 0.8f;

        [StiSerializable]
        [DefaultValue(120f)]
        public float StartAngle { get; set; } = 120f;

        [StiSerializable]
        [DefaultValue(300f)]
        public float SweepAngle { get; set; } = 300f;

        #endregion

        /// <summary>
        /// The center of the scale in the gauge's rectangle.
        /// </summary>
        public PointF GetCenter(StiGaugeContextPainter context)
        {
            var rect = context.Rect;
            return new PointF(rect.X + Center.X * rect.Width, rect.Y + Center.Y * rect.Height);
        }

        public float GetRadius(StiGaugeContextPainter context)
        {
            return Radius * Math.Min(context.Rect.Width, context.Rect.Height) / 2;
        }

        /// <summary>
        /// The angle of a value, clockwise from the right.
        /// </summary>
        public float GetAngle(float value)
        {
            return StartAngle + GetShare(value) * SweepAngle;
        }

        /// <summary>
        /// The point at the angle at a distance from the center.
        /// </summary>
        public PointF GetPoint(StiGaugeContextPainter context, float angle, float distance)
        {
            var center = GetCenter(context);
            var radians = angle * Math.PI / 180;
            return new PointF(center.X + (float)Math.Cos(radians) * distance, center.Y + (float)Math.Sin(radians) * distance);
        }

        /// <summary>
        /// The width of the band of the scale at a value, from StartWidth to EndWidth of the radius.
        /// </summary>
        public float GetBandWidth(StiGaugeContextPainter context, float value)
        {
            return (StartWidth + (EndWidth - StartWidth) * GetShare(value)) * GetRadius(context);
        }

        protected override void DrawScale(StiGaugeContextPainter context)
        {
            var center = GetCenter(context);
            var radius = GetRadius(context);
            var rect = new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2);
            context.AddGraphicsArcGeometryGaugeGeom(rect, Brush, BorderBrush, BorderWidth, StartAngle, SweepAngle, StartWidth, EndWidth);
        }
    }
}
