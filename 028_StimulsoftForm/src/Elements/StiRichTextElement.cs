/*
 * Stores the settings of a rich-text form element in the base element's property store: two
 * strings and a horizontal alignment, with fallback values in the static defaultValues table.
 * SaveToSerializedObject writes the base data first and then each of the three properties.
 * LoadFromSerializedObject reads the three properties before passing the same object to the base
 * loader. Every serialized key comes from nameof, so the names written on save are the same
 * strings matched on load.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Elements.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiRichTextElement : StiElement
    {
        #region IStiElement.Methods
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            // Each key comes from nameof, so renaming a property changes the serialized name, and
            // previously saved data would then no longer match the load switch. The default passed
            // in is cast from defaultValues, which must hold an entry of the matching type for
            // every property written here.
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Text), this.Text, (string)defaultValues[nameof(this.Text)]);

            objectToSaveInto.WriteStringIfNotDefault(nameof(this.TextString), this.TextString,
                (string)defaultValues[nameof(this.TextString)]);

            objectToSaveInto.WriteEnumIfNotDefault(nameof(this.TextHorizontalAlignment), this.TextHorizontalAlignment,
                (StiTextHorAlignment)defaultValues[nameof(this.TextHorizontalAlignment)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (string name in objectToLoadFrom.PropertyNames)
            {
                // Names that match none of the cases are skipped in this loop and left for the
                // base loader called after it.
                switch (name)
                {
                    case nameof(this.Text):
                        this.Text = objectToLoadFrom.ReadAsString(name);
                        break;

                    case nameof(this.TextString):
                        this.TextString = objectToLoadFrom.ReadAsString(name);
                        break;

                    case nameof(this.TextHorizontalAlignment):
                        this.TextHorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiTextHorAlignment>(name);
                        break;
                }

            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            var clone = (StiRichTextElement)base.Clone();
            return clone;
        }

        #endregion

        #region Properties

        public string Text
        {
            get
            {
                return (string) GetPropertyOrDefault(defaultValues, nameof(this.Text));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.Text));
            }
        }

        public string TextString
        {
            get
            {
                return (string)GetPropertyOrDefault(defaultValues, nameof(this.TextString));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.TextString));
            }
        }
        
        public StiTextHorAlignment TextHorizontalAlignment
        {
            get
            {
                return (StiTextHorAlignment)GetPropertyOrDefault(defaultValues, nameof(TextHorizontalAlignment));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(TextHorizontalAlignment));
            }
        }

        #endregion

        #region Constructor

        public StiRichTextElement()
        {
            Label = string.Empty;
            // All four padding sides are set to zero, so the element has no inner spacing by
            // default.
            ElementPadding = new StiPadding(decimal.Zero,decimal.Zero,decimal.Zero,decimal.Zero);
        }

        #endregion

        #region Default values
        /// <summary>
        /// Holds one default per property, keyed by the same nameof strings that the getters,
        /// setters and save calls use. A missing key would make the indexer in
        /// SaveToSerializedObject throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>()
        {
            { nameof(Text), string.Empty },
            { nameof(TextString), string.Empty },
            { nameof(TextHorizontalAlignment), StiTextHorAlignment.Left }
        };
        #endregion
    }
}
