namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using Stimulsoft.Form.Components;

/// <summary>
/// A cell with a number.
/// </summary>
public sealed class StiNumberBoxCellItem : StiFormItem
{
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        // The base writes first; the type id is then dropped, so a cell is stored without one.
        base.SaveToSerializedObject(objectToSaveInto);
        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        objectToSaveInto.WriteString("Name", this.Name);
        objectToSaveInto.WriteDecimal("Number", this.Number);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Unknown names are skipped, and a missing "Number" leaves the value at 0.
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "Number":
                    this.Number = objectToLoadFrom.ReadAsDecimal(propName);
                    break;
                case "Name":
                    this.Name = objectToLoadFrom.ReadAsString(propName);
                    break;
            }
        }

        // The base loads after the cell's own properties are read.
        base.LoadFromSerializedObject(objectToLoadFrom);
    }
    
    /// <summary>
    /// Number.
    /// </summary>
    public decimal Number
    {
        get => Component<StiNumberBoxComponent>().Number;
        set => Component<StiNumberBoxComponent>().Number = value;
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
    /// Create a new readonly instance of the component <see cref="StiNumberBoxCellItem"/>.
    /// </summary>
    public StiNumberBoxCellItem()
    {
        // A new cell starts at zero and is named "NumberBox".
        Register(new StiNumberBoxComponent(0.0M));
        Register(new StiNameComponent("NumberBox"));
        Register(new StiParentComponent());
    }
}
