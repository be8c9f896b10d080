using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The header row of a chart's table (the arguments): its brush, font, text color, wrapping and the format and text
    /// after its values.
    /// </summary>
    public class StiChartTableHeader : IStiChartTableHeader
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiChartTableHeader)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.Brush = this.Brush?.Clone() as StiBrush;
            return obj;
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
        public bool IsDefault => string.IsNullOrEmpty(TextAfter) && string.IsNullOrEmpty(Format) && !WordWrap &&
            TextColor == Color.DarkGray && Brush is StiSolidBrush solid && solid.Color == Color.White;

        #region Properties
        [StiSerializable]
        [DefaultValue("")]
        public string TextAfter { get; set; } = string.Empty;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Color TextColor { get; set; } = Color.DarkGray;

        [StiSerializable]
        [DefaultValue(false)]
        public bool WordWrap { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        public string Format { get; set; } = string.Empty;
        #endregion
    }
}
