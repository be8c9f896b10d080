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
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfPdfDigitalSignatureElementDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiPdfDigitalSignatureElementGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiPdfDigitalSignatureElementWpfPainter, Stimulsoft.Report.Wpf")]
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

        /// <summary>
        /// Returns the components that show the field, placed relative to it: the drawn signature or the image of its
        /// appearance filling the field, and a text with the signer's name, the reason and the location that are given
        /// and that the options ask for (they come from the certificate when the PDF is signed).
        /// </summary>
        public StiComponentsCollection RenderContent(string name, string reason, string location)
        {
            var components = new StiComponentsCollection();
            var rect = new RectangleD(0, 0, Width, Height);

            var bytes = Appearance == StiPdfDigitalSignatureAppearanceType.Draw ? SignatureDrawBytes :
                Appearance == StiPdfDigitalSignatureAppearanceType.Image ? SignatureImageBytes : null;
            if (bytes != null)
                components.Add(new StiImage(rect) { ImageBytes = bytes, Stretch = true, AspectRatio = true, Page = Page });

            var lines = new System.Collections.Generic.List<string>();
            if ((Options & StiPdfDigitalSignatureAppearanceOptions.Name) != 0 && !string.IsNullOrEmpty(name)) lines.Add(name);
            if ((Options & StiPdfDigitalSignatureAppearanceOptions.Reason) != 0 && !string.IsNullOrEmpty(reason)) lines.Add(reason);
            if ((Options & StiPdfDigitalSignatureAppearanceOptions.Location) != 0 && !string.IsNullOrEmpty(location)) lines.Add(location);
            if (lines.Count > 0)
            {
                var text = new StiText(rect) { Text = string.Join("\n", lines), Page = Page };
                text.TextOptions = new StiTextOptions { WordWrap = BreakWord, RightToLeft = RightToLeft };
                components.Add(text);
            }
            return components;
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
