/*
 * Defines a numeric input element. Its settings cover colors, required and read-only flags, an
 * initial decimal value, a range with string bounds, a number type, sign rules, a unit label and
 * its placement, currency display, thousand separators and decimal digits. Each property is kept
 * in the base element's property store, and a static table supplies the defaults. Saving goes
 * base-first and pairs every value with its default. Loading walks the serialized names in their
 * given order and assigns through the public setters, then runs the base load. The AllowNegative
 * setter alone has a side effect: turning it off flips a negative InitialValue to positive.
 */
using Stimulsoft.Form.Localization;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Elements
{
    public class StiNumberBoxElement : Base.StiElement
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            // The base properties are written before this element's twenty values.
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(UnitForeground), UnitForeground, (Color)defaultValues[nameof(UnitForeground)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(Required), Required, (bool)defaultValues[nameof(Required)]);
            // The table stores decimal.Zero, a boxed decimal, so this unboxing cast succeeds. A
            // plain 0 literal in the table would be a boxed int, and this cast would then throw
            // InvalidCastException.
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(InitialValue), InitialValue, (decimal)defaultValues[nameof(InitialValue)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Tooltip), Tooltip, (string)defaultValues[nameof(Tooltip)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(ReadOnly), ReadOnly, (bool)defaultValues[nameof(ReadOnly)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(UseRange), UseRange, (bool)defaultValues[nameof(UseRange)]);
            // Enum values are written through a generic call that takes the same enum type for
            // both the value and the default.
            objectToSaveInto.WriteEnumIfNotDefault(nameof(RangeFormat), RangeFormat, (StiNumberRangeFormat)defaultValues[nameof(RangeFormat)]);
            // Minimum and Maximum are strings and are not parsed anywhere here. Their defaults are
            // "0" and "15".
            objectToSaveInto.WriteStringIfNotDefault(nameof(Minimum), Minimum, (string)defaultValues[nameof(Minimum)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Maximum), Maximum, (string)defaultValues[nameof(Maximum)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(NumberType), NumberType, (StiNumberType)defaultValues[nameof(NumberType)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(AllowNegative), AllowNegative, (bool)defaultValues[nameof(AllowNegative)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(UnitLabel), UnitLabel, (string)defaultValues[nameof(UnitLabel)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(ShowUnit), ShowUnit, (bool)defaultValues[nameof(ShowUnit)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(UnitAlignment), UnitAlignment, (StiUnitAlignment)defaultValues[nameof(UnitAlignment)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(ContentAlignment), ContentAlignment, (StiHorizontalAlignment)defaultValues[nameof(ContentAlignment)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(ShowAs), ShowAs, (StiDisplayCurrencyAs)defaultValues[nameof(ShowAs)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(ThousandSeparator), ThousandSeparator, (StiThousandSeparator)defaultValues[nameof(ThousandSeparator)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(DecimalDigits), DecimalDigits, (int)defaultValues[nameof(DecimalDigits)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Currency), Currency, (string)defaultValues[nameof(Currency)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            // Assignments happen in the order of PropertyNames, which matters for AllowNegative
            // and InitialValue. Unknown names are ignored.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(UnitForeground):
                        UnitForeground = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(InitialValue):
                        // This assignment goes through the InitialValue setter, which stores the
                        // value without checking AllowNegative.
                        InitialValue = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(UseRange):
                        UseRange = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(RangeFormat):
                        // Each enum is read with its own type argument, and that argument has to
                        // match the property type.
                        RangeFormat = objectToLoadFrom.ReadAsEnum<StiNumberRangeFormat>(propertyName);
                        break;
                    case nameof(Minimum):
                        Minimum = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Maximum):
                        Maximum = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(NumberType):
                        NumberType = objectToLoadFrom.ReadAsEnum<StiNumberType>(propertyName);
                        break;
                    case nameof(AllowNegative):
                        // The AllowNegative setter acts only on a change. A saved false therefore
                        // triggers the sign check against whatever InitialValue holds at this
                        // point. If InitialValue comes later in PropertyNames, its own setter
                        // stores a negative value as it is.
                        AllowNegative = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(UnitLabel):
                        UnitLabel = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(ShowUnit):
                        ShowUnit = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(UnitAlignment):
                        UnitAlignment = objectToLoadFrom.ReadAsEnum<StiUnitAlignment>(propertyName);
                        break;
                    case nameof(ContentAlignment):
                        ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;
                    case nameof(ShowAs):
                        ShowAs = objectToLoadFrom.ReadAsEnum<StiDisplayCurrencyAs>(propertyName);
                        break;
                    case nameof(ThousandSeparator):
                        ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propertyName);
                        break;
                    case nameof(DecimalDigits):
                        DecimalDigits = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                    case nameof(Currency):
                        Currency = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }

            // The base class loads after this element's own properties.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // The cast throws InvalidCastException if the base clone is not a StiNumberBoxElement.
            return (StiNumberBoxElement)base.Clone();
        }

        /// <summary>
        /// Built once and shared. Each entry's boxed type must match the cast in its getter and in
        /// SaveToSerializedObject: decimal for InitialValue, int for DecimalDigits, string for
        /// Minimum and Maximum. With these defaults a new box is right-aligned and allows
        /// negatives. It uses two decimal digits, no thousand separator, the currency "USD" shown
        /// as a code, and a hidden suffix unit.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Background), Color.White },
            {nameof(UnitForeground), Color.Black },
            {nameof(Required), false },
            {nameof(InitialValue), decimal.Zero },
            {nameof(Tooltip), string.Empty },
            {nameof(ReadOnly), false },
            {nameof(UseRange), false},
            {nameof(RangeFormat), StiNumberRangeFormat.Digits },
            {nameof(Minimum), "0"},
            {nameof(Maximum), "15" },
            {nameof(NumberType), StiNumberType.Decimal },
            {nameof(AllowNegative), true},
            {nameof(UnitLabel), string.Empty},
            {nameof(ShowUnit), false},
            {nameof(UnitAlignment), StiUnitAlignment.Suffix},
            {nameof(ContentAlignment), StiHorizontalAlignment.Right},
            {nameof(ShowAs), StiDisplayCurrencyAs.Code },
            {nameof(ThousandSeparator), StiThousandSeparator.None },
            {nameof(DecimalDigits), 2 },
            {nameof(Currency), "USD"}
        };

        /// <summary>
        /// Gets or sets a background color.
        /// </summary>
        [StiPropertyLabelKey(nameof(Background))]
        public Color Background
        {
            get
            {
                return (Color)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a color of unit.
        /// </summary>
        [StiPropertyLabelKey("Color")]
        public Color UnitForeground
        {
            get
            {
                // UnitForeground has its own default, black, which is separate from Background.
                return (Color)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a flag of required for option.
        /// </summary>
        [StiPropertyLabelKey(nameof(Required))]
        public bool Required
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a default value for option.
        /// </summary>
        [StiPropertyLabelKey(nameof(InitialValue))]
        public decimal InitialValue
        {
            get
            {
                // Without an assignment this returns decimal.Zero from the table.
                return (decimal)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a tooltip text.
        /// </summary>
        [StiPropertyLabelKey(nameof(Tooltip))]
        public string Tooltip
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a flag of editing for option.
        /// </summary>
        [StiPropertyLabelKey(nameof(ReadOnly))]
        public bool ReadOnly
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a flag of using range for option.
        /// </summary>
        [StiPropertyLabelKey(nameof(UseRange))]
        public bool UseRange
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a type of format for limit of input.
        /// </summary>
        [StiPropertyLabelKey(nameof(RangeFormat))]
        public StiNumberRangeFormat RangeFormat
        {
            get
            {
                return (StiNumberRangeFormat)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a minimum value for input.
        /// </summary>
        [StiPropertyLabelKey(nameof(Minimum))]
        public string Minimum
        {
            get
            {
                // The bound stays text, so callers have to convert it before comparing it with a
                // decimal.
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a maximum value for input.
        /// </summary>
        [StiPropertyLabelKey(nameof(Maximum))]
        public string Maximum
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a input format.
        /// </summary>
        [StiPropertyLabelKey(nameof(NumberType))]
        public StiNumberType NumberType
        {
            get
            {
                return (StiNumberType)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether negative numbers are allowed.
        /// </summary>
        [StiPropertyLabelKey(nameof(AllowNegative))]
        public bool AllowNegative
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                // Assigning the current value does nothing, so the sign check below only runs on a
                // real change.
                if (AllowNegative != value)
                {
                    SetPropertyTo(value, defaultValues);
                    // The check reads the property back after it has been stored. The flip happens
                    // only when negatives have just been disallowed. For example, with
                    // InitialValue -12.5, setting AllowNegative to false leaves InitialValue at
                    // 12.5. Setting it back to true leaves 12.5 as it is.
                    if (!AllowNegative && InitialValue < decimal.Zero)
                        InitialValue = -InitialValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets a the label that will be displayed with the entered number.
        /// </summary>
        [StiPropertyLabelKey(nameof(UnitLabel))]
        public string UnitLabel
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the value, indicates whether to attach the label to the entered number
        /// </summary>
        [StiPropertyLabelKey(nameof(ShowUnit))]
        public bool ShowUnit
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the value that defines the alignment of the unit
        /// </summary>
        [StiPropertyLabelKey(nameof(UnitAlignment))]
        public StiUnitAlignment UnitAlignment
        {
            get
            {
                return (StiUnitAlignment)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the content in the control.
        /// </summary>
        [StiPropertyLabelKey(nameof(UnitAlignment))]
        public StiHorizontalAlignment ContentAlignment
        {
            get
            {
                return (StiHorizontalAlignment)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the view format for the selected currency.
        /// </summary>
        [StiPropertyLabelKey(nameof(ShowAs))]
        public StiDisplayCurrencyAs ShowAs
        {
            get
            {
                return (StiDisplayCurrencyAs)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the type of spacing for the entered number.
        /// </summary>
        [StiPropertyLabelKey(nameof(ThousandSeparator))]
        public StiThousandSeparator ThousandSeparator
        {
            get
            {
                return (StiThousandSeparator)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the number after the decimal point.
        /// </summary>
        [StiPropertyLabelKey(nameof(DecimalDigits))]
        public int DecimalDigits
        {
            get
            {
                // Returns 2 unless changed. The value is stored with no range check.
                return (int)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the selected currency, the label of which is used with the input number.
        /// </summary>
        [StiPropertyLabelKey(nameof(Currency))]
        public string Currency
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        public StiNumberBoxElement()
        {
            // The label comes from the localized "StiNumberBox" component name.
            Label = StiLocalization.Get("Components", "StiNumberBox");
        }
    }
}
