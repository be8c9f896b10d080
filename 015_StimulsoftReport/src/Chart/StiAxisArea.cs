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
    /// Base of the areas with axes: the arguments along one axis, the values along the other, grid lines and interlacing across.
    /// </summary>
    public abstract class StiAxisArea : StiArea, IStiAxisArea
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiAxisArea)base.Clone();
            obj.XAxis = this.XAxis?.Clone() as IStiXAxis;
            obj.YAxis = this.YAxis?.Clone() as IStiYAxis;
            obj.XTopAxis = this.XTopAxis?.Clone() as IStiXAxis;
            obj.YRightAxis = this.YRightAxis?.Clone() as IStiYAxis;
            obj.GridLinesHor = this.GridLinesHor?.Clone() as StiGridLines;
            obj.GridLinesHorRight = this.GridLinesHorRight?.Clone() as StiGridLines;
            obj.GridLinesVert = this.GridLinesVert?.Clone() as StiGridLines;
            obj.InterlacingHor = this.InterlacingHor?.Clone() as IStiInterlacing;
            obj.InterlacingVert = this.InterlacingVert?.Clone() as IStiInterlacing;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiXAxis XAxis { get; set; } = new StiXAxis();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiYAxis YAxis { get; set; } = new StiYAxis();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiXAxis XTopAxis { get; set; } = new StiXTopAxis();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiYAxis YRightAxis { get; set; } = new StiYRightAxis();

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiGridLines GridLinesHor { get; set; } = new StiGridLines();

        /// <summary>
        /// The lines across the area at the steps of the right axis (hidden by default).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiGridLines GridLinesHorRight { get; set; } = new StiGridLines { Visible = false };

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiGridLines GridLinesVert { get; set; } = new StiGridLines { Visible = false };

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiInterlacing InterlacingHor { get; set; } = new StiInterlacing();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiInterlacing InterlacingVert { get; set; } = new StiInterlacing();

        [StiSerializable]
        [DefaultValue(false)]
        public bool ReverseHor { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool ReverseVert { get; set; }

        #endregion

        [Browsable(false)]
        public StiAxisAreaCoreXF AxisCore => this.Core as StiAxisAreaCoreXF;

        /// <summary>
        /// Whether the arguments go down the left axis and the values along the bottom (bars).
        /// </summary>
        [Browsable(false)]
        public virtual bool IsHorizontal => false;

        protected override StiAreaCoreXF CreateCore()
        {
            return new StiAxisAreaCoreXF(this);
        }

        public override void ApplyStyle(IStiChartStyle style)
        {
            base.ApplyStyle(style);
            if (style == null || !AllowApplyStyle) return;

            foreach (StiAxis axis in new object[] { XAxis, YAxis, XTopAxis, YRightAxis })
            {
                if (axis == null || !axis.AllowApplyStyle) continue;
                axis.LineColor = style.Core.AxisLineColor;
                axis.Labels.Color = style.Core.AxisLabelsColor;
                axis.Title.Color = style.Core.AxisTitleColor;
            }
            foreach (var lines in new[] { GridLinesHor, GridLinesHorRight, GridLinesVert })
            {
                if (lines != null && lines.AllowApplyStyle) lines.Color = style.Core.GridLinesColor;
            }
            foreach (var interlacing in new[] { InterlacingHor, InterlacingVert })
            {
                if (interlacing != null && interlacing.AllowApplyStyle) interlacing.InterlacedBrush = style.Core.InterlacingBrush;
            }
        }
    }
}
