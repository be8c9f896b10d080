using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A filter of a state indicator: the range of values from StartValue to EndValue.
    /// </summary>
    public class StiStateIndicatorFilter : ICloneable, IStiJsonReportObject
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
        public float StartValue { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float EndValue { get; set; }
        #endregion

        /// <summary>
        /// The text of the filter's node in the gauge editor's tree.
        /// </summary>
        public override string ToString()
        {
            return $"StateIndicatorFilter: {StartValue}-{EndValue}";
        }
    }
}
