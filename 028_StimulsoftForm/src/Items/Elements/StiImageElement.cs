using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A picture, with an optional hyperlink and a border.
    /// </summary>
    public sealed class StiImageElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Tooltip), Tooltip);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteByteArray(nameof(Image), Image);
            objectToSaveInto.WriteBool(nameof(PreserveAspectRatio), PreserveAspectRatio);
            objectToSaveInto.WriteString(nameof(Hyperlink), Hyperlink);
            objectToSaveInto.WriteFormObject(nameof(Border), Border);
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

                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Image):
                        Image = objectToLoadFrom.ReadAsByteArray(propertyName);
                        break;

                    case nameof(PreserveAspectRatio):
                        PreserveAspectRatio = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Hyperlink):
                        Hyperlink = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Border):
                        Border.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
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

        public bool ReadOnly
        {
            get => Component<StiReadOnlyComponent>().Value;
            set => Component<StiReadOnlyComponent>().Value = value;
        }

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        /// <summary>
        /// The picture's file bytes; null when the element has none.
        /// </summary>
        public byte[] Image
        {
            get => Component<StiImageBoxComponent>().ImageBytes;
            set => Component<StiImageBoxComponent>().ImageBytes = value;
        }

        public bool PreserveAspectRatio
        {
            get => Component<StiImageBoxComponent>().PreserveAspectRatio;
            set => Component<StiImageBoxComponent>().PreserveAspectRatio = value;
        }

        public string Hyperlink
        {
            get => Component<StiHyperlinkComponent>().Value;
            set => Component<StiHyperlinkComponent>().Value = value;
        }

        public StiBorderItem Border => Component<StiItemComponent<StiBorderItem>>().Child;
        #endregion

        #region Constructors
        public StiImageElement()
        {
            Register(new StiNameComponent("Image"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiReadOnlyComponent(false));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiImageBoxComponent(null, true));
            Register(new StiHyperlinkComponent(string.Empty));
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.LightGray, 1, StiPenStyle.Solid, StiBorderSides.None)));
        }
        #endregion
    }
}
