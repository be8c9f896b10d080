using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Radio buttons laid out in columns, of which one can be selected; an optional "other" choice
    /// comes with a text box framed by a prefix and a suffix.
    /// </summary>
    public sealed class StiSingleSelectionElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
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
            objectToSaveInto.WriteColor(nameof(CheckColor), CheckColor);
            objectToSaveInto.WriteColor(nameof(BorderColor), BorderColor);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(TextColor), TextColor);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteInt(nameof(Columns), Columns);
            // Options go as their texts; the selection as the selected option's text.
            objectToSaveInto.WriteListOfStrings(nameof(Options), Options.Select(option => option.Text));
            objectToSaveInto.WriteString("SelectedOption", Options.FirstOrDefault(option => option.IsSelected)?.Text);
            objectToSaveInto.WriteBool(nameof(UseCustomOption), UseCustomOption);
            objectToSaveInto.WriteBool("CustomOptionSelected", CustomOption.IsSelected);
            objectToSaveInto.WriteString("CustomOptionText", CustomOption.TextBox.Text);
            objectToSaveInto.WriteString(nameof(Prefix), Prefix);
            objectToSaveInto.WriteString(nameof(Suffix), Suffix);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            var optionTexts = Enumerable.Empty<string>();
            string selectedText = null;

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

                    case nameof(CheckColor):
                        CheckColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BorderColor):
                        BorderColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(TextColor):
                        TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Columns):
                        Columns = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(Options):
                        optionTexts = objectToLoadFrom.ReadAsListOfStrings(propertyName).ToList();
                        break;

                    case "SelectedOption":
                        selectedText = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(UseCustomOption):
                        UseCustomOption = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "CustomOptionSelected":
                        CustomOption.IsSelected = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "CustomOptionText":
                        CustomOption.TextBox.Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Prefix):
                        Prefix = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Suffix):
                        Suffix = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);

            using (GetSingleChange())
            {
                Options.Clear();
                foreach (var text in optionTexts)
                    Options.Add(new StiSingleSelectionOptionItem { Text = text });

                // Only the first option of the saved text is selected.
                var selectedOption = Options.FirstOrDefault(option => option.Text == selectedText);
                if (selectedOption != null)
                    selectedOption.IsSelected = true;
            }
        }
        #endregion

        #region Methods
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            foreach (var option in Options)
                fontCollector.AddStaticFont(Font, option.Text);

            if (UseCustomOption)
            {
                fontCollector.AddStaticFont(Font, Prefix + Suffix);
                fontCollector.AddInputFont(Font);
            }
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

        public Color CheckColor
        {
            get => Component<StiCheckColorComponent>().Color;
            set => Component<StiCheckColorComponent>().Color = value;
        }

        public Color BorderColor
        {
            get => Component<StiBorderColorComponent>().Color;
            set => Component<StiBorderColorComponent>().Color = value;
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

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        /// <summary>
        /// The number of columns the options are laid out in, 1 to 5.
        /// </summary>
        public int Columns
        {
            get => Component<StiClampedValueComponent<int>>().Value;
            set => Component<StiClampedValueComponent<int>>().Value = value;
        }

        public IList<StiSingleSelectionOptionItem> Options => Component<StiItemListComponent<StiSingleSelectionOptionItem>>();

        /// <summary>
        /// Whether the "other" choice is offered; CustomOption exists either way.
        /// </summary>
        public bool UseCustomOption
        {
            get => Component<StiOptionalItemComponent<StiSingleSelectionCustomOptionItem>>().UseValue;
            set => Component<StiOptionalItemComponent<StiSingleSelectionCustomOptionItem>>().UseValue = value;
        }

        public StiSingleSelectionCustomOptionItem CustomOption => Component<StiOptionalItemComponent<StiSingleSelectionCustomOptionItem>>().Child;

        /// <summary>
        /// The texts before and after the "other" choice's text box.
        /// </summary>
        public string Prefix
        {
            get => Component<StiPrefixComponent>().Text;
            set => Component<StiPrefixComponent>().Text = value;
        }

        public string Suffix
        {
            get => Component<StiSuffixComponent>().Text;
            set => Component<StiSuffixComponent>().Text = value;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// A selection whose buttons belong to the named group (the radio group of an imported PDF).
        /// </summary>
        public StiSingleSelectionElement(string groupName) : this()
        {
            Component<StiSingleSelectionGroupComponent>().GroupName = groupName;
        }

        public StiSingleSelectionElement()
        {
            Register(new StiNameComponent("SingleSelection"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiBackgroundColorComponent(Color.White));
            Register(new StiCheckColorComponent(Color.Black));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiClampedValueComponent<int>(1, 5, 1));
            Register(new StiItemListComponent<StiSingleSelectionOptionItem>(this, nameof(Options)));
            Register(new StiOptionalItemComponent<StiSingleSelectionCustomOptionItem>(this, false, new StiSingleSelectionCustomOptionItem()));
            Register(new StiPrefixComponent(string.Empty));
            Register(new StiSuffixComponent(string.Empty));
            Register(new StiSingleSelectionGroupComponent());
        }
        #endregion
    }
}
