namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using Stimulsoft.Form.Components;

/// <summary>
/// A cell with a dropdown list.
/// </summary>
public sealed class StiComboBoxCellItem : StiFormItem
{
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        // The base writes its own properties first; the type id it adds is then dropped, so a cell
        // is stored without one.
        base.SaveToSerializedObject(objectToSaveInto);
        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        objectToSaveInto.WriteString("Name", this.Name);
        objectToSaveInto.WriteInt("SelectedIndex", this.SelectedIndex);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Unknown property names are ignored, and any property that is missing keeps its
        // constructor default.
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "SelectedIndex":
                    this.SelectedIndex = objectToLoadFrom.ReadAsInt(propName);
                    break;
                case "Name":
                    this.Name = objectToLoadFrom.ReadAsString(propName);
                    break;
            }
        }

        // The base loads after this item's own properties are read.
        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    /// <summary>
    /// Item name.
    /// </summary>
    public string Name
    {
        get => Component<StiNameComponent>().Name;
        set => Component<StiNameComponent>().Name = value;
    }

    /// <summary>
    /// The selected item of the dropdown.
    /// </summary>
    public int SelectedIndex
    {
        get => Component<StiIntValueComponent>().Value;
        set => Component<StiIntValueComponent>().Value = value;
    }

    /// <summary>
    /// Create a new readonly instance of the component <see cref="StiComboBoxCellItem"/>.
    /// </summary>
    public StiComboBoxCellItem()
    {
        // -1 means no option is selected. The column's option handlers keep this index in step
        // with its option list.
        Register(new StiIntValueComponent(-1));
        Register(new StiNameComponent("ComboBox"));
        Register(new StiParentComponent());
    }
}
