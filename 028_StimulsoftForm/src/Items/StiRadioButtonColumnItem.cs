/*
 * Holds a radio-button column whose cells are kept in an item list component, next to a Name held
 * in a name component that defaults to "SingleSelection". Saving writes the base data, then Name,
 * then the cells. Loading replaces the cells and the name only for keys that are present and calls
 * the base load last. InsertCellAt and RemoveCellAt add a default cell or remove one at a row
 * index.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items;

public sealed class StiRadioButtonColumnItem : StiColumnItem
{
    /// <summary>
    /// Edits made through the returned list change the column's stored cells directly.
    /// </summary>
    public IList<StiRadioButtonCellItem> Cells => Component<StiItemListComponent<StiRadioButtonCellItem>>();

    internal override int CellCount => Cells.Count;

    public string Name
    {
        get => Component<StiNameComponent>().Name;
        set => Component<StiNameComponent>().Name = value;
    }

    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);

        objectToSaveInto.WriteString(nameof(Name), Name);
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
                        // The clear comes first so the loaded cells replace the current ones
                        // instead of adding to them.
                        Cells.Clear();

                        var loadedCells = objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiRadioButtonCellItem>(propertyName);

                        foreach (StiRadioButtonCellItem cell in loadedCells)
                            Cells.Add(cell);
                    }
                    break;

                case nameof(Name):
                    Name = objectToLoadFrom.ReadAsString(propertyName);
                    break;
            }
        }

        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    internal override void InsertCellAt(int rowIndex) => Cells.Insert(rowIndex, new StiRadioButtonCellItem());

    internal override void RemoveCellAt(int rowIndex) => Cells.RemoveAt(rowIndex);

    public StiRadioButtonColumnItem()
    {
        Register(new StiItemListComponent<StiRadioButtonCellItem>(this, nameof(Cells)));
        // Name starts as "SingleSelection" until a stored Name key replaces it.
        Register(new StiNameComponent("SingleSelection"));
    }
}
