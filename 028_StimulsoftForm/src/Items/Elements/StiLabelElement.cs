using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A text whose value comes from its expression, in a border; its background can reach past
    /// the page margins on the sides given by ExceededMargins.
    /// </summary>
    public sealed class StiLabelElement : StiFormElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteFormObject(nameof(Text), Text);
            objectToSaveInto.WriteFormObject(nameof(Border), Border);
            objectToSaveInto.WriteEnum(nameof(ExceededMargins), ExceededMargins);
            objectToSaveInto.WriteString(nameof(Hyperlink), Hyperlink);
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

                    case nameof(Text):
                        Text.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Border):
                        Border.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(ExceededMargins):
                        ExceededMargins = objectToLoadFrom.ReadAsEnum<StiBorderSides>(propertyName);
                        break;

                    case nameof(Hyperlink):
                        Hyperlink = objectToLoadFrom.ReadAsString(propertyName);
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

            fontCollector.AddStaticFont(Text.Font, Text.Value);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public StiLabelElementTextItem Text => Component<StiItemComponent<StiLabelElementTextItem>>().Child;

        public StiBorderItem Border => Component<StiItemComponent<StiBorderItem>>().Child;

        /// <summary>
        /// The sides on which the label's background reaches out to the edges of its container.
        /// </summary>
        public StiBorderSides ExceededMargins
        {
            get => Component<StiBorderSidesComponent>().Value;
            set => Component<StiBorderSidesComponent>().Value = value;
        }

        public string Hyperlink
        {
            get => Component<StiHyperlinkComponent>().Value;
            set => Component<StiHyperlinkComponent>().Value = value;
        }
        #endregion

        #region Constructors
        public StiLabelElement()
        {
            Register(new StiNameComponent("Label"));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiItemComponent<StiLabelElementTextItem>(this, new StiLabelElementTextItem(font, Color.Transparent)));
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.LightGray, 1, StiPenStyle.Solid, StiBorderSides.None)));
            Register(new StiBorderSidesComponent(StiBorderSides.None));
            Register(new StiHyperlinkComponent(string.Empty));
        }
        #endregion
    }
}
