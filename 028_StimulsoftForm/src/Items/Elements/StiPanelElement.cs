using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A panel: a bordered, coloured area with a label and a description that holds its own
    /// elements, placed within the panel's content area (the panel less its padding).
    /// </summary>
    public sealed class StiPanelElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteFormObject(nameof(Border), Border);
            objectToSaveInto.WriteListOfStiFormObjects(nameof(Elements), Elements);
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

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Border):
                        Border.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Elements):
                        using (GetSingleChange())
                        {
                            Elements.Clear();
                            foreach (var element in objectToLoadFrom.ReadAsListOfBaseFormObjects<StiFormElement>(propertyName))
                                Elements.Add(element);
                        }
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Properties
        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        public StiBorderItem Border => Component<StiItemComponent<StiBorderItem>>().Child;

        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public IList<StiFormElement> Elements => Component<StiItemListComponent<StiFormElement>>();

        public decimal ContentAreaWidth => Geometry.Width - Padding.Left - Padding.Right;

        public decimal ContentAreaHeight => Geometry.Height - Padding.Top - Padding.Bottom;
        #endregion

        #region Methods
        /// <summary>
        /// Adds the panel's elements to the list, those of a nested panel before that panel.
        /// </summary>
        public void GetAllElements(List<StiFormElement> result)
        {
            foreach (var element in Elements)
            {
                if (element is StiPanelElement panel)
                    panel.GetAllElements(result);

                result.Add(element);
            }
        }

        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            Label.CollectUsedFonts(fontCollector);
            Description.CollectUsedFonts(fontCollector);

            foreach (var element in Elements)
                element.CollectUsedFonts(fontCollector);
        }
        #endregion

        #region Constructors
        public StiPanelElement()
        {
            Register(new StiNameComponent("Panel"));
            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.LightGray, 1, StiPenStyle.Solid, StiBorderSides.All)));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiItemListComponent<StiFormElement>(this, nameof(Elements)));
        }
        #endregion
    }
}
