using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// How an axis responds in the viewer: a scroll bar along it, and scrolling of its range by the mouse.
    /// </summary>
    public class StiAxisInteraction : IStiAxisInteraction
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
            return StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        [Browsable(false)]
        public bool IsDefault => !ShowScrollBar && !RangeScrollEnabled;

        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowScrollBar { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool RangeScrollEnabled { get; set; }
        #endregion
    }
}
