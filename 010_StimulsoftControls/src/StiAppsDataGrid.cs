using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The grid of the app data editors: its owner keeps the records (often in virtual mode), so
    /// the commands of its row menu (insert a row above or below, move the selected rows up or down,
    /// delete them) are raised as events for the owner to carry out; the grid selects whole rows
    /// and columns and tells which rows are selected. A column moved by the user raises ColumnReorder.
    /// </summary>
    [ToolboxItem(false)]
    public class StiAppsDataGrid : StiDataGridView
    {
        #region Fields
        private readonly ContextMenuStrip rowMenu = new ContextMenuStrip();
        private readonly ToolStripMenuItem itemInsertRowAbove;
        private readonly ToolStripMenuItem itemInsertRowBelow;
        private readonly ToolStripMenuItem itemMoveRowUp;
        private readonly ToolStripMenuItem itemMoveRowDown;
        private readonly ToolStripMenuItem itemDeleteRows;
        #endregion

        #region Events
        public event EventHandler InsertRowAbove;

        public event EventHandler InsertRowBelow;

        public event EventHandler MoveSelectedRowUp;

        public event EventHandler MoveSelectedRowDown;

        public event EventHandler DeleteSelectedRows;

        public event StiAppsColumnReorderEventHandler ColumnReorder;

        /// <summary>
        /// Occurs when Escape is pressed while no cell is edited.
        /// </summary>
        public event EventHandler EscapeDown;

        /// <summary>
        /// Occurs when the current cell comes to the last row, where the down key adds a row.
        /// </summary>
        public event EventHandler ShowAddNewRowInfo;

        /// <summary>
        /// Occurs when the current cell leaves the last row.
        /// </summary>
        public event EventHandler HideAddNewRowInfo;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the selected cells.
        /// </summary>
        [Browsable(false)]
        public List<DataGridViewCell> SelectedCellsList => SelectedCells.Cast<DataGridViewCell>().ToList();

        /// <summary>
        /// Gets the details of the columns that the owner keeps here by their display index.
        /// </summary>
        [Browsable(false)]
        public Dictionary<int, object> CacheColumnDetails { get; } = new Dictionary<int, object>();

        private bool IsOnLastRow => CurrentCell != null && CurrentCell.RowIndex == RowCount - 1;
        #endregion

        #region Methods
        /// <summary>
        /// The indexes of the rows that hold selected cells, each once.
        /// </summary>
        public List<int> GetSelectedRows()
        {
            return SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Where(r => r >= 0).Distinct().ToList();
        }

        /// <summary>
        /// Selects all cells of the row and makes the cell of the column current.
        /// </summary>
        public void SelectFullRow(int rowIndex, int columnIndex = 0)
        {
            if (rowIndex < 0 || rowIndex >= RowCount) return;

            ClearSelection();
            if (columnIndex >= 0 && columnIndex < ColumnCount && Columns[columnIndex].Visible)
                CurrentCell = Rows[rowIndex].Cells[columnIndex];

            foreach (DataGridViewCell cell in Rows[rowIndex].Cells)
                cell.Selected = true;
        }

        /// <summary>
        /// Selects all cells of the rows.
        /// </summary>
        public void SelectFullRows(IEnumerable<int> rowIndexes)
        {
            ClearSelection();
            foreach (var rowIndex in rowIndexes.Where(r => r >= 0 && r < RowCount))
                foreach (DataGridViewCell cell in Rows[rowIndex].Cells)
                    cell.Selected = true;
        }

        /// <summary>
        /// Selects the cells of the column from the row down to the last row.
        /// </summary>
        public void SelectColumn(int firstRowIndex, int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= ColumnCount) return;

            ClearSelection();
            for (var rowIndex = Math.Max(0, firstRowIndex); rowIndex < RowCount; rowIndex++)
                Rows[rowIndex].Cells[columnIndex].Selected = true;
        }

        /// <summary>
        /// Sets the pictures of the commands of the row menu.
        /// </summary>
        public void InitContextMenuIcons(Image insertRowAbove, Image insertRowBelow, Image moveUp, Image moveDown, Image deleteRow)
        {
            itemInsertRowAbove.Image = insertRowAbove;
            itemInsertRowBelow.Image = insertRowBelow;
            itemMoveRowUp.Image = moveUp;
            itemMoveRowDown.Image = moveDown;
            itemDeleteRows.Image = deleteRow;
        }

        public new void InitGridColors()
        {
            base.InitGridColors();
        }

        /// <summary>
        /// Takes the colours of the current theme again.
        /// </summary>
        public void DoTheming()
        {
            InitGridColors();
            Invalidate();
        }

        /// <summary>
        /// Sizes the rows and headers at the scale of the screen.
        /// </summary>
        public void DoScaling()
        {
            RowTemplate.Height = StiScaleUI.I(22);
            ColumnHeadersHeight = StiScaleUI.I(24);
            foreach (DataGridViewRow row in Rows)
                row.Height = RowTemplate.Height;
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button != MouseButtons.Right || e.RowIndex < 0) return;

            // A right click on a cell outside the selection selects its row first.
            if (!GetSelectedRows().Contains(e.RowIndex))
                SelectFullRow(e.RowIndex, Math.Max(0, e.ColumnIndex));

            var rows = GetSelectedRows();
            itemMoveRowUp.Enabled = rows.Count > 0 && rows.Min() > 0;
            itemMoveRowDown.Enabled = rows.Count > 0 && rows.Max() < RowCount - 1;

            var bounds = GetCellDisplayRectangle(Math.Max(0, e.ColumnIndex), e.RowIndex, false);
            rowMenu.Show(this, new Point(bounds.X + e.X, bounds.Y + e.Y));
        }

        /// <summary>
        /// Takes the texts of the row menu from the localization again.
        /// </summary>
        public void Localize()
        {
            itemInsertRowAbove.Text = StiLocalization.Get("MainMenu", "menuInsertRowAbove");
            itemInsertRowBelow.Text = StiLocalization.Get("MainMenu", "menuInsertRowBelow");
            itemMoveRowUp.Text = StiLocalization.Get("QueryBuilder", "MoveUp");
            itemMoveRowDown.Text = StiLocalization.Get("QueryBuilder", "MoveDown");
            itemDeleteRows.Text = StiLocalization.Get("Buttons", "Delete");
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (IsOnLastRow) ShowAddNewRowInfo?.Invoke(this, EventArgs.Empty);
            else HideAddNewRowInfo?.Invoke(this, EventArgs.Empty);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Escape outside an edit goes to the owner (which takes back a row just added); the
            // down key on the last row adds a row below it.
            if (e.KeyCode == Keys.Escape && !IsCurrentCellInEditMode && EscapeDown != null)
            {
                EscapeDown(this, EventArgs.Empty);
                return true;
            }

            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.None && IsOnLastRow && !IsCurrentCellInEditMode && InsertRowBelow != null)
            {
                InsertRowBelow(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessDataGridViewKey(e);
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            ColumnReorder?.Invoke(this, new StiAppsColumnReorderEventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) rowMenu.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        public StiAppsDataGrid()
        {
            itemInsertRowAbove = new ToolStripMenuItem("", null, (s, e) => InsertRowAbove?.Invoke(this, EventArgs.Empty));
            itemInsertRowBelow = new ToolStripMenuItem("", null, (s, e) => InsertRowBelow?.Invoke(this, EventArgs.Empty));
            itemMoveRowUp = new ToolStripMenuItem("", null, (s, e) => MoveSelectedRowUp?.Invoke(this, EventArgs.Empty));
            itemMoveRowDown = new ToolStripMenuItem("", null, (s, e) => MoveSelectedRowDown?.Invoke(this, EventArgs.Empty));
            itemDeleteRows = new ToolStripMenuItem("", null, (s, e) => DeleteSelectedRows?.Invoke(this, EventArgs.Empty));
            Localize();

            rowMenu.Items.AddRange(new ToolStripItem[]
            {
                itemInsertRowAbove, itemInsertRowBelow, new ToolStripSeparator(), itemMoveRowUp, itemMoveRowDown, new ToolStripSeparator(), itemDeleteRows
            });
        }
    }
}
