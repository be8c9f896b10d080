using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// List of options of which one, or with AllowMultiselection several, can be selected.
    /// </summary>
    public sealed class StiListBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Tooltip), Tooltip);
            objectToSaveInto.WriteBool(nameof(Required), Required);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(TextColor), TextColor);
            objectToSaveInto.WriteColor(nameof(BorderColor), BorderColor);
            objectToSaveInto.WriteEnum(nameof(BorderWeight), BorderWeight);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteBool(nameof(AllowMultiselection), AllowMultiselection);
            // Options go as their texts, the selection as the texts of the selected ones.
            objectToSaveInto.WriteListOfStrings(nameof(Options), Options.Select(option => option.Text));
            objectToSaveInto.WriteListOfStrings("SelectedOptions", Options.Where(option => option.IsSelected).Select(option => option.Text));
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            var optionTexts = Enumerable.Empty<string>();
            var selectedTexts = new List<string>();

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

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(TextColor):
                        TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BorderColor):
                        BorderColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BorderWeight):
                        BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(AllowMultiselection):
                        AllowMultiselection = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Options):
                        optionTexts = objectToLoadFrom.ReadAsListOfStrings(propertyName).ToList();
                        break;

                    case "SelectedOptions":
                        selectedTexts = objectToLoadFrom.ReadAsListOfStrings(propertyName).ToList();
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);

            using (GetSingleChange())
            {
                Options.Clear();
                foreach (var text in optionTexts)
                    Options.Add(new StiSelectableTextItem { Text = text, IsSelected = selectedTexts.Remove(text) });
            }
        }
        #endregion

        #region Methods
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            foreach (var option in Options)
                fontCollector.AddStaticFont(Font, option.Text);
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

        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        public Color TextColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        public Color BorderColor
        {
            get => Component<StiBorderColorComponent>().Color;
            set => Component<StiBorderColorComponent>().Color = value;
        }

        public StiLineWeight BorderWeight
        {
            get => Component<StiLineWeightComponent>().Value;
            set => Component<StiLineWeightComponent>().Value = value;
        }

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        public bool AllowMultiselection
        {
            get => Component<StiBoolValueComponent>().Value;
            set => Component<StiBoolValueComponent>().Value = value;
        }

        public IList<StiSelectableTextItem> Options => Component<StiItemListComponent<StiSelectableTextItem>>();
        #endregion

        #region Constructors
        public StiListBoxElement()
        {
            Register(new StiNameComponent("ListBox"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiBackgroundColorComponent(Color.White));
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiLineWeightComponent(StiLineWeight.Thin));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiBoolValueComponent(false));
            Register(new StiItemListComponent<StiSelectableTextItem>(this, nameof(Options)));
        }
        #endregion
    }
}
