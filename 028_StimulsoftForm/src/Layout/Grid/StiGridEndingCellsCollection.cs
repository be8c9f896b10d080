/*
 * Keeps one record for each grid cell where at least one item's span ends. The records are held in
 * two lists, one sorted by row and one by column, so the measuring code can walk ending cells in
 * ascending order along either axis. Both lists hold the same cell objects, and the indexer is the
 * only place cells are created, which keeps the two lists in step.
 */
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Layout.Grid
{
    internal class StiGridEndingCellsCollection
    {
        private readonly List<StiGridEndingCell> cellsByRows = new List<StiGridEndingCell>();

        private readonly List<StiGridEndingCell> cellsByColumns = new List<StiGridEndingCell>();

        /// <summary>
        /// Returns the cell for a position, creating and inserting it when absent, so each position
        /// has at most one cell and SingleOrDefault never sees a duplicate.
        /// </summary>
        internal StiGridEndingCell this[int row, int column]
        {
            get
            {
                var result = cellsByRows.SingleOrDefault(cell => cell.Row == row && cell.Column == column);

                if (result == null)
                {
                    result = new StiGridEndingCell { Row = row, Column = column };

                    InsertEndingCell(result);
                }

                return result;
            }
        }

        internal IList<StiGridEndingCell> ByRows
        {
            get
            {
                return cellsByRows;
            }
        }
        
        internal IList<StiGridEndingCell> ByColumns
        {
            get
            {
                return cellsByColumns;
            }
        }

        private void InsertEndingCell(StiGridEndingCell newItemEndingCell)
        {
            var indexToInsert = 0;

            // The scan stops at the first cell whose row is not smaller, so a new cell goes before
            // existing cells with the same row and order within a row is not by column.
            while (indexToInsert < cellsByRows.Count && cellsByRows[indexToInsert].Row < newItemEndingCell.Row)
            {
                indexToInsert += 1;
            }

            cellsByRows.Insert(indexToInsert, newItemEndingCell);

            indexToInsert = 0;

            while (indexToInsert < cellsByColumns.Count && cellsByColumns[indexToInsert].Column < newItemEndingCell.Column)
            {
                indexToInsert += 1;
            }

            cellsByColumns.Insert(indexToInsert, newItemEndingCell);
        }
    }
}
