/*
 * Defines a list box element: background, required flag, initial selections, tooltip, option text
 * and a multiple-selection flag. Every property reads and writes the base element's property store
 * with a static table of defaults. Saving writes the base properties first and then each property
 * together with its table default. Loading handles this element's six names from the serialized
 * object before it hands that object to the base class. Options is a single string, and its
 * default joins three localized entries with Environment.NewLine.
 */
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Elements
{
    public class StiListBoxElement : Base.StiElement
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // Every default is unboxed to the exact property type. Changing an entry's type in
            // defaultValues without changing the matching cast here throws at save time.
            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(Required), Required, (bool)defaultValues[nameof(Required)]);
            // The default compared against is the shared empty StiImmutableList, not a fresh list.
            objectToSaveInto.WriteListOfStringsIfNotDefault(nameof(InitialValue), InitialValue, (StiImmutableList<string>)defaultValues[nameof(InitialValue)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Tooltip), Tooltip, (string)defaultValues[nameof(Tooltip)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Options), Options, (string)defaultValues[nameof(Options)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(MultipleSelections), MultipleSelections, (bool)defaultValues[nameof(MultipleSelections)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            // The order of assignments follows the order of PropertyNames. Names not listed in the
            // switch are ignored here.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(InitialValue):
                        // The plain list of strings from the serialized object is turned into an
                        // StiImmutableList by adding it to the empty list. This matches the type
                        // the InitialValue getter casts to.
                        InitialValue = StiImmutableList<string>.Empty.AddRange(objectToLoadFrom.ReadAsListOfStrings(propertyName));
                        break;
                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Options):
                        Options = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(MultipleSelections):
                        MultipleSelections = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }

            // Base properties are loaded after this element's own properties.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // The cast throws InvalidCastException if the base clone has a different runtime type.
            return (StiListBoxElement)base.Clone();
        }

        /// <summary>
        /// The table is initialized once per type. The Options default therefore uses the
        /// localization in effect at that moment, and later language changes do not alter it. As an
        /// example, the entries "First", "Second" and "Third" resolve through the "PropertyMain"
        /// group and become one string with a line break between each pair.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Background), Color.White },
            {nameof(Required), false },
            {nameof(InitialValue), StiImmutableList<string>.Empty },
            {nameof(Tooltip), string.Empty },
            {nameof(Options), $"{StiLocalization.Get("PropertyMain", "First")}{Environment.NewLine}{StiLocalization.Get("PropertyMain", "Second")}{Environment.NewLine}{StiLocalization.Get("PropertyMain", "Third")}" },
            {nameof(MultipleSelections), false }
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
        /// Gets or sets a list of initial values.
        /// </summary>
        [StiPropertyLabelKey(nameof(InitialValue))]
        public StiImmutableList<string> InitialValue
        {
            get
            {
                // The cast requires the stored value to be an StiImmutableList<string>, which is
                // why the load step converts the list first.
                return (StiImmutableList<string>)GetPropertyOrDefault(defaultValues);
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
        /// Gets or sets available values for user selection.
        /// </summary>
        [StiPropertyLabelKey(nameof(Options))]
        public string Options
        {
            get
            {
                // Options keep all choices in one string, and the default puts one choice per
                // line.
                return (string)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets a flag of multiple selection.
        /// </summary>
        [StiPropertyLabelKey(nameof(MultipleSelections))]
        public bool MultipleSelections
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

        public StiListBoxElement()
        {
            // New list boxes take their label from the localized "StiListBox" name in the
            // "Components" group.
            Label = StiLocalization.Get("Components", "StiListBox");
        }
    }
}
