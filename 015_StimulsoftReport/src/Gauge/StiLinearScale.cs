using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The straight scale: the range of values along the middle of the gauge, up (or to the right) over RelativeHeight of its length, its band from StartWidth to EndWidth of its width.
    /// </summary>
    public class StiLinearScale : StiScaleBase
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(Orientation.Vertical)]
        public Orientation Orientation { get; set; } = Orientation.Vertical;

        [StiSerializable]
        [DefaultValue(0.9f)]
        public float RelativeHeight { get; set; } = 0.9f;

        [StiSerializable]
        [DefaultValue(0f)]
        public float Left { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float Top { get; set; }

        #endregion

        [Browsable(false)]
        public bool IsVertical => Orientation == Orientation.Vertical;

        /// <summary>
        /// The length of the scale and where it starts (at Minimum: the bottom, or the left).
        /// </summary>
        private void GetLine(StiGaugeContextPainter context, out float start, out float length, out float across, out float size)
        {
            var rect = context.Rect;
            var full = IsVertical ? rect.Height : rect.Width;
            length = full * RelativeHeight;
            start = IsVertical ? rect.Bottom - (full - length) / 2 : rect.Left + (full - length) / 2;
            size = IsVertical ? rect.Width : rect.Height;
            across = IsVertical ? rect.Left + rect.Width / 2 + Left * rect.Width : rect.Top + rect.Height / 2 + Top * rect.Height;
        }

        /// <summary>
        /// The place of a value along the scale (a y for vertical scales, an x for horizontal ones).
        /// </summary>
        public float GetPosition(StiGaugeContextPainter context, float value)
        {
            GetLine(context, out var start, out var length, out var across, out var size);
            return IsVertical ? start - GetShare(value) * length : start + GetShare(value) * length;
        }

        /// <summary>
        /// The middle line across the scale (an x for vertical scales, a y for horizontal ones).
        /// </summary>
        public float GetMiddle(StiGaugeContextPainter context)
        {
            GetLine(context, out var start, out var length, out var across, out var size);
            return across;
        }

        /// <summary>
        /// The width of the band at a value.
        /// </summary>
        public float GetBandWidth(StiGaugeContextPainter context, float value)
        {
            GetLine(context, out var start, out var length, out var across, out var size);
            return (StartWidth + (EndWidth - StartWidth) * GetShare(value)) * size;
        }

        /// <summary>
        /// The point at a value, at a distance across from the middle line (right or down of it when positive).
        /// </summary>
        public PointF GetPoint(StiGaugeContextPainter context, float value, float distance)
        {
            var position = GetPosition(context, value);
            var middle = GetMiddle(context);
            return IsVertical ? new PointF(middle + distance, position) : new PointF(position, middle + distance);
        }

        protected override void DrawScale(StiGaugeContextPainter context)
        {
            var startHalf = GetBandWidth(context, Minimum) / 2;
            var endHalf = GetBandWidth(context, Maximum) / 2;
            var points = new[]
            {
                GetPoint(context, Minimum, -startHalf), GetPoint(context, Maximum, -endHalf),
                GetPoint(context, Maximum, endHalf), GetPoint(context, Minimum, startHalf)
            };
            var path = context.AddGraphicsPathGaugeGeom(context.Rect, points[0], Brush, BorderBrush, BorderWidth);
            path.AddGraphicsPathLinesGaugeGeom(points);
            path.AddGraphicsPathCloseFigureGaugeGeom();
        }
    }
}
