using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the areas of the radar series: one axis a spoke for each argument, the values out from the middle.
    /// </summary>
    public abstract class StiRadarArea : StiArea, IStiRadarArea
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiRadarArea)base.Clone();
            obj.GridLinesHor = this.GridLinesHor?.Clone() as IStiRadarGridLines;
            obj.GridLinesVert = this.GridLinesVert?.Clone() as IStiRadarGridLines;
            obj.InterlacingHor = this.InterlacingHor?.Clone() as IStiInterlacing;
            obj.InterlacingVert = this.InterlacingVert?.Clone() as IStiInterlacing;
            obj.XAxis = this.XAxis?.Clone() as IStiXRadarAxis;
            obj.YAxis = this.YAxis?.Clone() as IStiYRadarAxis;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(StiRadarStyle.Polygon)]
        public StiRadarStyle RadarStyle { get; set; } = StiRadarStyle.Polygon;

        /// <summary>
        /// The rings at the steps of the values.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiRadarGridLines GridLinesHor { get; set; } = new StiRadarGridLines();

        /// <summary>
        /// The spokes of the arguments.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiRadarGridLines GridLinesVert { get; set; } = new StiRadarGridLines();

        /// <summary>
        /// Every second ring between the steps of the values filled.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiInterlacing InterlacingHor { get; set; } = new StiInterlacing();

        /// <summary>
        /// Every second sector between the spokes filled.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiInterlacing InterlacingVert { get; set; } = new StiInterlacing();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiXRadarAxis XAxis { get; set; } = new StiXRadarAxis();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiYRadarAxis YAxis { get; set; } = new StiYRadarAxis();

        #endregion
        public override void ApplyStyle(IStiChartStyle style)
        {
            base.ApplyStyle(style);
            if (style == null || !AllowApplyStyle) return;

            foreach (var lines in new[] { GridLinesHor, GridLinesVert })
            {
                if (lines != null && lines.AllowApplyStyle) lines.Color = style.Core.GridLinesColor;
            }
            foreach (var interlacing in new[] { InterlacingHor, InterlacingVert })
            {
                if (interlacing != null && interlacing.AllowApplyStyle) interlacing.InterlacedBrush = style.Core.InterlacingBrush;
            }
            if (XAxis != null && XAxis.AllowApplyStyle && XAxis.Labels != null) XAxis.Labels.Color = style.Core.AxisLabelsColor;
            if (YAxis != null && YAxis.AllowApplyStyle)
            {
                YAxis.LineColor = style.Core.AxisLineColor;
                if (YAxis.Labels != null) YAxis.Labels.Color = style.Core.AxisLabelsColor;
            }
        }


        protected override StiAreaCoreXF CreateCore()
        {
            return new StiRadarAreaCoreXF(this);
        }
    }
}
