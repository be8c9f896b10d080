using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels of the circular axis of a radar area: the names of the arguments, with a text before and after.
    /// </summary>
    public class StiRadarAxisLabels : IStiRadarAxisLabels
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiRadarAxisLabels)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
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
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Tahoma", 8);

        [StiSerializable]
        public Color Color { get; set; } = Color.DimGray;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        [DefaultValue("")]
        public string TextBefore { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string TextAfter { get; set; } = string.Empty;
        #endregion
    }
}
