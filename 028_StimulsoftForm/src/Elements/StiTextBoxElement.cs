/*
 * Defines a text input form element with settings such as initial value, placeholder, password
 * mode, multiline mode and an optional minimum and maximum range. These settings live in a
 * per-property store paired with a static defaults table. Saving writes base state and then only
 * the settings that differ from their defaults; loading applies each stored name through its
 * setter and then loads base state. HeightForExport sits outside this scheme: it is a plain
 * auto-property with no default entry and is neither saved nor loaded here.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    /// <summary>
    /// Dictionary keys, serialized names and load cases all come from nameof of the property, so
    /// renaming a property changes all three at once.
    /// </summary>
    public class StiTextBoxElement : StiElement
    {
        #region Overriden

        /// <summary>
        /// Base state is written before this element's settings; each setting is written only when
        /// it differs from its defaultValues entry.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // The cast unboxes the default, so entry and property types must agree exactly;
            // LinesCount's default is written as 1, a boxed int, matching (int).
            objectToSaveInto.WriteIntIfNotDefault(nameof(LinesCount), LinesCount, (int)defaultValues[nameof(LinesCount)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(Required), Required, (bool)defaultValues[nameof(Required)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(InitialValue), InitialValue, (string)defaultValues[nameof(InitialValue)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Tooltip), Tooltip, (string)defaultValues[nameof(Tooltip)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Placeholder), Placeholder, (string)defaultValues[nameof(Placeholder)]);
            // The serialized name is the lower-case-initial isPassword taken from nameof, and it
            // must stay the same in defaultValues and in the load switch.
            objectToSaveInto.WriteBoolIfNotDefault(nameof(isPassword), isPassword, (bool)defaultValues[nameof(isPassword)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(ReadOnly), ReadOnly, (bool)defaultValues[nameof(ReadOnly)]);

            objectToSaveInto.WriteBoolIfNotDefault(nameof(Multiline), Multiline, (bool)defaultValues[nameof(Multiline)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(UseRange), UseRange, (bool)defaultValues[nameof(UseRange)]);
            // Minimum and Maximum are compared with their own defaults, 0 and 255, independently;
            // Minimum 10 with Maximum 255 writes only Minimum.
            objectToSaveInto.WriteIntIfNotDefault(nameof(Minimum), Minimum, (int)defaultValues[nameof(Minimum)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(Maximum), Maximum, (int)defaultValues[nameof(Maximum)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(ShowCharacterCount), ShowCharacterCount, (bool)defaultValues[nameof(ShowCharacterCount)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(RangeFormat), RangeFormat, (StiTextRangeFormat)defaultValues[nameof(RangeFormat)]);

            objectToSaveInto.WriteEnumIfNotDefault(nameof(ContentAlignment), ContentAlignment, (StiHorizontalAlignment)defaultValues[nameof(ContentAlignment)]);
        }

        /// <summary>
        /// None of these setters reads another property, so the order in which the source lists
        /// names does not matter; names with no matching case are ignored.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(LinesCount):
                        LinesCount = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName); 
                        break;
                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(InitialValue):
                        InitialValue = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Placeholder):
                        Placeholder = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(isPassword):
                        isPassword = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Multiline):
                        Multiline = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(UseRange):
                        UseRange = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(Minimum):
                        Minimum = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                    case nameof(Maximum):
                        Maximum = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                    case nameof(ShowCharacterCount):
                        ShowCharacterCount = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(RangeFormat):
                        RangeFormat = objectToLoadFrom.ReadAsEnum<StiTextRangeFormat>(propertyName);
                        break;
                    case nameof(ContentAlignment):
                        ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;
                }
            }

            // Base state is applied after this element's own settings, the reverse of the order
            // used when saving.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // Returns the base clone typed as a text box element; the cast throws
            // InvalidCastException if base.Clone yields any other type.
            return (StiTextBoxElement)base.Clone();
        }

        #endregion

        #region General

        /// <summary>
        /// Shared by every instance and built once when the type initializes. A key missing here
        /// makes the defaultValues indexer in SaveToSerializedObject throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(LinesCount), 1},
            {nameof(Background), Color.White},
            {nameof(Required), false},
            {nameof(InitialValue), string.Empty},
            {nameof(Tooltip), string.Empty},
            {nameof(Placeholder), string.Empty},
            {nameof(isPassword), false},
            {nameof(ReadOnly), false},
            {nameof(Multiline), false},
            {nameof(UseRange), false},
            {nameof(Minimum), 0},
            {nameof(Maximum), 255},
            {nameof(ShowCharacterCount), false},
            {nameof(RangeFormat), StiTextRangeFormat.Characters},
            {nameof(ContentAlignment), StiHorizontalAlignment.Left}
        };

        /// <summary>
        /// Not backed by defaultValues and not handled by the serialization methods above, so a
        /// save and load round trip does not carry its value.
        /// </summary>
        public decimal HeightForExport { get; set; }

        [StiPropertyLabelKey("Lines")]
        public int LinesCount
        {
            get => (int)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Background")]
        public Color Background
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("UnitAlignment")]
        public StiHorizontalAlignment ContentAlignment
        {
            get => (StiHorizontalAlignment)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether user should answer on current element before continuing (and before last page validation).
        /// </summary>
        [StiPropertyLabelKey("Required")]

        public bool Required
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets element initial value.
        /// </summary>
        [StiPropertyLabelKey("Text")]
        public string InitialValue
        {
            get => (string)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets element tooltip value.
        /// </summary>
        [StiPropertyLabelKey("Tooltip")]
        public string Tooltip
        {
            get => (string)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets element placeholder.
        /// </summary>
        public string Placeholder
        {
            get => (string)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether element contains password.
        /// </summary>
        [StiPropertyLabelKey("isPassword")]
        public bool isPassword
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether element is read only.
        /// </summary>
        [StiPropertyLabelKey("ReadOnly")]
        public bool ReadOnly
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether element is multiline.
        /// </summary>
        [StiPropertyLabelKey("Multiline")]
        public bool Multiline
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether user can use range rule functionality.
        /// </summary>
        [StiPropertyLabelKey("UseRange")]
        public bool UseRange
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets minimum acceptable range of entered value.
        /// </summary>
        [StiPropertyLabelKey("Minimum")]
        public int Minimum
        {
            get => (int)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets maximum acceptable range of entered value.
        /// </summary>
        [StiPropertyLabelKey("Maximum")]
        public int Maximum
        {
            get => (int)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets whether element should display current character count.
        /// </summary>
        [StiPropertyLabelKey("ShowCharacterCount")]
        public bool ShowCharacterCount
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        /// <summary>
        /// Gets or sets range format.
        /// </summary>
        [StiPropertyLabelKey("RangeFormat")]
        public StiTextRangeFormat RangeFormat
        {
            get => (StiTextRangeFormat)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        #endregion

        #region Ctors

        public StiTextBoxElement()
        {
            // Only the label is assigned here; every other setting stays with its defaultValues
            // entry until a setter or LoadFromSerializedObject changes it.
            Label = StiLocalization.Get("Components", "StiTextBox");
        }

        #endregion
    }
}
