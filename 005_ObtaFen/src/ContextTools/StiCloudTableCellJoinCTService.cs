/*
 * Provides the Join Cells entry of the Table submenu and performs both joining and unjoining.
 * CreateMenuItem stores the designer, the table and the checked state passed in. A click then
 * either joins the selection or clears Join on the selected cells, inside one undo step. The table
 * reference is cleared after a click, so each instance serves a single menu.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Linq;
using System.Windows;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudTableCellJoinCTService
    {
        #region Fields
        private StiDesignerControl designer;
        private StiTable table;
        private bool itemChecked;
        #endregion

        #region Methods
        public StiMenuItem CreateMenuItem(StiDesignerControl designer, StiTable parent, bool join)
        {
            this.designer = designer;
            table = parent;

            StiMenuItem itemJoinCell = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuJoinCells"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.JoinCells())
            };

            // A single cell that is not already a join cell has nothing to merge with, so the
            // entry is disabled. The cast expects the selection to be table cells.
            if (designer.SelectedComponentsOnPage.Count == 1 && !((IStiTableCell)designer.SelectedComponentsOnPage[0]).Join)
            {
                itemJoinCell.IsEnabled = false;
            }
            else
            {
                itemJoinCell.IsEnabled = true;
                // itemChecked records the starting state so the click knows which way to act.
                itemJoinCell.IsChecked = itemChecked = join;

                itemJoinCell.Click += ButtonJoinCell_Click;
            }

            return itemJoinCell;
        }

        private void CreateJoin()
        {
            StiComponentsCollection comps = this.designer.SelectedComponentsOnPage;

            int[] columnIndex = new int[comps.Count];
            int[] rowIndex = new int[comps.Count];

            for (int index = 0; index < comps.Count; index++)
            {
                // Cells are stored row by row, so an index splits into row and column; with 4
                // columns, index 9 gives row 2, column 1.
                int itemIndex = this.table.Components.IndexOf(comps[index]);
                rowIndex[index] = itemIndex / this.table.ColumnCount;
                columnIndex[index] = itemIndex - rowIndex[index] * this.table.ColumnCount;
            }


            int maxColumnIndex = columnIndex[0];
            int maxRowIndex = rowIndex[0];
            for (int index = 1; index < columnIndex.Length; index++)
            {
                if (maxColumnIndex < columnIndex[index]) maxColumnIndex = columnIndex[index];
                if (maxRowIndex < rowIndex[index]) maxRowIndex = rowIndex[index];
            }

            // The cell at the largest row and largest column becomes the join cell; for example,
            // indices 5, 6, 9 and 10 in a 4-column table give row 2, column 2, which is index 10.
            StiComponent component = this.table.Components[maxRowIndex * this.table.ColumnCount + maxColumnIndex];
            ((IStiTableCell)component).Join = true;

            designer.Refresh();
        }
        #endregion

        #region Events
        private void ButtonJoinCell_Click(object sender, RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuJoinCells"), true);
            // Unchecked means no merged cell was in the selection, so a join is created; checked
            // means existing joins are undone.
            if (!this.itemChecked)
                CreateJoin();
            else
            {
                StiComponentsCollection comps = designer.SelectedTextComponentsOnPage;
                foreach (IStiTableCell item in comps)
                {
                    if (item.Join)
                    {
                        item.Join = false;
                        // Invert is called once for each cell whose Join was cleared.
                        table.Invert();
                    }
                }
            }

            designer.Refresh();
            // Dropping the table reference ends this instance's use; the next opening of the Table
            // submenu builds a new one.
            table = null;
        }
        #endregion
    }
}
