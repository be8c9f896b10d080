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
    /// Describes the electronic signature component: a field over a line, with its description under the line, that
    /// is signed in the viewer by the typed full name and initials in a signature style (Type) or by a drawn signature
    /// with an image and a text (Draw); until it is signed it shows its icon.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfElectronicSignatureDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiElectronicSignatureGdiPainter))]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiElectronicSignatureWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiElectronicSignature : StiSignature
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var signature = (StiElectronicSignature)base.Clone(cloneProperties);
            signature.Border = this.Border?.Clone() as StiBorder;
            signature.Brush = this.Brush?.Clone() as StiBrush;
            signature.Type = this.Type?.Clone() as StiSignatureSelectStyle;
            signature.Text = this.Text?.Clone() as StiSignatureText;
            signature.Image = this.Image?.Clone() as StiSignatureImage;
            signature.Draw = this.Draw?.Clone() as StiSignatureImage;
            signature.Icon = this.Icon?.Clone() as StiSignatureIcon;
            signature.Description = this.Description?.Clone() as StiSignatureDescription;
            return signature;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(StiSignatureMode.Type)]
        public StiSignatureMode Mode { get; set; } = StiSignatureMode.Type;

        /// <summary>
        /// Gets or sets the typed signature: the full name and the initials in a signature style.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureSelectStyle Type { get; set; } = new StiSignatureSelectStyle();

        /// <summary>
        /// Gets or sets the text of the drawn signature.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureText Text { get; set; } = new StiSignatureText();

        /// <summary>
        /// Gets or sets the loaded image of the drawn signature.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureImage Image { get; set; } = new StiSignatureImage();

        /// <summary>
        /// Gets or sets the drawn strokes of the signature, as an image.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureImage Draw { get; set; } = new StiSignatureImage { Stretch = true };

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureIcon Icon { get; set; } = new StiSignatureIcon();

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiSignatureDescription Description { get; set; } = new StiSignatureDescription();

        /// <summary>
        /// Gets or sets a value which shows that the signature is signed (in the viewer); a signed one hides its icon.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(false)]
        public bool AlreadySigned { get; set; }

        public override StiComponentId ComponentId => StiComponentId.StiElectronicSignature;

        public override string LocalizedName => StiLocalization.Get("Components", "StiElectronicSignature");
        #endregion

        #region Methods
        public override StiComponent CreateNew()
        {
            return new StiElectronicSignature();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyEnum(nameof(Mode), Mode, StiSignatureMode.Type);
            jObject.AddPropertyJObject(nameof(Type), Type.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Text), Text.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Image), Image.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Draw), Draw.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Icon), Icon.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Description), Description.SaveToJsonObject(mode));
            if (mode == StiJsonSaveMode.Document)
                jObject.AddPropertyBool(nameof(AlreadySigned), AlreadySigned);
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
                    case nameof(Mode): Mode = property.DeserializeEnum<StiSignatureMode>(); break;
                    case nameof(Type): Type = StiSignatureSelectStyle.CreateFromJsonObject((JObject)property.Value); break;
                    case nameof(Text): Text.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(Image): Image.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(Draw): Draw.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(Icon): Icon.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(Description): Description.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(AlreadySigned): AlreadySigned = property.DeserializeBool(); break;
                }
            }
        }
        #endregion

        public StiElectronicSignature() : this(RectangleD.Empty)
        {
        }

        public StiElectronicSignature(RectangleD rect) : base(rect)
        {
        }
    }
}
