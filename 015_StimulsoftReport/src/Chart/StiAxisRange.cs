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
    /// The range of the values of an axis: automatic, or from Minimum to Maximum.
    /// </summary>
    public class StiAxisRange : IStiAxisRange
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
            return Stimulsoft.Report.Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Stimulsoft.Report.Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        [Browsable(false)]
        public bool IsDefault => Auto && Minimum == 0 && Maximum == 0;

        #region Properties
        [StiSerializable]
        [DefaultValue(0d)]
        public double Minimum { get; set; }

        [StiSerializable]
        [DefaultValue(0d)]
        public double Maximum { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool Auto { get; set; } = true;

        #endregion
    }
}
