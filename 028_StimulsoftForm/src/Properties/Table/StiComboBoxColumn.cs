/*
 * A table column of drop-down cells. Each cell holds only a selected index into the column-wide
 * ComboBoxOptions list, which starts as Yes and No. Cloning replaces both the options and the cell
 * list, so the With methods can edit the clone. WithOptions also clears any selection that would
 * point past the end of a shorter option list. Saving writes the options and then the cells after
 * the base properties; loading reads them before calling the base loader.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiComboBoxColumn : StiTableColumn
    {
        #region Fields
        private List<StiComboBoxTableCell> comboBoxCells = new List<StiComboBoxTableCell>();
        #endregion
        
        #region Properties
        /// <summary>
        /// Every cell in the column shares this list. A cell's SelectedIndex is a position in it,
        /// and -1 means nothing is selected.
        /// </summary>
        public List<string> ComboBoxOptions { get; private set; } = new List<string>
        {
            "Yes", 
            "No"
        };

        public override IReadOnlyList<StiTableCell> Cells => comboBoxCells;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStrings(nameof(ComboBoxOptions), ComboBoxOptions);
            objectToSaveInto.WriteListOfStiFormObjects("Cells", comboBoxCells);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(ComboBoxOptions):
                        // The loaded strings are copied into a new List instead of keeping the
                        // reader's result.
                        ComboBoxOptions = new List<string>(objectToLoadFrom.ReadAsListOfStrings(propertyName));
                        break;
                    case "Cells":
                        // Stored cell indexes are not checked against the loaded options.
                        comboBoxCells = new List<StiComboBoxTableCell>(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiComboBoxTableCell>(propertyName));
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            var clonedObject = (StiComboBoxColumn) base.Clone();
            clonedObject.ComboBoxOptions = ComboBoxOptions.CloneList();
            clonedObject.comboBoxCells = comboBoxCells.CloneList();
            return clonedObject;
        }
        #endregion

        #region Methods.References to value properties
        internal override void SetRowCount(int rowCount)
        {
            comboBoxCells.AdjustListSize(rowCount, i => new StiComboBoxTableCell());
        }
        #endregion

        #region Methods
        public StiComboBoxColumn WithOptions(List<string> newOptions)
        {
            var newColumn = (StiComboBoxColumn) Clone();
            newColumn.ComboBoxOptions = newOptions;

            // Only a shorter list can leave indexes out of range; a list of equal or greater
            // length keeps every selection as it is. For example, if options Yes, No, Maybe are
            // replaced by Yes, No, a cell at index 2 becomes -1, while cells at 0 or 1 keep their
            // index.
            if (newColumn.ComboBoxOptions.Count < ComboBoxOptions.Count)
            {
                // Make sure all cells are updated to have correct value
                foreach (var box in newColumn.comboBoxCells)
                {
                    if (box.SelectedIndex >= newOptions.Count)
                    {
                        // -1 is the cell's no-selection value and its default, so this cell's
                        // index is also omitted on save.
                        box.SelectedIndex = -1;
                    }
                }
            }

            return newColumn;
        }

        public StiComboBoxColumn WithNewSelectedIndexInCellAt(int cellIndex, int newSelectedIndex)
        {
            var updatedColumn = (StiComboBoxColumn) Clone();
            // Only cellIndex is bounds-checked, by the list indexer. Callers must keep
            // newSelectedIndex in -1..ComboBoxOptions.Count-1, since it is stored as given.
            updatedColumn.comboBoxCells[cellIndex].SelectedIndex = newSelectedIndex;
            return updatedColumn;
        }
        #endregion
    }
}
