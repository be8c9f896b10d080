/*
 * A table column of radio-button cells, kept in a private typed list that Cells exposes read-only.
 * Its one With method checks a single cell and clears all others, so at most one cell is checked
 * in any column it returns. SetRowCount resizes the list in place with unchecked cells. Saving
 * writes the cells under the name Cells after the base properties, and loading reads them before
 * calling the base loader.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiRadioButtonColumn : StiTableColumn
    {
        #region Fields
        /// <summary>
        /// Owned by this column and replaced as a whole on load and on clone.
        /// </summary>
        private List<StiRadioButtonTableCell> radioButtonCells = new List<StiRadioButtonTableCell>();
        #endregion

        #region Properties
        public override IReadOnlyList<StiTableCell> Cells => radioButtonCells;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStiFormObjects("Cells", radioButtonCells);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Cells":
                        // The cells are taken as stored; loading does not enforce the
                        // single-checked rule.
                        radioButtonCells =
                            new List<StiRadioButtonTableCell>(
                                objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiRadioButtonTableCell>(
                                    propertyName));
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            var clonedObject = (StiRadioButtonColumn) base.Clone();
            // WithCheckedCellAt clears and sets flags on this list in place, so it relies on the
            // clone's list coming from CloneList.
            clonedObject.radioButtonCells = radioButtonCells.CloneList();
            return clonedObject;
        }
        #endregion

        #region Methods.References to value properties
        internal override void SetRowCount(int rowCount)
        {
            // Brings the list to rowCount entries, with new cells starting unchecked.
            radioButtonCells.AdjustListSize(rowCount, i => new StiRadioButtonTableCell());
        }
        #endregion

        #region Methods
        public StiRadioButtonColumn WithCheckedCellAt(int cellIndex)
        {
            // For example, if cell 1 is checked and this is called with index 3, the result has
            // only cell 3 checked. If the index is out of range, the indexer throws after the
            // clone has been cleared, and the receiver is not changed.
            var updatedColumn = (StiRadioButtonColumn) Clone();

            // Also unchecking other cells
            foreach (var cell in updatedColumn.radioButtonCells)
            {
                cell.IsChecked = false;
            }

            updatedColumn.radioButtonCells[cellIndex].IsChecked = true;
            return updatedColumn;
        }
        #endregion
    }
}
