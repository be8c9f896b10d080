namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using Stimulsoft.Form.Components;

/// <summary>
/// A cell with a radiobutton.
/// </summary>
public sealed class StiRadioButtonCellItem : StiFormItem
{
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        // The type id is dropped after the base writes, so a cell is stored without one. Only the
        // checked state is written here.
        base.SaveToSerializedObject(objectToSaveInto);
        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        objectToSaveInto.WriteBool("IsChecked", this.IsChecked);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Only "IsChecked" is read here; any other name is left to the base or ignored.
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "IsChecked":
                    this.IsChecked = objectToLoadFrom.ReadAsBool(propName);
                    break;
            }
        }

        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    /// <summary>
    /// Is the cell checked.
    /// </summary>
    public bool IsChecked
    {
        get => Component<StiSelectableComponent>().IsSelected;
        set => Component<StiSelectableComponent>().IsSelected = value;
    }
    
    /// <summary>
    /// Create a new readonly instance of the component <see cref="StiRadioButtonCellItem"/>.
    /// </summary>
    public StiRadioButtonCellItem()
    {
        // A new cell starts unchecked. This cell has no name component.
        Register(new StiSelectableComponent(false));
        Register(new StiParentComponent());
    }
}
