using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Number input element: a decimal value shown as a number or a currency, with a unit label
    /// and an optional range (a count of digits or a minimum and maximum value).
    /// </summary>
    public sealed class StiNumberBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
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
            objectToSaveInto.WriteEnum(nameof(ContentAlignment), ContentAlignment);
            objectToSaveInto.WriteColor(nameof(BorderColor), BorderColor);
            objectToSaveInto.WriteEnum(nameof(BorderWeight), BorderWeight);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteDecimal(nameof(Value), Value);
            objectToSaveInto.WriteBool(nameof(AllowNegative), AllowNegative);
            objectToSaveInto.WriteEnum(nameof(NumberType), NumberType);
            objectToSaveInto.WriteEnum(nameof(ThousandSeparator), ThousandSeparator);
            objectToSaveInto.WriteInt(nameof(DecimalDigits), DecimalDigits);
            objectToSaveInto.WriteString(nameof(UnitLabel), UnitLabel);
            objectToSaveInto.WriteEnum(nameof(UnitAlignment), UnitAlignment);
            objectToSaveInto.WriteColor(nameof(UnitForeground), UnitForeground);
            objectToSaveInto.WriteString(nameof(Currency), Currency);
            objectToSaveInto.WriteEnum(nameof(CurrencyLabelFormat), CurrencyLabelFormat);
            objectToSaveInto.WriteBool(nameof(UseRange), UseRange);
            objectToSaveInto.WriteString(nameof(Minimum), Minimum);
            objectToSaveInto.WriteString(nameof(Maximum), Maximum);
            objectToSaveInto.WriteEnum(nameof(RangeFormat), RangeFormat);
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

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(TextColor):
                        TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(ContentAlignment):
                        ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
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

                    case nameof(Value):
                        Value = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(AllowNegative):
                        AllowNegative = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(NumberType):
                        NumberType = objectToLoadFrom.ReadAsEnum<StiNumberType>(propertyName);
                        break;

                    case nameof(ThousandSeparator):
                        ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propertyName);
                        break;

                    case nameof(DecimalDigits):
                        DecimalDigits = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(UnitLabel):
                        UnitLabel = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(UnitAlignment):
                        UnitAlignment = objectToLoadFrom.ReadAsEnum<StiUnitAlignment>(propertyName);
                        break;

                    case nameof(UnitForeground):
                        UnitForeground = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Currency):
                        Currency = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(CurrencyLabelFormat):
                        CurrencyLabelFormat = objectToLoadFrom.ReadAsEnum<StiDisplayCurrencyAs>(propertyName);
                        break;

                    case nameof(UseRange):
                        UseRange = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Minimum):
                        Minimum = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Maximum):
                        Maximum = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(RangeFormat):
                        RangeFormat = objectToLoadFrom.ReadAsEnum<StiNumberRangeFormat>(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Typed numbers need the digits and separators of the font; the unit label and the
        /// currency are fixed texts.
        /// </summary>
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddInputFont(Font);
            fontCollector.AddStaticFont(Font, UnitLabel + Currency);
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

        public StiHorizontalAlignment ContentAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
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

        public decimal Value
        {
            get => Component<StiNumberBoxComponent>().Number;
            set => Component<StiNumberBoxComponent>().Number = value;
        }

        public bool AllowNegative
        {
            get => Component<StiNumberBoxSettingsComponent>().AllowNegative;
            set => Component<StiNumberBoxSettingsComponent>().AllowNegative = value;
        }

        public StiNumberType NumberType
        {
            get => Component<StiNumberBoxSettingsComponent>().NumberType;
            set => Component<StiNumberBoxSettingsComponent>().NumberType = value;
        }

        public StiThousandSeparator ThousandSeparator
        {
            get => Component<StiNumberBoxSettingsComponent>().ThousandSeparator;
            set => Component<StiNumberBoxSettingsComponent>().ThousandSeparator = value;
        }

        public int DecimalDigits
        {
            get => Component<StiNumberBoxSettingsComponent>().DecimalDigits;
            set => Component<StiNumberBoxSettingsComponent>().DecimalDigits = value;
        }

        public string UnitLabel
        {
            get => Component<StiUnitLabelComponent>().Label;
            set => Component<StiUnitLabelComponent>().Label = value;
        }

        /// <summary>
        /// Where the unit label (and a currency) stands: before or after the box, or inside it
        /// before or after the number, with or without a space.
        /// </summary>
        public StiUnitAlignment UnitAlignment
        {
            get => Component<StiUnitLabelComponent>().Alignment;
            set => Component<StiUnitLabelComponent>().Alignment = value;
        }

        public Color UnitForeground
        {
            get => Component<StiUnitLabelComponent>().Color;
            set => Component<StiUnitLabelComponent>().Color = value;
        }

        /// <summary>
        /// The currency's code ("USD"), shown as the code or as its symbol.
        /// </summary>
        public string Currency
        {
            get => Component<StiCurrencyLabelComponent>().Code;
            set => Component<StiCurrencyLabelComponent>().Code = value;
        }

        public StiDisplayCurrencyAs CurrencyLabelFormat
        {
            get => Component<StiCurrencyLabelComponent>().ShowAs;
            set => Component<StiCurrencyLabelComponent>().ShowAs = value;
        }

        public bool UseRange
        {
            get => Component<StiRangeComponent<string, StiNumberRangeFormat>>().UseRange;
            set => Component<StiRangeComponent<string, StiNumberRangeFormat>>().UseRange = value;
        }

        /// <summary>
        /// The range's bounds as typed: values, or with Digits only Maximum, a count of digits.
        /// </summary>
        public string Minimum
        {
            get => Component<StiRangeComponent<string, StiNumberRangeFormat>>().Minimum;
            set => Component<StiRangeComponent<string, StiNumberRangeFormat>>().Minimum = value;
        }

        public string Maximum
        {
            get => Component<StiRangeComponent<string, StiNumberRangeFormat>>().Maximum;
            set => Component<StiRangeComponent<string, StiNumberRangeFormat>>().Maximum = value;
        }

        public StiNumberRangeFormat RangeFormat
        {
            get => Component<StiRangeComponent<string, StiNumberRangeFormat>>().RangeFormat;
            set => Component<StiRangeComponent<string, StiNumberRangeFormat>>().RangeFormat = value;
        }
        #endregion

        #region Constructors
        public StiNumberBoxElement()
        {
            Register(new StiNameComponent("NumberBox"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiBackgroundColorComponent(Color.White));
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Right));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiLineWeightComponent(StiLineWeight.Thin));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiNumberBoxComponent(0));
            Register(new StiNumberBoxSettingsComponent(true, StiNumberType.Decimal, StiThousandSeparator.None, 2));
            Register(new StiUnitLabelComponent(string.Empty, StiUnitAlignment.Suffix, Color.Black));
            Register(new StiCurrencyLabelComponent(StiDisplayCurrencyAs.Code, "USD"));
            Register(new StiRangeComponent<string, StiNumberRangeFormat>(false, "0", "15", StiNumberRangeFormat.Digits));
        }
        #endregion
    }
}
