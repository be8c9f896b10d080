using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A filter of the values of a series: the item of a value (its value, argument, end value…) compared with Value as the condition says.
    /// </summary>
    public class StiChartFilter : IStiChartFilter, IStiJsonReportObject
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

        #region Properties
        [StiSerializable]
        [DefaultValue(StiFilterCondition.EqualTo)]
        public StiFilterCondition Condition { get; set; } = StiFilterCondition.EqualTo;

        [StiSerializable]
        [DefaultValue(StiFilterDataType.Numeric)]
        public StiFilterDataType DataType { get; set; } = StiFilterDataType.Numeric;

        [StiSerializable]
        [DefaultValue(StiFilterItem.Value)]
        public StiFilterItem Item { get; set; } = StiFilterItem.Value;

        [StiSerializable]
        [DefaultValue("")]
        public string Value { get; set; } = string.Empty;

        #endregion

        #region Constructors
        public StiChartFilter()
        {
        }

        public StiChartFilter(StiFilterItem item, StiFilterDataType dataType, StiFilterCondition condition, string value)
        {
            this.Item = item;
            this.DataType = dataType;
            this.Condition = condition;
            this.Value = value ?? string.Empty;
        }
        #endregion
    }
}
