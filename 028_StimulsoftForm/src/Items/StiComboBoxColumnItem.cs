/*
 * Keeps a table column of dropdown cells whose SelectedIndex values point into one shared list of
 * option strings. The option handlers renumber every cell's selection so it stays on the same text
 * when options are inserted or removed. The constructor and Clone both wire these handlers.
 * Loading gathers both lists before applying them together.
 */
namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using System.Collections.Generic;

using System.Linq;
using Stimulsoft.Form.Components;

/// <summary>
/// A column with dropdowns.
/// </summary>
public sealed class StiComboBoxColumnItem : StiColumnItem
{
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);
        
        objectToSaveInto.WriteListOfStrings("ComboBoxOptions", this.ComboBoxOptions);
        objectToSaveInto.WriteListOfStiFormObjects("Cells", this.Cells);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Both lists are held until the loop ends so they can be applied in a fixed order,
        // whatever order the property names arrive in.
        IEnumerable<string>? options = null;
        IEnumerable<StiComboBoxCellItem>? cells = null;
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "ComboBoxOptions":
                    options = objectToLoadFrom.ReadAsListOfStrings(propName);
                    break;
                case "Cells":
                    cells = objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiComboBoxCellItem>(propName);
                    break;
            }
        }

        using (GetSingleChange())
        {
            // Cells are emptied before the options are refilled, so the option handlers have no
            // cells to renumber and the loaded cells keep their stored SelectedIndex.
            ComboBoxOptions.Clear();
            Cells.Clear();
            
            if (options != null)
                foreach (var option in options)
                    ComboBoxOptions.Add(option);
            if (cells != null)
                foreach (var cell in cells)
                    Cells.Add(cell);
        }
        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    public override object Clone()
    {
        var clone = (StiComboBoxColumnItem)base.Clone();
        // Hooks the clone's own option list to the clone's handlers, so option edits on the copy
        // renumber the copy's cells.
        var options = clone.Component<StiValueListComponent<string>>();
        options.ItemAdded += clone.OnOptionAdd;
        options.ItemRemoved += clone.OnOptionRemove;
        return clone;
    }

    /// <summary>
    /// Dropdown list's options.
    /// </summary>
    public IList<string> ComboBoxOptions => Component<StiValueListComponent<string>>();

    /// <summary>
    /// Cells of the column.
    /// </summary>
    public IList<StiComboBoxCellItem> Cells => Component<StiItemListComponent<StiComboBoxCellItem>>();
    
    /// <summary>
    /// Count of cells in the column.
    /// </summary>
    internal override int CellCount => Cells.Count;
    
    /// <summary>
    /// New rows start with no selection, since a new cell's SelectedIndex is -1.
    /// </summary>
    internal override void InsertCellAt(int rowIndex) => Cells.Insert(rowIndex, new StiComboBoxCellItem());
    internal override void RemoveCellAt(int rowIndex) => Cells.RemoveAt(rowIndex);

    /// <summary>
    /// An option inserted at index pushes every selection at or above it up by one; with options A,
    /// B, C and a cell on 1 (B), inserting at 0 moves the cell to 2, still B.
    /// </summary>
    private void OnOptionAdd(string optionText, int index)
    {
        foreach (var cell in Cells.Where(cell => cell.SelectedIndex >= index))
            cell.SelectedIndex++;
    }
                                                                                                  
    /// <summary>
    /// Removing the selected option resets the cell to -1, the cell's unselected default, and
    /// selections above it drop by one: removing index 1 from A, B, C turns 1 into -1 and 2 into 1.
    /// </summary>
    private void OnOptionRemove(string optionText, int index)
    {
        foreach (var cell in Cells)
            if (cell.SelectedIndex == index)
                cell.SelectedIndex = -1;
            else if (cell.SelectedIndex > index)
                cell.SelectedIndex--;
    }
    
    /// <summary>
    /// Create a new readonly instance of the component <see cref="StiComboBoxColumnItem"/>.
    /// </summary>
    public StiComboBoxColumnItem()
    {
        // Composition
        var options = new StiValueListComponent<string>(nameof(ComboBoxOptions));
        Register(options);
        options.ItemAdded += OnOptionAdd;
        options.ItemRemoved += OnOptionRemove;
        Register(new StiItemListComponent<StiComboBoxCellItem>(this, "Cells"));
    }
}
