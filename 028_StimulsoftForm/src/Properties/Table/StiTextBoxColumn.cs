/*
 * A table column of text cells, kept in a private typed list that Cells exposes read-only.
 * WithTextInCellAt clones the column with its cell list and replaces one cell's text on the clone.
 * SetRowCount resizes the list in place with empty cells. Saving writes only the cells beyond the
 * base properties, so the Font is not part of the stored form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiTextBoxColumn : StiTableColumn
    {
        #region Fields
        /// <summary>
        /// Owned by this column and replaced as a whole on load and on clone.
        /// </summary>
        private List<StiTextBoxTableCell> textBoxCells = new List<StiTextBoxTableCell>();
        /// <summary>
        /// The property has no setter and is not saved, so each new or loaded instance creates a
        /// 12-point regular Segoe UI font.
        /// </summary>
        public Font Font { get; } = new Font(new FontFamily("Segoe UI"), 12f, FontStyle.Regular, GraphicsUnit.Point);
        #endregion

        #region Properties
        public override IReadOnlyList<StiTableCell> Cells => textBoxCells;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteListOfStiFormObjects("Cells", textBoxCells);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Cells":
                        textBoxCells = new List<StiTextBoxTableCell>(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiTextBoxTableCell>(propertyName));
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            var clonedObject = (StiTextBoxColumn) base.Clone();
            // WithTextInCellAt edits a cell of this list in place, so it relies on the clone's
            // list coming from CloneList.
            clonedObject.textBoxCells = textBoxCells.CloneList();
            return clonedObject;
        }
        #endregion

        #region Methods.References to value properties
        internal override void SetRowCount(int rowCount)
        {
            // Brings the list to rowCount entries, with new cells starting with empty text.
            textBoxCells.AdjustListSize<StiTextBoxTableCell>(rowCount, i => new StiTextBoxTableCell());
        }
        #endregion

        #region Methods
        public StiTextBoxColumn WithTextInCellAt(int cellIndex, string newText)
        {
            var updatedColumn = (StiTextBoxColumn) Clone();
            // The text is stored as given, null included. A cellIndex out of range throws from the
            // list indexer.
            updatedColumn.textBoxCells[cellIndex].Text = newText;
            return updatedColumn;
        }
        #endregion
    }
}
