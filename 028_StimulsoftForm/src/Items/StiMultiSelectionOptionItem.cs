using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    /// <summary>
    /// An option of a multiple selection: a named check box with its text. The name gives the
    /// option its own field ("Selection.Option1") in an exported PDF.
    /// </summary>
    public sealed class StiMultiSelectionOptionItem : StiFormItem
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Text), Text);
            objectToSaveInto.WriteBool(nameof(IsSelected), IsSelected);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Text):
                        Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(IsSelected):
                        IsSelected = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Properties
        public string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public string Text
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        public bool IsSelected
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }
        #endregion

        #region Constructors
        public StiMultiSelectionOptionItem()
        {
            Register(new StiNameComponent("Option"));
            Register(new StiTextComponent(string.Empty));
            Register(new StiSelectableComponent(false));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
