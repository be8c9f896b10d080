/*
 * Adds an initial value to the selection element it extends. The value is stored as a string in
 * the base property store, with an empty-string default from the static defaultValues table.
 * Saving writes the inherited data first and then InitialValue under its nameof key. Loading reads
 * InitialValue first and then passes the same object to the base loader.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiSingleSelectionElement : StiSelectionElement
    {
        #region IStiElement.Methods
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.InitialValue), this.InitialValue,
                (string)defaultValues[nameof(this.InitialValue)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Only the InitialValue key is handled here. All other names are left for
            // base.LoadFromSerializedObject, which receives the full object after the loop.
            foreach (string name in objectToLoadFrom.PropertyNames)
            {
                switch (name)
                {
                    case nameof(this.InitialValue):
                        this.InitialValue = objectToLoadFrom.ReadAsString(name);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            var clone = (StiSingleSelectionElement)base.Clone();
            return clone;
        }

        #endregion

        #region Properties
        [StiPropertyLabelKey("InitialValue")]
        public string InitialValue
        {
            get
            {
                return (string) GetPropertyOrDefault(defaultValues, nameof(this.InitialValue));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.InitialValue));
            }
        }
        #endregion

        #region Default values
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>()
        {
            { nameof(InitialValue), string.Empty }
        };
        #endregion

        #region Constructor
        /// <summary>
        /// The label is taken from localization under the Components group, so a new element starts
        /// with the localized component name.
        /// </summary>
        public StiSingleSelectionElement()
        {
            Label = StiLocalization.Get("Components", "StiSingleSelection");
        }
        #endregion
    }
}
