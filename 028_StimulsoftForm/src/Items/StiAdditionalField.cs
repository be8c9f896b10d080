/*
 * Holds one key/value pair as a form item: both strings live in a StiAdditionalFieldComponent, and
 * the Key and Value properties read and write through it. Saving and loading move the two strings
 * by property name.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public sealed class StiAdditionalField : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            // This runs after the base save, so it acts on whatever the base wrote under
            // TypeIdPropertyName, before this item's own fields are added.
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            
            // The keys are the property names taken with nameof. Renaming Key or Value changes the
            // saved key, and data stored under the old name is then skipped on load.
            objectToSaveInto.WriteString(nameof(Key), Key);
            objectToSaveInto.WriteString(nameof(Value), Value);
        }
        
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);

            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(this.Key):
                        this.Key = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(this.Value):
                        this.Value = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }
        }

        public string Key
        {
            get => Component<StiAdditionalFieldComponent>().Key;
            set => Component<StiAdditionalFieldComponent>().Key = value;
        }

        public string Value
        {
            get => Component<StiAdditionalFieldComponent>().Value;
            set => Component<StiAdditionalFieldComponent>().Value = value;
        }

        public StiAdditionalField()
        {
            Register(new StiAdditionalFieldComponent("", ""));
            Register(new StiParentComponent());
        }
    }
}
