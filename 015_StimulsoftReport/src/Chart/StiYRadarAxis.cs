using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The value axis of a radar area: a line from the middle up along the first spoke, with a tick and a label at
    /// each step of the values.
    /// </summary>
    public class StiYRadarAxis : StiRadarAxis, IStiYRadarAxis
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiYRadarAxis)base.Clone();
            obj.Labels = this.Labels?.Clone() as IStiAxisLabels;
            obj.Ticks = this.Ticks?.Clone() as IStiAxisTicks;
            obj.Info = new StiAxisInfoXF();
            return obj;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiYRadarAxisCoreXF YCore => this.Core as StiYRadarAxisCoreXF;

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisLabels Labels { get; set; } = new StiAxisLabels();

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisTicks Ticks { get; set; } = new StiAxisTicks();

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.FromArgb(140, 140, 140);

        [StiSerializable]
        [DefaultValue(1f)]
        public float LineWidth { get; set; } = 1f;

        [Browsable(false)]
        public StiAxisInfoXF Info { get; set; } = new StiAxisInfoXF();
        #endregion

        protected override StiRadarAxisCoreXF CreateCore()
        {
            return new StiYRadarAxisCoreXF(this);
        }
    }
}
