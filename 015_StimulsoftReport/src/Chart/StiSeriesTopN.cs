using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The top N options of a series: only the Count greatest (or least) values are shown, the others summed into
    /// one value titled OthersText when ShowOthers is set.
    /// </summary>
    public class StiSeriesTopN : IStiSeriesTopN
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

        #region IStiDefault
        [Browsable(false)]
        public bool IsDefault => Mode == StiTopNMode.None && Count == 5 && ShowOthers && OthersText == string.Empty;
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(StiTopNMode.None)]
        public StiTopNMode Mode { get; set; } = StiTopNMode.None;

        [StiSerializable]
        [DefaultValue(5)]
        public int Count { get; set; } = 5;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowOthers { get; set; } = true;

        [StiSerializable]
        [DefaultValue("")]
        public string OthersText { get; set; } = string.Empty;
        #endregion
    }
}
