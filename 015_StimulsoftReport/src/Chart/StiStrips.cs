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
    /// A strip of the chart: the band of the area between two values of the value axis (horizontal) or two arguments (vertical), with its title.
    /// </summary>
    public class StiStrips : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiStrips)MemberwiseClone();
            obj.StripBrush = this.StripBrush?.Clone() as StiBrush;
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
        [DefaultValue(true)]
        public bool ShowBehind { get; set; } = true;

        [StiSerializable]
        public StiBrush StripBrush { get; set; } = new StiSolidBrush(Color.FromArgb(150, 100, 149, 237));

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(true)]
        public bool TitleVisible { get; set; } = true;

        [StiSerializable]
        public Color TitleColor { get; set; } = Color.FromArgb(100, 105, 105, 105);

        [StiSerializable]
        [DefaultValue(StiOrientation.Horizontal)]
        public StiOrientation Orientation { get; set; } = StiOrientation.Horizontal;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowInLegend { get; set; } = true;

        [StiSerializable]
        [DefaultValue("1")]
        public string MaxValue { get; set; } = "1";

        [StiSerializable]
        [DefaultValue("0")]
        public string MinValue { get; set; } = "0";

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        #endregion

        #region enums
        public enum StiOrientation
        {
            Horizontal,
            Vertical
        }
        #endregion
    }
}
