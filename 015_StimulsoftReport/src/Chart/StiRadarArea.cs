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
            obj.GridLines = this.GridLines?.Clone() as StiGridLines;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(StiRadarStyle.Polygon)]
        public StiRadarStyle RadarStyle { get; set; } = StiRadarStyle.Polygon;

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiGridLines GridLines { get; set; } = new StiGridLines();

        #endregion
        protected override StiAreaCoreXF CreateCore()
        {
            return new StiRadarAreaCoreXF(this);
        }
    }
}
