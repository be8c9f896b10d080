using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the PDF digital signature component: the place of the digital signature field of the exported PDF
    /// document; on the page it shows its placeholder text.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiPdfDigitalSignatureDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfPdfDigitalSignatureDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiPdfDigitalSignatureGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiPdfDigitalSignatureWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiPdfDigitalSignature : StiSignature
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var signature = (StiPdfDigitalSignature)base.Clone(cloneProperties);
            signature.Border = this.Border?.Clone() as StiBorder;
            signature.Brush = this.Brush?.Clone() as StiBrush;
            return signature;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text that the field shows until it is signed.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Placeholder { get; set; } = string.Empty;

        public override StiComponentId ComponentId => StiComponentId.StiPdfDigitalSignature;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPdfDigitalSignature");
        #endregion

        #region Methods
        public override StiComponent CreateNew()
        {
            return new StiPdfDigitalSignature();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyStringNullOrEmpty(nameof(Placeholder), Placeholder);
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
                    case nameof(Placeholder): Placeholder = property.DeserializeString(); break;
                }
            }
        }
        #endregion

        public StiPdfDigitalSignature() : this(RectangleD.Empty)
        {
        }

        public StiPdfDigitalSignature(RectangleD rect) : base(rect)
        {
        }
    }
}
