/*
 * A check-box element that keeps six settings (background and check colors, text, required flag,
 * initial state and tooltip) in the base property store, passing the static defaultValues table to
 * every GetPropertyOrDefault and SetPropertyTo call. Saving first lets the base write its fields,
 * then hands each setting with its table default to the WriteXIfNotDefault helpers. Loading also
 * runs the base first, then assigns only the names found in the serialized object. The constructor
 * sets the inherited Label to the same localized text used as the default Text.
 */
using Stimulsoft.Form.Serialization;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;

namespace Stimulsoft.Form.Elements
{
    public class StiCheckBoxElement : StiElement
    {
        #region Save

        /// <summary>
        /// The casts on defaultValues entries must match the types stored in the table: a key
        /// missing from the table throws KeyNotFoundException here, and an entry of another type
        /// throws InvalidCastException.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteColorIfNotDefault("Background", Background, (Color)defaultValues["Background"]);
            objectToSaveInto.WriteColorIfNotDefault("CheckColor", CheckColor, (Color)defaultValues["CheckColor"]);
            objectToSaveInto.WriteStringIfNotDefault("Text", Text, (string)defaultValues["Text"]);
            objectToSaveInto.WriteBoolIfNotDefault("Required", Required, (bool)defaultValues["Required"]);
            objectToSaveInto.WriteBoolIfNotDefault("InitialState", InitialState, (bool)defaultValues["InitialState"]);
            objectToSaveInto.WriteStringIfNotDefault("Tooltip", Tooltip, (string)defaultValues["Tooltip"]);
        }

        #endregion

        #region Load

        /// <summary>
        /// Base state is read before this element's own properties, the reverse of the combo-box,
        /// date-time, image, label and form elements. Names not in the switch are skipped, and a
        /// property whose name is absent from the input keeps its current value.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);

            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Background":
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case "CheckColor":
                        CheckColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case "Text":
                        Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Required":
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "InitialState":
                        InitialState = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "Tooltip":
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }
        }

        #endregion

        #region Properties

        #region Appearance

        /// <summary>
        /// Gets or sets the Background of this CheckBox.
        /// </summary>
        [StiPropertyLabelKey("BackColor")]
        public Color Background
        {
            // All six properties follow this pattern: the getter casts the object it gets back to
            // the property type, so the entry under the same key in defaultValues must have
            // exactly that type.
            get
            {
                return (Color)GetPropertyOrDefault(defaultValues, "Background");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Background");
            }
        }

        /// <summary>
        /// Gets or sets the Check Color of this CheckBox.
        /// </summary>
        [StiPropertyLabelKey("CheckColor")]
        public Color CheckColor
        {
            get
            {
                return (Color)GetPropertyOrDefault(defaultValues, "CheckColor");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "CheckColor");
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the Text of this CheckBox.
        /// </summary>
        [StiPropertyLabelKey("Text")]
        public string Text
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, "Text");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "Text");
            }
        }
        #endregion

        #region Options

        /// <summary>
        ///  Gets or sets value that indicates whether a filling value of CheckBox is mandatory.
        /// </summary>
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

        /// <summary>
        /// Gets or sets value that indicates the initial state of the CheckBox.
        /// </summary>
        [StiPropertyLabelKey("InitialState")]
        public bool InitialState
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "InitialState");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "InitialState");
            }
        }

        /// <summary>
        /// Gets or sets the Tooltip of this CheckBox.
        /// </summary>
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

        #endregion
        #endregion

        #region Defaults

        /// <summary>
        /// One table is shared by all instances. Because it is static readonly, the localized Text
        /// default is looked up once, when the type is initialized, so a later language switch does
        /// not change it; the constructor's Label lookup, by contrast, runs for each new instance.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            { "Background", Color.White },
            { "CheckColor", Color.Black },
            { "Text", StiLocalization.Get("Components", "StiCheckBox") },
            { "Required", false },
            { "InitialState", false },
            { "Tooltip", string.Empty }        
        };

        #endregion

        #region Methods

        /// <summary>
        /// Nothing beyond base.Clone is copied, because every property here is a Color, bool or
        /// string, and none of these needs a deep copy.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiCheckBoxElement)base.Clone();
            return clone;
        }

        #endregion

        /// <summary>
        /// Label and the default Text use the same localization key, so a fresh check box starts
        /// with the same caption in both.
        /// </summary>
        public StiCheckBoxElement()
        {
            this.Label = StiLocalization.Get("Components", "StiCheckBox");
        }
    }
}
