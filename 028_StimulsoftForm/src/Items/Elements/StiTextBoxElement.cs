/*
 * Describes a text input field whose settings live in registered components rather than fields.
 * Each property forwards to the component of its type that the constructor registers, except
 * HeightForExport and Mask, which are plain members. SaveToSerializedObject writes the base data
 * and then every setting under its property name, and LoadFromSerializedObject matches those names
 * back to the same setters, so a setting added to one method must be added to the other. Label and
 * Description are child items that are loaded in place. CollectUsedFonts reports the input font
 * unless the element is named StiFormGuid.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items.Elements
{
    public sealed class StiTextBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Properties.Serialization
        /// <summary>
        /// Writes the base data first, then each setting under the name of its property. Label and
        /// Description are written as nested form objects. HeightForExport and Mask are written
        /// too, even though no component holds them.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Tooltip), Tooltip);
            objectToSaveInto.WriteString(nameof(Mask), Mask);
            objectToSaveInto.WriteBool(nameof(Required), Required);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(TextColor), TextColor);
            objectToSaveInto.WriteEnum<StiHorizontalAlignment>(nameof(ContentAlignment), ContentAlignment);
            objectToSaveInto.WriteColor(nameof(BorderColor), BorderColor);
            objectToSaveInto.WriteEnum<StiLineWeight>(nameof(BorderWeight), BorderWeight);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteString(nameof(Text), Text);
            objectToSaveInto.WriteBool(nameof(IsPassword), IsPassword);
            objectToSaveInto.WriteBool(nameof(IsMultiline), IsMultiline);
            objectToSaveInto.WriteInt(nameof(LinesCount), LinesCount);
            objectToSaveInto.WriteBool(nameof(UseRange), UseRange);
            objectToSaveInto.WriteInt(nameof(Minimum), Minimum);
            objectToSaveInto.WriteInt(nameof(Maximum), Maximum);
            objectToSaveInto.WriteEnum<StiTextRangeFormat>(nameof(RangeFormat), RangeFormat);
            objectToSaveInto.WriteDecimal(nameof(HeightForExport), HeightForExport);
        }

        /// <summary>
        /// Applies only the names present in the input, in the order the input lists them. Unknown
        /// names fall through the switch and are ignored. A setting absent from the input keeps its
        /// current value, which for a new element is the constructor default.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var property in objectToLoadFrom.PropertyNames)
            {
                switch (property)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(Mask):
                        Mask = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(property);
                        break;

                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(property);
                        break;

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(property);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(property);
                        break;

                    case nameof(TextColor):
                        TextColor = objectToLoadFrom.ReadAsColor(property);
                        break;

                    case nameof(ContentAlignment):
                        ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(property);
                        break;

                    case nameof(BorderColor):
                        BorderColor = objectToLoadFrom.ReadAsColor(property);
                        break;

                    case nameof(BorderWeight):
                        BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(property);
                        break;

                    case nameof(Label):
                        // Label has no setter, so the stored data is loaded into the existing
                        // child item created in the constructor rather than replacing it.
                        var label = objectToLoadFrom.ReadAsSerializedObject(property);
                        Label.LoadFromSerializedObject(label);
                        break;

                    case nameof(Description):
                        // As with Label, the stored description is applied to the existing child
                        // item.
                        var description = objectToLoadFrom.ReadAsSerializedObject(property);
                        Description.LoadFromSerializedObject(description);
                        break;

                    case nameof(Text):
                        Text = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(IsPassword):
                        IsPassword = objectToLoadFrom.ReadAsBool(property);
                        break;

                    case nameof(IsMultiline):
                        IsMultiline = objectToLoadFrom.ReadAsBool(property);
                        break;

                    case nameof(LinesCount):
                        LinesCount = objectToLoadFrom.ReadAsInt(property);
                        break;

                    case nameof(UseRange):
                        UseRange = objectToLoadFrom.ReadAsBool(property);
                        break;

                    case nameof(Minimum):
                        Minimum = objectToLoadFrom.ReadAsInt(property);
                        break;

                    case nameof(Maximum):
                        Maximum = objectToLoadFrom.ReadAsInt(property);
                        break;

                    case nameof(RangeFormat):
                        RangeFormat = objectToLoadFrom.ReadAsEnum<StiTextRangeFormat>(property);
                        break;

                    case nameof(HeightForExport):
                        HeightForExport = objectToLoadFrom.ReadAsDecimal(property);
                        break;
                }
            }

            // The base class reads the same input after this element's own properties have been
            // applied.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Fonts
        /// <summary>
        /// Adds the base fonts, then the input font. An element whose name is exactly "StiFormGuid"
        /// (an ordinal, case-sensitive comparison) adds no input font, so giving a text box that
        /// name drops its font from the collected set.
        /// </summary>
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            if (Name != "StiFormGuid")
                fontCollector.AddInputFont(Font);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name is kept in the StiNameComponent, so it starts as "TextBox". It is also the value
        /// that CollectUsedFonts compares.
        /// </summary>
        public override string Name
        {
            get
            {
                return Component<StiNameComponent>().Name;
            }
            set
            {
                Component<StiNameComponent>().Name = value;
            }
        }

        /// <summary>
        /// Tooltip through BorderWeight all follow one pattern: the getter and setter go straight
        /// to the component of that type registered in the constructor, with no checks here.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return Component<StiTooltipComponent>().Value;
            }
            set
            {
                Component<StiTooltipComponent>().Value = value;
            }
        }

        public bool Required
        {
            get
            {
                return Component<StiRequiringComponent>().Value;
            }
            set
            {
                Component<StiRequiringComponent>().Value = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return Component<StiReadOnlyComponent>().Value;
            }
            set
            {
                Component<StiReadOnlyComponent>().Value = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return Component<StiBackgroundColorComponent>().Color;
            }
            set
            {
                Component<StiBackgroundColorComponent>().Color = value;
            }
        }

        public Font Font
        {
            get
            {
                return Component<StiFontComponent>().Font;
            }
            set
            {
                Component<StiFontComponent>().Font = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return Component<StiForegroundColorComponent>().Color;
            }
            set
            {
                Component<StiForegroundColorComponent>().Color = value;
            }
        }

        public StiHorizontalAlignment ContentAlignment
        {
            get
            {
                return Component<StiHorizontalAlignmentComponent>().Value;
            }
            set
            {
                Component<StiHorizontalAlignmentComponent>().Value = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return Component<StiBorderColorComponent>().Color;
            }
            set
            {
                Component<StiBorderColorComponent>().Color = value;
            }
        }

        public StiLineWeight BorderWeight
        {
            get
            {
                return Component<StiLineWeightComponent>().Value;
            }
            set
            {
                Component<StiLineWeightComponent>().Value = value;
            }
        }

        /// <summary>
        /// Read-only: the child label item is created in the constructor, and this property offers
        /// no way to replace it.
        /// </summary>
        public StiLabelItem Label
        {
            get
            {
                return Component<StiItemComponent<StiLabelItem>>().Child;
            }
        }

        public StiDescriptionItem Description
        {
            get
            {
                return Component<StiItemComponent<StiDescriptionItem>>().Child;
            }
        }

        /// <summary>
        /// The current content of the box, kept in the StiTextBoxComponent, which starts empty.
        /// </summary>
        public string Text
        {
            get
            {
                return Component<StiTextBoxComponent>().Text;
            }
            set
            {
                Component<StiTextBoxComponent>().Text = value;
            }
        }

        /// <summary>
        /// IsPassword, IsMultiline and LinesCount all read and write the same
        /// StiTextBoxSettingsComponent.
        /// </summary>
        public bool IsPassword
        {
            get
            {
                return Component<StiTextBoxSettingsComponent>().IsPassword;
            }
            set
            {
                Component<StiTextBoxSettingsComponent>().IsPassword = value;
            }
        }

        public bool IsMultiline
        {
            get
            {
                return Component<StiTextBoxSettingsComponent>().IsMultiline;
            }
            set
            {
                Component<StiTextBoxSettingsComponent>().IsMultiline = value;
            }
        }

        public int LinesCount
        {
            get
            {
                return Component<StiTextBoxSettingsComponent>().LinesCount;
            }
            set
            {
                Component<StiTextBoxSettingsComponent>().LinesCount = value;
            }
        }

        /// <summary>
        /// UseRange, Minimum, Maximum and RangeFormat share one range component with int bounds and
        /// a StiTextRangeFormat. The setters store values as given, so nothing here keeps Minimum
        /// at or below Maximum.
        /// </summary>
        public bool UseRange
        {
            get
            {
                return Component<StiRangeComponent<int, StiTextRangeFormat>>().UseRange;
            }
            set
            {
                Component<StiRangeComponent<int, StiTextRangeFormat>>().UseRange = value;
            }
        }

        public int Minimum
        {
            get
            {
                return Component<StiRangeComponent<int, StiTextRangeFormat>>().Minimum;
            }
            set
            {
                Component<StiRangeComponent<int, StiTextRangeFormat>>().Minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return Component<StiRangeComponent<int, StiTextRangeFormat>>().Maximum;
            }
            set
            {
                Component<StiRangeComponent<int, StiTextRangeFormat>>().Maximum = value;
            }
        }

        public StiTextRangeFormat RangeFormat
        {
            get
            {
                return Component<StiRangeComponent<int, StiTextRangeFormat>>().RangeFormat;
            }
            set
            {
                Component<StiRangeComponent<int, StiTextRangeFormat>>().RangeFormat = value;
            }
        }

        /// <summary>
        /// Unlike the other settings, this is an ordinary auto-property with no component behind
        /// it. It starts at 0 and is carried across saves only by its own serialization entries.
        /// </summary>
        public decimal HeightForExport { get; set; }

        /// <summary>
        /// A public field rather than a property, with no component behind it. It starts as null,
        /// and WriteString receives that null until a mask is set or loaded.
        /// </summary>
        public string Mask;
        #endregion

        #region Ctor
        /// <summary>
        /// Registers the components that every property accessor looks up. Each accessor depends on
        /// its component being registered here, so a new setting needs its own registration line.
        /// </summary>
        public StiTextBoxElement() : base()
        {
            Register(new StiNameComponent("TextBox"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            // The default input font is Segoe UI at 10 points. The System.Drawing FontFamily
            // constructor throws ArgumentException when that family is not installed, so
            // construction depends on the font being present.
            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            // Visual defaults: white background, black text, left alignment, and a thin light gray
            // border.
            Register(new StiBackgroundColorComponent(Color.White));
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiLineWeightComponent(StiLineWeight.Thin));

            // Label and description are child items with empty text. The element itself is passed
            // alongside each child when its component is created.
            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiTextBoxComponent(string.Empty));
            Register(new StiTextBoxSettingsComponent(false, false, 1));

            // The range component starts with range use off, bounds of 0 and 255, and the
            // Characters format.
            Register(new StiRangeComponent<int, StiTextRangeFormat>(false, 0, 255, StiTextRangeFormat.Characters));
        }
        #endregion
    }
}
