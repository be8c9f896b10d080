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
    /// The grid lines of a radar area: the rings at the steps of the values (horizontal) or the spokes of the
    /// arguments (vertical).
    /// </summary>
    public class StiRadarGridLines : IStiRadarGridLines
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiRadarGridLines)MemberwiseClone();
            obj.Core = new StiRadarGridLinesCoreXF(obj);
            return obj;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Stimulsoft.Report.Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Stimulsoft.Report.Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiRadarGridLinesCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Color Color { get; set; } = Color.Silver;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle Style { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [Browsable(false)]
        public IStiArea Area { get; set; }
        #endregion

        public StiRadarGridLines()
        {
            this.Core = new StiRadarGridLinesCoreXF(this);
        }
    }
}
