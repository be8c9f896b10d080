using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A signature panel: the signer types a name and initials (shown in a signature font), or
    /// draws one, over an inserted picture and text ("Type" and "Draw" modes).
    /// </summary>
    public sealed class StiSignatureElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Tooltip), Tooltip);
            objectToSaveInto.WriteBool(nameof(Required), Required);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteDecimal(nameof(SignaturePanelWidth), SignaturePanelWidth);
            objectToSaveInto.WriteDecimal(nameof(SignaturePanelHeight), SignaturePanelHeight);
            objectToSaveInto.WriteString(nameof(CurrentSignatureMode), CurrentSignatureMode);
            objectToSaveInto.WriteString(nameof(FullName), FullName);
            objectToSaveInto.WriteString(nameof(Initials), Initials);
            objectToSaveInto.WriteString(nameof(SpecialFont), SpecialFont);
            objectToSaveInto.WriteByteArray(nameof(DrawedImage), DrawedImage);
            objectToSaveInto.WriteFormObject(nameof(InsertedImage), InsertedImage);
            objectToSaveInto.WriteFormObject(nameof(InsertedText), InsertedText);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(SignaturePanelWidth):
                        SignaturePanelWidth = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(SignaturePanelHeight):
                        SignaturePanelHeight = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(CurrentSignatureMode):
                        CurrentSignatureMode = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(FullName):
                        FullName = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Initials):
                        Initials = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(SpecialFont):
                        SpecialFont = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(DrawedImage):
                        DrawedImage = objectToLoadFrom.ReadAsByteArray(propertyName);
                        break;

                    case nameof(InsertedImage):
                        InsertedImage.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(InsertedText):
                        InsertedText.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddStaticFont(InsertedText.Font, InsertedText.Value);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public string Tooltip
        {
            get => Component<StiTooltipComponent>().Value;
            set => Component<StiTooltipComponent>().Value = value;
        }

        public bool Required
        {
            get => Component<StiRequiringComponent>().Value;
            set => Component<StiRequiringComponent>().Value = value;
        }

        public bool ReadOnly
        {
            get => Component<StiReadOnlyComponent>().Value;
            set => Component<StiReadOnlyComponent>().Value = value;
        }

        public Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        public decimal SignaturePanelWidth
        {
            get => Component<StiSilentSizeComponent>().Width;
            set => Component<StiSilentSizeComponent>().Width = value;
        }

        public decimal SignaturePanelHeight
        {
            get => Component<StiSilentSizeComponent>().Height;
            set => Component<StiSilentSizeComponent>().Height = value;
        }

        /// <summary>
        /// How the signer signs: "Type" (name and initials) or "Draw".
        /// </summary>
        public string CurrentSignatureMode
        {
            get => Component<StiCurrentSignatureModeNameComponent>().Value;
            set => Component<StiCurrentSignatureModeNameComponent>().Value = value;
        }

        public string FullName
        {
            get => Component<StiFullNameComponent>().Value;
            set => Component<StiFullNameComponent>().Value = value;
        }

        public string Initials
        {
            get => Component<StiInitialsComponent>().Value;
            set => Component<StiInitialsComponent>().Value = value;
        }

        /// <summary>
        /// The name of the signature font a typed signature is shown in.
        /// </summary>
        public string SpecialFont
        {
            get => Component<StiSpecialFontNameComponent>().Value;
            set => Component<StiSpecialFontNameComponent>().Value = value;
        }

        /// <summary>
        /// The drawn signature as picture bytes; null until one is drawn.
        /// </summary>
        public byte[] DrawedImage
        {
            get => Component<StiSignatureComponent>().ImageBytes;
            set => Component<StiSignatureComponent>().ImageBytes = value;
        }

        public StiInsertedImageItem InsertedImage => Component<StiItemComponent<StiInsertedImageItem>>().Child;

        public StiInsertedTextItem InsertedText => Component<StiItemComponent<StiInsertedTextItem>>().Child;
        #endregion

        #region Constructors
        public StiSignatureElement()
        {
            Register(new StiNameComponent("Signature"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiFontComponent(font));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiSilentSizeComponent(200, 100, 200, 100));
            Register(new StiCurrentSignatureModeNameComponent("Draw"));
            Register(new StiFullNameComponent(string.Empty));
            Register(new StiInitialsComponent(string.Empty));
            Register(new StiSpecialFontNameComponent("Teddy Bear"));
            Register(new StiSignatureComponent(StiSignatureType.Signature, null, Color.Black, Color.Black));
            Register(new StiItemComponent<StiInsertedImageItem>(this, new StiInsertedImageItem(null, true, false, StiVerticalAlignment.Center, StiHorizontalAlignment.Center, 0, 0)));
            Register(new StiItemComponent<StiInsertedTextItem>(this, new StiInsertedTextItem(string.Empty, font, StiHorizontalAlignment.Left)));
        }
        #endregion
    }
}
