/*
 * Holds a text-box column whose only state beyond the base column is its list of cells, kept in an
 * item list component. Saving writes the base data and then the cells. Loading replaces the cells
 * when a "Cells" key is present and then runs the base load. InsertCellAt and RemoveCellAt add a
 * default cell or drop one at a row index.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items;

public sealed class StiTextBoxColumnItem : StiColumnItem
{
    public IList<StiTextBoxCellItem> Cells => Component<StiItemListComponent<StiTextBoxCellItem>>();

    internal override int CellCount => Cells.Count;

    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);
        objectToSaveInto.WriteListOfStiFormObjects(nameof(Cells), Cells);
    }

    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        foreach (string propertyName in objectToLoadFrom.PropertyNames)
        {
            switch (propertyName)
            {
                case nameof(Cells):
                    using (GetSingleChange())
                    {
                        // Clearing first means the loaded cells replace the current ones, and this
                        // happens inside the scope from GetSingleChange.
                        Cells.Clear();

                        var loadedCells = objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiTextBoxCellItem>(propertyName);

                        foreach (StiTextBoxCellItem cell in loadedCells)
                            Cells.Add(cell);
                    }
                    break;
            }
        }

        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    /// <summary>
    /// Inserted cells are always default-constructed StiTextBoxCellItem instances.
    /// </summary>
    internal override void InsertCellAt(int rowIndex) => Cells.Insert(rowIndex, new StiTextBoxCellItem());

    internal override void RemoveCellAt(int rowIndex) => Cells.RemoveAt(rowIndex);

    public StiTextBoxColumnItem()
    {
        Register(new StiItemListComponent<StiTextBoxCellItem>(this, nameof(Cells)));
    }
}
