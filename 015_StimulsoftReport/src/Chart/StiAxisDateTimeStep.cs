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
    /// The step of the dates of an axis of dates.
    /// </summary>
    public class StiAxisDateTimeStep : IStiAxisDateTimeStep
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
        public bool IsDefault => Step == StiTimeDateStep.None && NumberOfValues == 1 && !Interpolation;

        #region Properties
        [StiSerializable]
        [DefaultValue(StiTimeDateStep.None)]
        public StiTimeDateStep Step { get; set; } = StiTimeDateStep.None;

        [StiSerializable]
        [DefaultValue(1)]
        public int NumberOfValues { get; set; } = 1;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Interpolation { get; set; }

        [StiSerializable]
        [DefaultValue(StiDateTimeStepAggregation.Average)]
        public StiDateTimeStepAggregation Aggregation { get; set; } = StiDateTimeStepAggregation.Average;

        #endregion
    }
}
