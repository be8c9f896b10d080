/*
 * A text element whose Text and Background are kept in the base property store, with defaultValues
 * passed to each getter and setter. They are written after the base fields and read before the
 * base loads.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiLabelElement : StiElement
    {
        #region Save

        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteStringIfNotDefault("Text", Text, (string)defaultValues["Text"]);
            objectToSaveInto.WriteColorIfNotDefault("Background", Background, (Color)defaultValues["Background"]);
        }
        #endregion

        #region Load

        /// <summary>
        /// Own properties are read first and the base last; unknown or absent names leave values
        /// unchanged.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Text":
                        Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "Background":
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);

        }

        #endregion

        #region Properties

        #region Appearance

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

        /// <summary>
        /// Shown under the BackColor label key, while the property and its serialized name are
        /// Background.
        /// </summary>
        [StiPropertyLabelKey("BackColor")]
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

        #endregion

        #region Defaults

        /// <summary>
        /// Text defaults to the localized label caption, fixed when the type is initialized.
        /// Background defaults to transparent, unlike the white default of the check-box, combo-box
        /// and date-time elements.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            { "Text", StiLocalization.Get("Components", "StiLabel") },
            { "Background",  Color.Transparent  }
        };
        #endregion

        #region Methods

        /// <summary>
        /// The two properties are a string and a Color, so base.Clone leaves nothing here to
        /// deep-copy.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiLabelElement) base.Clone();
            return clone;
        }
        #endregion
        /// <summary>
        /// Label is set to an empty string here, whereas the other elements use a localized
        /// caption.
        /// </summary>
        public StiLabelElement()
        {
            this.Label = string.Empty;
        }
    }
}
