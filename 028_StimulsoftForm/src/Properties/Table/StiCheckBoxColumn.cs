/*
 * A table column whose cells are check boxes, kept in a private typed list that Cells exposes
 * read-only. Changes go through With methods that clone the column with its cell list and set one
 * cell's flag on the clone. SetRowCount resizes the list in place. Saving writes the cells under
 * the name Cells after the base column properties, and loading reads them before calling the base
 * loader.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiCheckBoxColumn : StiTableColumn
    {
        #region Fields
        /// <summary>
        /// Owned by this column and replaced as a whole on load and on clone.
        /// </summary>
        private List<StiCheckBoxTableCell> checkBoxCells = new List<StiCheckBoxTableCell>();
        #endregion

        #region Properties
        public override IReadOnlyList<StiTableCell> Cells => checkBoxCells;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStiFormObjects("Cells", checkBoxCells);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Cells":
                        // The loaded cells are wrapped in a new List, so the field does not hold
                        // the reader's result object itself.
                        checkBoxCells = new List<StiCheckBoxTableCell>(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiCheckBoxTableCell>(propertyName));
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            var clonedObject = (StiCheckBoxColumn) base.Clone();
            // The With methods below edit cells of this list in place. They rely on the clone's
            // list coming from CloneList rather than sharing the receiver's list.
            clonedObject.checkBoxCells = checkBoxCells.CloneList();
            return clonedObject;
        }
        #endregion

        #region Methods.References to value properties
        internal override void SetRowCount(int rowCount)
        {
            // Brings the list to rowCount entries. When more cells are needed, the factory
            // supplies fresh ones, which start unchecked.
            checkBoxCells.AdjustListSize(rowCount, i => new StiCheckBoxTableCell());
        }
        #endregion

        #region Methods
        public StiCheckBoxColumn WithCheckedCellAt(int cellIndex)
        {
            var updatedColumn = (StiCheckBoxColumn) Clone();
            // cellIndex must lie in 0..Cells.Count-1, or the list indexer throws
            // ArgumentOutOfRangeException. The change lands only on the clone.
            updatedColumn.checkBoxCells[cellIndex].IsChecked = true;
            return updatedColumn;
        }

        public StiCheckBoxColumn WithUncheckedCellAt(int cellIndex)
        {
            var updatedColumn = (StiCheckBoxColumn) Clone();
            updatedColumn.checkBoxCells[cellIndex].IsChecked = false;
            return updatedColumn;
        }
        #endregion
    }
}
