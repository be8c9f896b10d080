using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the markers: a small shape (its skin) at the value, beside the band of the scale as Placement says.
    /// </summary>
    public abstract class StiMarkerBase : StiIndicatorBase
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiMarkerBase)base.Clone();
            obj.Value = this.Value?.Clone() as StiValueExpression;
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BorderBrush = this.BorderBrush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0.05f)]
        public float RelativeWidth { get; set; } = 0.05f;

        [StiSerializable]
        [DefaultValue(0.05f)]
        public float RelativeHeight { get; set; } = 0.05f;

        [StiSerializable]
        [DefaultValue(0f)]
        public float Offset { get; set; }

        [StiSerializable]
        [DefaultValue(StiPlacement.Outside)]
        public StiPlacement Placement { get; set; } = StiPlacement.Outside;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.FromArgb(236, 85, 66));

        [StiSerializable]
        public StiBrush BorderBrush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(0f)]
        public float BorderWidth { get; set; }

        #endregion

        /// <summary>
        /// Records the marker (a triangle pointing at the scale, its tip at x) in the rectangle.
        /// </summary>
        protected void DrawSkin(StiGaugeContextPainter context, RectangleF rect)
        {
            var points = new[] { new PointF(rect.Left, rect.Top + rect.Height / 2), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom) };
            var path = context.AddGraphicsPathGaugeGeom(rect, points[0], Brush, BorderBrush, BorderWidth);
            path.AddGraphicsPathLinesGaugeGeom(points);
            path.AddGraphicsPathCloseFigureGaugeGeom();
        }
    }
}
