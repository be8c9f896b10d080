/*
 * An image element with a required flag, tooltip, aspect-ratio flag and a background image held as
 * raw bytes, all kept in the base property store with the static defaultValues table as fallback.
 * Saving writes the base fields first, then each setting with its default. Loading assigns the
 * recognised names and then loads the base. Clone gives the copy its own image array.
 */
using Stimulsoft.Form.Serialization;
using System.Collections.Generic;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;

namespace Stimulsoft.Form.Elements
{
    public class StiImageElement : StiElement
    {
        #region Save

        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteBoolIfNotDefault("Required", Required, (bool)defaultValues["Required"]);
            objectToSaveInto.WriteStringIfNotDefault("Tooltip", Tooltip, (string)defaultValues["Tooltip"]);
            objectToSaveInto.WriteBoolIfNotDefault("PreserveAspectRatio", PreserveAspectRatio, (bool)defaultValues["PreserveAspectRatio"]);
            // The image default in the table is null, so the byte-array write receives null as the
            // value to compare against.
            objectToSaveInto.WriteByteArrayIfNotDefault("BackgroundImage", BackgroundImage, (byte[])defaultValues["BackgroundImage"]);
        }

        #endregion

        #region Load

        /// <summary>
        /// Absent names keep their current values and unknown names are ignored; the base loads
        /// after these properties.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Required":
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "Tooltip":
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case "PreserveAspectRatio":
                        PreserveAspectRatio = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case "BackgroundImage":
                        BackgroundImage = objectToLoadFrom.ReadAsByteArray(propertyName);
                        break;
                        
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #endregion

        #region Properties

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

        #region Data

        [StiPropertyLabelKey("PreserveAspectRatio")]
        public bool PreserveAspectRatio
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues, "PreserveAspectRatio");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "PreserveAspectRatio");
            }
        }

        public byte[] BackgroundImage
        {
            get
            {
                return (byte[])GetPropertyOrDefault(defaultValues, "BackgroundImage");
            }
            set
            {
                SetPropertyTo(value, defaultValues, "BackgroundImage");
            }
        }
        #endregion

        #endregion

        #region Defaults

        /// <summary>
        /// PreserveAspectRatio is the only flag here that defaults to true. The BackgroundImage key
        /// is present with a null value, so the save cast finds it and yields null instead of
        /// throwing.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            { "Required", false },
            { "Tooltip", string.Empty },
            { "PreserveAspectRatio", true },
            { "BackgroundImage", null }
        };

        #endregion

        #region Methods

        public override object Clone()
        {
            var clone = (StiImageElement)base.Clone();
            // Array.Clone copies the bytes into a new array, so the clone gets its own buffer. The
            // null-conditional operator leaves an absent image as null.
            clone.BackgroundImage = (byte[])BackgroundImage?.Clone();
            return clone;
        }

        #endregion
        /// <summary>
        /// Label comes from the localization key for an image.
        /// </summary>
        public StiImageElement()
        {
            this.Label = StiLocalization.Get("Components", "StiImage");
        }
    }
}
