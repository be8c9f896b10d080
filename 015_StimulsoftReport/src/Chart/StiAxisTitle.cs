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
    /// The title of an axis, drawn along it.
    /// </summary>
    public class StiAxisTitle : IStiAxisTitle
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiAxisTitle)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.Core = new StiAxisTitleCoreXF(obj);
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
        public bool IsDefault => string.IsNullOrEmpty(Text);

        #region Properties
        [Browsable(false)]
        public StiAxisTitleCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Tahoma", 12, FontStyle.Bold);

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        public Color Color { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;

        [StiSerializable]
        [DefaultValue(StiDirection.LeftToRight)]
        public StiDirection Direction { get; set; } = StiDirection.LeftToRight;

        [StiSerializable]
        [DefaultValue(StiTitlePosition.Outside)]
        public StiTitlePosition Position { get; set; } = StiTitlePosition.Outside;

        #endregion
        public StiAxisTitle()
        {
            this.Core = new StiAxisTitleCoreXF(this);
        }
    }
}
