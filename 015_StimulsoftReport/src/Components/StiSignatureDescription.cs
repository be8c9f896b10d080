using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The description that an electronic signature shows under its line (who signs, for what).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiSignatureDescription : IStiSignatureDescription
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [Browsable(false)]
        public bool IsDefault => Visible && string.IsNullOrEmpty(Text);
        #endregion

        #region Methods
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyBool(nameof(Visible), Visible, true);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Visible): Visible = property.DeserializeBool(); break;
                    case nameof(Text): Text = property.DeserializeString(); break;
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
