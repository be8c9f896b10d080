using System;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The circular axis of a radar area: the names of the arguments at the ends of their spokes.
    /// </summary>
    public class StiXRadarAxis : StiRadarAxis, IStiXRadarAxis
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiXRadarAxis)base.Clone();
            obj.Labels = this.Labels?.Clone() as IStiRadarAxisLabels;
            return obj;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiXRadarAxisCoreXF XCore => this.Core as StiXRadarAxisCoreXF;

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiRadarAxisLabels Labels { get; set; } = new StiRadarAxisLabels();
        #endregion

        protected override StiRadarAxisCoreXF CreateCore()
        {
            return new StiXRadarAxisCoreXF(this);
        }
    }
}
