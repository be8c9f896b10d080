/*
 * Defines a selection element that adds a list of initially chosen values to what
 * StiSelectionElement already carries. Saving runs the base class first and then writes
 * InitialValues with its empty default. Loading reads InitialValues from the serialized object and
 * then calls the base class with the same object.
 */
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;

namespace Stimulsoft.Form.Elements
{
    public class StiMultipleSelectionElement : Base.StiSelectionElement
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStringsIfNotDefault(nameof(InitialValues), InitialValues, (StiImmutableList<string>)defaultValues[nameof(InitialValues)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(InitialValues):
                        // Wrapping the read strings in an StiImmutableList gives the getter the
                        // exact type its cast expects.
                        InitialValues = StiImmutableList<string>.Empty.AddRange(objectToLoadFrom.ReadAsListOfStrings(propertyName));
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            return (StiMultipleSelectionElement)base.Clone();
        }

        /// <summary>
        /// The only entry is the shared empty list, so an element that has never been assigned
        /// reports no initial values.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(InitialValues), StiImmutableList<string>.Empty }
        };

        /// <summary>
        /// Gets or sets a list of initial values.
        /// </summary>
        [StiPropertyLabelKey(nameof(InitialValues))]
        public StiImmutableList<string> InitialValues
        {
            get
            {
                return (StiImmutableList<string>)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        public StiMultipleSelectionElement()
        {
            // The label comes from the localized "StiMultipleSelection" component name.
            Label = StiLocalization.Get("Components", "StiMultipleSelection");
        }
    }
}
