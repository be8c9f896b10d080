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

        [StiSerializable]
        [DefaultValue(0f)]
        public float Width { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        public string Format { get; set; } = string.Empty;

        /// <summary>Gets or sets the brush behind a label.</summary>
        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        /// <summary>Gets or sets whether a label has a border in its color.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool DrawBorder { get; set; }

        /// <summary>Gets or sets whether the labels turn along their axis.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool RotationLabels { get; set; } = true;

        /// <summary>Gets or sets whether a label's text wraps within its width.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool WordWrap { get; set; }
        #endregion
    }
}
