using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A value of the range list of a bar (the gauge editor adds, lists and removes them under the bar); kept with the bar, not drawn.
    /// </summary>
    public abstract class StiIndicatorRangeInfo : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        public float Value { get; set; }
        #endregion
    }
}
