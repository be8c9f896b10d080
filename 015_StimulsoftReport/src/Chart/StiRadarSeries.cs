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
    /// Base of the radar series: a point for each value on the spoke of its argument, out from the middle.
    /// </summary>
    public abstract class StiRadarSeries : StiSeries, IStiRadarSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiRadarSeries)base.Clone();
            obj.Marker = this.Marker?.Clone() as IStiMarker;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiMarker Marker { get; set; } = new StiMarker();

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowNulls { get; set; } = true;

        #endregion
        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiRadarSeriesCoreXF(series);
        }
    }
}
