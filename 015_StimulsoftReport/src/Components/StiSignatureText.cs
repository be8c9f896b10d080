using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The text that a drawn electronic signature shows, in its font and color, placed by its alignment.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiSignatureText : IStiSignatureText
    {
        #region Properties
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiTextHorAlignment.Left)]
        public StiTextHorAlignment HorAlignment { get; set; } = StiTextHorAlignment.Left;

        [StiSerializable]
        [DefaultValue(StiVertAlignment.Center)]
        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Color Color { get; set; } = Color.Black;

        [Browsable(false)]
        public bool IsDefault => string.IsNullOrEmpty(Text) && HorAlignment == StiTextHorAlignment.Left && VertAlignment == StiVertAlignment.Center &&
            Font.Name == "Arial" && Font.Size == 8 && Font.Style == FontStyle.Regular && Color == Color.Black;
        #endregion

        #region Methods
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiTextHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Center);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyColor(nameof(Color), Color, Color.Black);
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text): Text = property.DeserializeString(); break;
                    case nameof(HorAlignment): HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiTextHorAlignment>(property); break;
                    case nameof(VertAlignment): VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property); break;
                    case nameof(Font): Font = property.DeserializeFont(Font); break;
                    case nameof(Color): Color = property.DeserializeColor(); break;
                }
            }
        }

        public object Clone()
        {
            var text = (StiSignatureText)MemberwiseClone();
            text.Font = StiFontUtils.CloneFont(Font);
            return text;
        }
        #endregion
    }
}
