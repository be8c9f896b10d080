namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using System.Collections.Generic;
using Stimulsoft.Form.Components;

/// <summary>
/// A column with CheckBoxes.
/// </summary>
public sealed class StiCheckBoxColumnItem : StiColumnItem
{
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);
        
        // Cells are written as a nested list of form objects under "Cells".
        objectToSaveInto.WriteListOfStiFormObjects("Cells", this.Cells);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "Cells":
                    // The clear and re-add run inside one change scope, so the whole list is
                    // replaced as a single change. If "Cells" is absent, the existing cells are
                    // kept.
                    using (GetSingleChange())
                    {
                        Cells.Clear();
                        var cells = objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiCheckBoxCellItem>(propName);
                        foreach (var cell in cells)
                            Cells.Add(cell);
                    }

                    break;
            }
        }

        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    /// <summary>
    /// Cells of the column.
    /// </summary>
    public IList<StiCheckBoxCellItem> Cells => Component<StiItemListComponent<StiCheckBoxCellItem>>();
    
    /// <summary>
    /// Count of cells in the column.
    /// </summary>
    internal override int CellCount => Cells.Count;
    
    /// <summary>
    /// A new row gets an unchecked cell at the same index, which keeps this column's row count
    /// equal to the other columns.
    /// </summary>
    internal override void InsertCellAt(int rowIndex) => Cells.Insert(rowIndex, new StiCheckBoxCellItem());
    internal override void RemoveCellAt(int rowIndex) => Cells.RemoveAt(rowIndex);
    
    /// <summary>
    /// Create a new readonly instance of the component <see cref="StiCheckBoxColumnItem"/>.
    /// </summary>
    public StiCheckBoxColumnItem()
    {
        // Composition
        Register(new StiItemListComponent<StiCheckBoxCellItem>(this, "Cells"));
    }
}
