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
    /// The title of the chart, drawn at the side its dock names.
    /// </summary>
    public class StiChartTitle : IStiChartTitle
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiChartTitle)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.Core = new StiChartTitleCoreXF(obj);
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

        [Browsable(false)]
        public bool IsDefault => !Visible && string.IsNullOrEmpty(Text);

        #region Properties
        [Browsable(false)]
        public StiChartTitleCoreXF Core { get; set; }

        [Browsable(false)]
        public IStiChart Chart { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Tahoma", 12, FontStyle.Bold);

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.SaddleBrown);

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;

        [StiSerializable]
        [DefaultValue(StiChartTitleDock.Top)]
        public StiChartTitleDock Dock { get; set; } = StiChartTitleDock.Top;

        [StiSerializable]
        [DefaultValue(2)]
        public int Spacing { get; set; } = 2;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Visible { get; set; }

        #endregion
        public StiChartTitle()
        {
            this.Core = new StiChartTitleCoreXF(this);
        }
    }
}
