/*
 * A table column of numeric cells, kept in a private typed list that Cells exposes read-only.
 * WithNumberInCellAt clones the column with its cell list and changes one cell's number on the
 * clone. SetRowCount resizes the list in place with zero-valued cells. Saving writes the cells
 * under the name Cells after the base properties, and loading reads them before calling the base
 * loader.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiNumberBoxColumn : StiTableColumn
    {
        #region Fields
        /// <summary>
        /// Owned by this column and replaced as a whole on load and on clone.
        /// </summary>
        private List<StiNumberBoxTableCell> numberBoxCells = new List<StiNumberBoxTableCell>();
        #endregion

        #region Properties
        public override IReadOnlyList<StiTableCell> Cells => numberBoxCells;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStiFormObjects("Cells", numberBoxCells);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Cells":
                        // Wrapped in a new List, so the field does not hold the reader's result
                        // object.
                        numberBoxCells = new List<StiNumberBoxTableCell>(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiNumberBoxTableCell>(propertyName));
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            var clonedObject = (StiNumberBoxColumn) base.Clone();
            // WithNumberInCellAt edits a cell of this list in place, so it relies on the clone's
            // list coming from CloneList rather than being shared.
            clonedObject.numberBoxCells = numberBoxCells.CloneList();
            return clonedObject;
        }
        #endregion

        #region Methods.References to value properties
        internal override void SetRowCount(int rowCount)
        {
            // Brings the list to rowCount entries, with new cells starting at Number 0.
            numberBoxCells.AdjustListSize<StiNumberBoxTableCell>(rowCount, i => new StiNumberBoxTableCell());
        }
        #endregion

        #region Methods
        public StiNumberBoxColumn WithNumberInCellAt(int cellIndex, decimal newNumber)
        {
            var updatedColumn = (StiNumberBoxColumn) Clone();
            // The decimal is stored without any range check. A cellIndex outside 0..Cells.Count-1
            // throws from the list indexer.
            updatedColumn.numberBoxCells[cellIndex].Number = newNumber;
            return updatedColumn;
        }
        #endregion
    }
}
