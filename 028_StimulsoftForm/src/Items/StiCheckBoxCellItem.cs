/*
 * A check box cell as a form item: IsChecked is stored as IsSelected of a StiSelectableComponent,
 * and Name lives in a StiNameComponent that starts as "CheckBox". Both are saved and loaded by
 * property name.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public sealed class StiCheckBoxCellItem : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
         
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            
            objectToSaveInto.WriteString(nameof(Name), Name);
            
            objectToSaveInto.WriteBool(nameof(IsChecked), IsChecked);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Names that match neither case are skipped, so an absent key leaves the constructor
            // default (false or "CheckBox") in place.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(IsChecked):
                    {
                        IsChecked = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    }

                    case nameof(Name):
                    {
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    }
                }
            }
            
            // The base load runs after this item's own properties are set, which is the reverse of
            // the order the save uses.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        
        public bool IsChecked
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }

        public string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public StiCheckBoxCellItem()
        {
            // Components are registered only here because Register accepts calls from a
            // constructor only.
            Register(new StiSelectableComponent(false));
            Register(new StiNameComponent("CheckBox"));
            Register(new StiParentComponent());
        }
    }
}
