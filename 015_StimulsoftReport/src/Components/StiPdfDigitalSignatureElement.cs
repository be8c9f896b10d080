using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the appearance element of a PDF digital signature: what the signed field shows (Appearance: the
    /// signer's text, a drawn signature or an image), which texts (Options), their direction and wrapping.
    /// </summary>
    [StiGdiPainter(typeof(StiPdfDigitalSignatureElementGdiPainter))]
    public class StiPdfDigitalSignatureElement : StiSignature
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var signature = (StiPdfDigitalSignatureElement)base.Clone(cloneProperties);
            signature.Border = this.Border?.Clone() as StiBorder;
            signature.Brush = this.Brush?.Clone() as StiBrush;
            return signature;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(StiPdfDigitalSignatureAppearanceType.Text)]
        public StiPdfDigitalSignatureAppearanceType Appearance { get; set; } = StiPdfDigitalSignatureAppearanceType.Text;

        [StiSerializable]
        [DefaultValue(StiPdfDigitalSignatureAppearanceOptions.Default)]
        public StiPdfDigitalSignatureAppearanceOptions Options { get; set; } = StiPdfDigitalSignatureAppearanceOptions.Default;

        [StiSerializable]
        [DefaultValue(false)]
        public bool RightToLeft { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool BreakWord { get; set; } = true;

        /// <summary>
        /// Gets or sets the image that the Image appearance shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public byte[] SignatureImageBytes { get; set; }

        /// <summary>
        /// Gets or sets the drawn signature (as an image) that the Draw appearance shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public byte[] SignatureDrawBytes { get; set; }

        public override StiComponentId ComponentId => StiComponentId.StiPdfDigitalSignatureElement;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPdfDigitalSignatureElement");
        #endregion

        #region Methods
        public override StiComponent CreateNew()
        {
            return new StiPdfDigitalSignatureElement();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyEnum(nameof(Appearance), Appearance, StiPdfDigitalSignatureAppearanceType.Text);
            jObject.AddPropertyEnum(nameof(Options), Options, StiPdfDigitalSignatureAppearanceOptions.Default);
            jObject.AddPropertyBool(nameof(RightToLeft), RightToLeft);
            jObject.AddPropertyBool(nameof(BreakWord), BreakWord, true);
            jObject.AddPropertyByteArray(nameof(SignatureImageBytes), SignatureImageBytes);
            jObject.AddPropertyByteArray(nameof(SignatureDrawBytes), SignatureDrawBytes);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border): Border = property.DeserializeBorder(); break;
                    case nameof(Brush): Brush = property.DeserializeBrush(); break;
                    case nameof(Appearance): Appearance = property.DeserializeEnum<StiPdfDigitalSignatureAppearanceType>(); break;
                    case nameof(Options): Options = property.DeserializeEnum<StiPdfDigitalSignatureAppearanceOptions>(); break;
                    case nameof(RightToLeft): RightToLeft = property.DeserializeBool(); break;
                    case nameof(BreakWord): BreakWord = property.DeserializeBool(); break;
                    case nameof(SignatureImageBytes): SignatureImageBytes = property.DeserializeByteArray(); break;
                    case nameof(SignatureDrawBytes): SignatureDrawBytes = property.DeserializeByteArray(); break;
                }
            }
        }
        #endregion

        public StiPdfDigitalSignatureElement() : this(RectangleD.Empty)
        {
        }

        public StiPdfDigitalSignatureElement(RectangleD rect) : base(rect)
        {
        }
    }
}
