/*
 * Defines a button form element with a caption, tooltip, size, background colour, button type,
 * send type, send URL and a date format flag. Its properties are stored through the base element's
 * GetPropertyOrDefault and SetPropertyTo, with defaults from the static defaultValues table.
 * Serialization writes only values that differ from those defaults and reads them back through the
 * same setters. Width and Height are decimal and clamped to at least 100 and 40.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiButtonElement : StiElement
    {
        #region ISerializable override
        /// <summary>
        /// Writes the base properties first, then each button property whose value differs from its
        /// defaultValues entry. A property still at its default, such as ButtonSendType at FDF, is
        /// left out.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Text), Text, (string)defaultValues[nameof(Text)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Tooltip), Tooltip, (string)defaultValues[nameof(Tooltip)]);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(Width), Width, (decimal)defaultValues[nameof(Width)]);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(Height), Height, (decimal)defaultValues[nameof(Height)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(ButtonType), ButtonType, (StiButtonType)defaultValues[nameof(ButtonType)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(ButtonSendType), ButtonSendType,
                (StiButtonSendType)defaultValues[nameof(ButtonSendType)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(FormSendURL), FormSendURL, (string)defaultValues[nameof(FormSendURL)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(DateStandartFormat), DateStandartFormat,
                (bool)defaultValues[nameof(DateStandartFormat)]);
        }

        /// <summary>
        /// The base loader runs first. Then each stored name that matches a button property is
        /// assigned through that property's setter, and other names are ignored by this switch.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Text):
                        Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Width):
                        // The assignment goes through the setter, so a stored width of 80 loads as
                        // 100.
                        Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(Height):
                        Height = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(ButtonType):
                        ButtonType = objectToLoadFrom.ReadAsEnum<StiButtonType>(propertyName);
                        break;

                    case nameof(ButtonSendType):
                        ButtonSendType = objectToLoadFrom.ReadAsEnum<StiButtonSendType>(propertyName);
                        break;

                    case nameof(FormSendURL):
                        FormSendURL = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(DateStandartFormat):
                        DateStandartFormat = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// No button-specific copying happens here. The cast throws if the base clone is of another
        /// type.
        /// </summary>
        public override object Clone()
        {
            return (StiButtonElement)base.Clone();
        }
        #endregion

        [StiPropertyLabelKey("Text")]
        public string Text
        {
            get { return (string)GetPropertyOrDefault(defaultValues, nameof(Text)); }
            set { SetPropertyTo(value, defaultValues, nameof(Text)); }
        }

        [StiPropertyLabelKey("Tooltip")]
        public string Tooltip
        {
            get { return (string)GetPropertyOrDefault(defaultValues, nameof(Tooltip)); }
            set { SetPropertyTo(value, defaultValues, nameof(Tooltip)); }
        }

        [StiPropertyLabelKey("Width")]
        public decimal Width
        {
            get { return (decimal)GetPropertyOrDefault(defaultValues, nameof(Width)); }
            // Clamped to MinWidth with the decimal overload of Math.Max, so fractions are kept: 80
            // becomes 100, and 150.5 stays 150.5.
            set
            {
                var width = Math.Max(MinWidth, value);
                SetPropertyTo(width, defaultValues, nameof(Width));
            }
        }

        [StiPropertyLabelKey("Height")]
        public decimal Height
        {
            get { return (decimal)GetPropertyOrDefault(defaultValues, nameof(Height)); }
            // Same rule with MinHeight: 25 becomes 40, and 40.5 stays 40.5.
            set
            {
                var height = Math.Max(MinHeight, value);
                SetPropertyTo(height, defaultValues, nameof(Height));
            }
        }

        [StiPropertyLabelKey("BackColor")]
        public Color Background
        {
            get { return (Color)GetPropertyOrDefault(defaultValues, nameof(Background)); }
            set { SetPropertyTo(value, defaultValues, nameof(Background)); }
        }

        [StiPropertyLabelKey("Type")]
        public StiButtonType ButtonType
        {
            get { return (StiButtonType)GetPropertyOrDefault(defaultValues, nameof(ButtonType)); }
            set { SetPropertyTo(value, defaultValues, nameof(ButtonType)); }
        }

        [StiPropertyLabelKey("SendType")]
        public StiButtonSendType ButtonSendType
        {
            get { return (StiButtonSendType)GetPropertyOrDefault(defaultValues, nameof(ButtonSendType)); }
            set { SetPropertyTo(value, defaultValues, nameof(ButtonSendType)); }
        }

        [StiPropertyLabelKey("DateStandartFormat")]
        public bool DateStandartFormat
        {
            get { return (bool)GetPropertyOrDefault(defaultValues, nameof(DateStandartFormat)); }
            set { SetPropertyTo(value, defaultValues, nameof(DateStandartFormat)); }
        }

        [StiPropertyLabelKey("URL")]
        public string FormSendURL
        {
            get { return (string)GetPropertyOrDefault(defaultValues, nameof(FormSendURL)); }
            set { SetPropertyTo(value, defaultValues, nameof(FormSendURL)); }
        }

        /// <summary>
        /// These minimums also serve as the default Width and Height in defaultValues.
        /// </summary>
        public static decimal MinWidth => 100;

        public static decimal MinHeight => 40;

        /// <summary>
        /// Built once at type initialization, so the localized default Text is fixed at that point
        /// and shared by every button. ButtonType defaults to ClearForm, FormSendURL to an empty
        /// string and DateStandartFormat to false. Both the getters and the save comparison read
        /// these entries.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
    {
      { nameof(Text), Localization.StiLocalization.Get("Components", "StiButton") },
      { nameof(Tooltip), string.Empty },
      { nameof(Background), Color.LightGray },
      { nameof(Width), MinWidth },
      { nameof(Height), MinHeight },
      { nameof(ButtonType), StiButtonType.ClearForm },
      { nameof(ButtonSendType), StiButtonSendType.FDF },
      { nameof(FormSendURL), "" },
      { nameof(DateStandartFormat), false }
    };

        /// <summary>
        /// Label is cleared. The font is rebuilt at size 14 with the family, style and unit of the
        /// Font the base has already set, so Font must be non-null by the time this constructor
        /// body runs.
        /// </summary>
        public StiButtonElement()
        {
            Label = string.Empty;
            Font = new Font(Font.FontFamily, 14, Font.Style, Font.Unit);
        }
    }
}
