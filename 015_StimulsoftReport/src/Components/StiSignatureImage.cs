using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// An image of an electronic signature: the loaded image (Image) or the drawn signature (Draw), as the bytes of the
    /// picture, stretched (keeping its aspect ratio or not) or placed by its alignment.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiSignatureImage : IStiSignatureImage
    {
        #region Properties
        [StiSerializable]
        public byte[] Image { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool Stretch { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AspectRatio { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiHorAlignment.Left)]
        public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Left;

        [StiSerializable]
        [DefaultValue(StiVertAlignment.Center)]
        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;

        [Browsable(false)]
        public bool IsDefault => Image == null && !Stretch && AspectRatio && HorAlignment == StiHorAlignment.Left && VertAlignment == StiVertAlignment.Center;
        #endregion

        #region Methods
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyByteArray(nameof(Image), Image);
            jObject.AddPropertyBool(nameof(Stretch), Stretch);
            jObject.AddPropertyBool(nameof(AspectRatio), AspectRatio, true);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Center);
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Image): Image = property.DeserializeByteArray(); break;
                    case nameof(Stretch): Stretch = property.DeserializeBool(); break;
                    case nameof(AspectRatio): AspectRatio = property.DeserializeBool(); break;
                    case nameof(HorAlignment): HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property); break;
                    case nameof(VertAlignment): VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property); break;
                }
            }
        }

        public object Clone()
        {
            var image = (StiSignatureImage)MemberwiseClone();
            image.Image = (byte[])Image?.Clone();
            return image;
        }
        #endregion
    }
}
