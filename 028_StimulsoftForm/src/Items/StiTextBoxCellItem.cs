namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using Stimulsoft.Form.Components;

/// <summary>
/// A cell with a text box.
/// </summary>
public sealed class StiTextBoxCellItem : StiFormItem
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
        objectToSaveInto.WriteString("Text", this.Text);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Unknown names are skipped, and a missing "Text" leaves the empty default.
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "Text":
                    this.Text = objectToLoadFrom.ReadAsString(propName);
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
    /// Text value.
    /// </summary>
    public string Text
    {
        get => Component<StiTextBoxComponent>().Text;
        set => Component<StiTextBoxComponent>().Text = value;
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
    /// Create a new readonly instance of the component <see cref="StiTextBoxCellItem"/>.
    /// </summary>
    public StiTextBoxCellItem()
    {
        // A new cell starts with empty text and is named "TextBox".
        Register(new StiTextBoxComponent(string.Empty));
        Register(new StiNameComponent("TextBox"));
        Register(new StiParentComponent());
    }
}
