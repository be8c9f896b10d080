using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A digital signature field of the exported PDF: a panel that a PDF reader signs in, with an
    /// optional placeholder text on a background of its own colour.
    /// </summary>
    public sealed class StiPDFSignatureElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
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
            objectToSaveInto.WriteString(nameof(Placeholder), Placeholder);
            objectToSaveInto.WriteColor(nameof(PlaceholderBackColor), PlaceholderBackColor);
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

                    case nameof(Placeholder):
                        Placeholder = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(PlaceholderBackColor):
                        PlaceholderBackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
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

        public string Placeholder
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        public Color PlaceholderBackColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }
        #endregion

        #region Constructors
        public StiPDFSignatureElement()
        {
            Register(new StiNameComponent("PDFSignature"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiFontComponent(font));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiSilentSizeComponent(200, 100, 200, 100));
            Register(new StiTextComponent(string.Empty));
            Register(new StiBackgroundColorComponent(Color.FromArgb(255, 255, 255, 224)));
        }
        #endregion
    }
}
