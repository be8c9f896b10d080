using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The icon that an electronic signature shows until it is signed: a square of its background color with an
    /// arrow down to a bar in its foreground color.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiSignatureIcon : IStiSignatureIcon
    {
        private static readonly Color DefaultBackground = Color.FromArgb(84, 175, 220);

        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        public Color Background { get; set; } = DefaultBackground;

        [StiSerializable]
        public Color Foreground { get; set; } = Color.White;

        [Browsable(false)]
        public bool IsDefault => Visible && Background == DefaultBackground && Foreground == Color.White;
        #endregion

        #region Methods
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyBool(nameof(Visible), Visible, true);
            jObject.AddPropertyColor(nameof(Background), Background, DefaultBackground);
            jObject.AddPropertyColor(nameof(Foreground), Foreground, Color.White);
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Visible): Visible = property.DeserializeBool(); break;
                    case nameof(Background): Background = property.DeserializeColor(); break;
                    case nameof(Foreground): Foreground = property.DeserializeColor(); break;
                }
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
