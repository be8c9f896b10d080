using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the values of a custom tick mark or label.
    /// </summary>
    public abstract class StiCustomValueBase : ICloneable, IStiJsonReportObject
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
        public virtual string LocalizedName => GetType().Name.Substring(3).Replace("CustomValue", string.Empty);
    }
}
