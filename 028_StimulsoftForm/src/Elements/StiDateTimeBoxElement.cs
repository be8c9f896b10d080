/*
 * A date-time box element whose settings live in the base property store, with the static
 * defaultValues table passed to every getter and setter. Three setters are linked. Setting
 * InitialState or DateTimeValueIsNotNull calls DateValueCorrector, which clears DateValue, sets it
 * to DateTime.Now, or keeps it. Setting AllowNull to false first forces DateTimeValueIsNotNull to
 * true, which triggers the same correction. Because load assigns properties in input order, a
 * DateValue read earlier can be replaced by those later setters; the two picker widths are plain
 * auto-properties outside save and load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiDateTimeBoxElement : StiElement
    {
        #region Save

        /// <summary>
        /// Base fields are written first. The enum defaults are cast to their own enum types, so
        /// the table entries must hold those enums and not integers.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteColorIfNotDefault("Background", Background, (Color)defaultValues["Background"]);
            objectToSaveInto.WriteBoolIfNotDefault("Required", Required, (bool)defaultValues["Required"]);
            objectToSaveInto.WriteEnumIfNotDefault("InitialState", InitialState, (StiDateTimeBoxValueChoise)defaultValues["InitialState"]);
            objectToSaveInto.WriteStringIfNotDefault("Tooltip", Tooltip, (string)defaultValues["Tooltip"]);
            objectToSaveInto.WriteBoolIfNotDefault("ReadOnly", ReadOnly, (bool)defaultValues["ReadOnly"]);
            objectToSaveInto.WriteEnumIfNotDefault("Type", Type, (StiDateTimeBoxType)defaultValues["Type"]);
            // The default for DateValue is the time the type was first used, which differs between
            // sessions, so a set date is always written.
            objectToSaveInto.WriteDateTimeNullableIfNotDefault("DateValue", DateValue, DateValue.HasValue ? (DateTime?)null : (DateTime?)defaultValues["DateValue"]);
            objectToSaveInto.WriteBoolIfNotDefault("AllowNull", AllowNull, (bool)defaultValues["AllowNull"]);
            objectToSaveInto.WriteBoolIfNotDefault("DateTimeValueIsNotNull", DateTimeValueIsNotNull, (bool)defaultValues["DateTimeValueIsNotNull"]);

        }

        #endregion

        #region Load

        /// <summary>
        /// Setters fire in input order. For example, with DateTimeValueIsNotNull true, reading
        /// DateValue and then InitialState = Current makes DateValue DateTime.Now, while the
        /// reverse order keeps the loaded date. The base fields are loaded last.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Background":
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case "Required":
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "InitialState":
                        InitialState = objectToLoadFrom.ReadAsEnum<StiDateTimeBoxValueChoise>(propertyName);
                        break;
                    case "Tooltip":
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "ReadOnly":
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "Type":
                        Type = objectToLoadFrom.ReadAsEnum<StiDateTimeBoxType>(propertyName);
                        break;
                    case "DateValue":
                        DateValue = objectToLoadFrom.ReadAsDateTimeNullable(propertyName);
                        break;
                    case "AllowNull":
                        AllowNull = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "DateTimeValueIsNotNull":
                        DateTimeValueIsNotNull = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #endregion

        #region Properties

        #region Appearance

        [StiPropertyLabelKey("Background")]
        public Color Background
        {
            get
            {
                return (Color)GetPropertyOrDefault(defaultValues, "Background");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Background");
            }
        }
        #endregion

        #region Options

        [StiPropertyLabelKey("Required")]
        public bool Required
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "Required");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Required");
            }
        }

        [StiPropertyLabelKey("InitialState")]
        public StiDateTimeBoxValueChoise InitialState
        {
            get
            {
                return (StiDateTimeBoxValueChoise)GetPropertyOrDefault(defaultValues, "InitialState");
            }
            set
            {
                // The correction runs before the new InitialState is stored and uses the incoming
                // value, so the date follows the new choice rather than the old one.
                DateValueCorrector(DateTimeValueIsNotNull, value);
                SetPropertyTo(value, defaultValues, "InitialState");
            }
        }

        [StiPropertyLabelKey("Tooltip")]
        public string Tooltip
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, "Tooltip");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Tooltip");
            }
        }

        [StiPropertyLabelKey("ReadOnly")]
        public bool ReadOnly
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "ReadOnly");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "ReadOnly");
            }
        }


        #endregion

        #region DateTimeSettings

        [StiPropertyLabelKey("Type")]
        public StiDateTimeBoxType Type
        {
            get
            {
                return (StiDateTimeBoxType)GetPropertyOrDefault(defaultValues, "Type");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Type");
            }
        }

        [StiPropertyLabelKey("DateValue")]
        public DateTime? DateValue
        {
            get
            {
                return (DateTime?)GetPropertyOrDefault(defaultValues, "DateValue");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "DateValue");
            }
        }

        [StiPropertyLabelKey("AllowNull")]
        public bool AllowNull
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "AllowNull");
            }
            set
            {
                // Disallowing null sets DateTimeValueIsNotNull to true through its setter, so
                // DateValueCorrector runs with the current InitialState and may fill DateValue.
                // Setting AllowNull to true leaves DateTimeValueIsNotNull as it is.
                if (!value) DateTimeValueIsNotNull = true;
                SetPropertyTo(value, defaultValues, "AllowNull");
            }
        }

        public bool DateTimeValueIsNotNull
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "DateTimeValueIsNotNull");
            }
            set
            {
                // Passing false clears DateValue; passing true fills or refreshes it, depending on
                // InitialState.
                DateValueCorrector(value, InitialState);
                SetPropertyTo(value, defaultValues, "DateTimeValueIsNotNull");
            }
        }

        /// <summary>
        /// Value false gives null, whatever the state. Value true with initialState Current gives
        /// DateTime.Now, replacing any earlier date. Value true with any other state keeps an
        /// existing DateValue and only fills in DateTime.Now when it is null.
        /// </summary>
        private void DateValueCorrector(bool value, StiDateTimeBoxValueChoise initialState)
        {

            if (!value)
                DateValue = null;
            else
            {
                if (initialState == StiDateTimeBoxValueChoise.Current)
                {
                    DateValue = DateTime.Now;
                }
                else if (!DateValue.HasValue)
                {
                    DateValue = DateTime.Now;
                }
            }
        }
        #endregion

        #region DesignerProperties Not in Json

        /// <summary>
        /// Neither width is written or read by the save and load methods above, so they are not
        /// part of the serialized form.
        /// </summary>
        public decimal DatePickerWidth { get; set; }

        public decimal TimePickerWidth { get; set; }

        #endregion

        #endregion

        #region Defaults

        /// <summary>
        /// The DateValue default is the moment the type was initialized, not the moment an element
        /// is created. InitialState defaults to Current and DateTimeValueIsNotNull to true, while
        /// AllowNull defaults to false.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            { "Background", Color.White },
            { "Required", false },
            { "InitialState", StiDateTimeBoxValueChoise.Current },
            { "Tooltip", string.Empty },
            { "ReadOnly", false },
            { "Type", StiDateTimeBoxType.Date },
            { "DateValue", DateTime.Now },
            { "AllowNull", false },
            { "DateTimeValueIsNotNull", true }
        };
        #endregion

        #region Methods

        /// <summary>
        /// No extra copying is done, since the settings are value types, a nullable DateTime and a
        /// string.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiDateTimeBoxElement)base.Clone();
            return clone;
        }
        #endregion

        /// <summary>
        /// Only Label is set here, so none of the linked setters run during construction.
        /// </summary>
        public StiDateTimeBoxElement()
        {
            this.Label = StiLocalization.Get("Components", "StiDateTimeBox");
        }
    }
}
