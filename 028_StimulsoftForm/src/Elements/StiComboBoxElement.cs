/*
 * A combo-box element that keeps seven settings (background, required flag, initial value,
 * tooltip, placeholder, option list and an editable flag) in the base property store, with the
 * static defaultValues table passed to every getter and setter. Save writes the base fields first
 * and then each setting with its table default. Load assigns the recognised names first and calls
 * the base last. The option list is a single string whose default holds three localized entries
 * separated by Environment.NewLine.
 */
using Stimulsoft.Form.Serialization;

using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;

namespace Stimulsoft.Form.Elements
{
    public class StiComboBoxElement : StiElement
    {
        #region Save

        /// <summary>
        /// Each cast reads its default from defaultValues, so the table needs an entry of the
        /// matching type for every key written here; otherwise the indexer or the cast throws.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteColorIfNotDefault("Background", this.Background, (Color)defaultValues["Background"]);
            objectToSaveInto.WriteBoolIfNotDefault("Required", Required, (bool)defaultValues["Required"]);
            objectToSaveInto.WriteStringIfNotDefault("InitialValue", InitialValue, (string)defaultValues["InitialValue"]);
            objectToSaveInto.WriteStringIfNotDefault("Tooltip", Tooltip, (string)defaultValues["Tooltip"]);
            objectToSaveInto.WriteStringIfNotDefault("Placeholder", Placeholder, (string)defaultValues["Placeholder"]);
            objectToSaveInto.WriteStringIfNotDefault("Options", Options, (string)defaultValues["Options"]);
            objectToSaveInto.WriteBoolIfNotDefault("Editable", Editable, (bool)defaultValues["Editable"]);
        }

        #endregion

        #region Load

        /// <summary>
        /// Own properties are assigned before the base loads its fields. Names outside the switch
        /// are ignored, and absent names leave the property unchanged.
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
                    case "InitialValue":
                        InitialValue = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Tooltip":
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Placeholder":
                        Placeholder = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Options":
                        Options = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Editable":
                        Editable = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
            // Base fields load after the switch, so moving this call above the loop would change
            // the order in which the base and the setters above run.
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
        #endregion

        #region Data

        [StiPropertyLabelKey("InitialValue")]
        public string InitialValue
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, "InitialValue");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "InitialValue");
            }
        }
        #endregion

        #region Misc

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

        /// <summary>
        /// Placeholder has no StiPropertyLabelKey attribute, unlike the other properties here, but
        /// it is saved and loaded the same way.
        /// </summary>
        public string Placeholder
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, "Placeholder");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Placeholder");
            }
        }
        #endregion

        #region ListOfItems

        /// <summary>
        /// Options keeps every item in one string rather than a list. The default puts three
        /// localized entries on separate lines joined by Environment.NewLine, which is CR LF on
        /// Windows and LF on Unix-like systems.
        /// </summary>
        [StiPropertyLabelKey("Options")]
        public string Options
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, "Options");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Options");
            }
        }

        [StiPropertyLabelKey("Editable")]
        public bool Editable
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "Editable");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Editable");
            }
        }
        #endregion
        #endregion


        #region Defaults

        /// <summary>
        /// Built once at type initialization, so the localized Options entries reflect the language
        /// active at that moment. InitialValue, Tooltip and Placeholder default to empty strings,
        /// Background to white, and both flags to false.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            { "Background", Color.White },
            { "Required", false },
            { "InitialValue", string.Empty },
            { "Tooltip", string.Empty },
            { "Placeholder", string.Empty },
            { "Options",  StiLocalization.Get("PropertyMain", "First") + Environment.NewLine + StiLocalization.Get("PropertyMain", "Second") + Environment.NewLine + StiLocalization.Get("PropertyMain", "Third")},
            { "Editable", false }
        };
        #endregion

        #region Methods

        /// <summary>
        /// Every property is a value type or a string, so base.Clone alone leaves nothing here to
        /// deep-copy.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiComboBoxElement)base.Clone();
            return clone;
        }
        #endregion

        /// <summary>
        /// Label is set for each instance from the localization key for a combo box, whereas the
        /// defaults are fixed when the type is first used.
        /// </summary>
        public StiComboBoxElement()
        {
            this.Label = StiLocalization.Get("Components", "StiComboBox");
        }
    }
}
