using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The interaction options of a series: whether a click on the series or on one of its values opens a drill-down.
    /// </summary>
    public class StiSeriesInteraction : IStiSeriesInteraction
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool DrillDownEnabled { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowSeries { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowSeriesElements { get; set; } = true;
        #endregion
    }
}
