/*
 * A DataGrid column style that edits cells through a single StiButtonEdit control rather than a
 * list. Attaching the column to a grid hides the editor and adds it to the grid's controls. Edit
 * binds the editor's Text to the cell's data path, places the editor over the cell and focuses it.
 * Commit copies the Text into the row, hides the editor and raises Change, while Abort only hides
 * it. Cells that are not being edited are painted as plain text on white.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Stimulsoft.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiFilterExpressionPickerColumn : DataGridColumnStyle
    {
        #region Events
        public event EventHandler Change;
        #endregion

        #region Properties
        /// <summary>
        /// One editor is shared by every row of this column; it is created with the column and
        /// never reassigned.
        /// </summary>
        public StiButtonEdit Editor
        {
            get;
        }
        #endregion

        public StiFilterExpressionPickerColumn()
        {
            this.Editor = new StiButtonEdit();
        }

        protected override void SetDataGridInColumn(DataGrid datagrid)
        {
            this.Editor.Visible = false;
            datagrid.Controls.Add(this.Editor);
        }

        /// <summary>
        /// Row heights follow the editor's height, so each cell is tall enough to hold the editor
        /// while editing.
        /// </summary>
        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return this.Editor.Height;
        }

        protected override int GetMinimumHeight()
        {
            return this.Editor.Height;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            return this.Editor.Size;
        }

        protected void ConcedeFocus()
        {
            this.Editor.Visible = false;
        }

        protected override void Abort(int rowNum)
        {
            this.ConcedeFocus();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            try
            {
                // Rows outside the source's range are skipped without writing anything. Commit
                // still returns true, so the grid ends the edit either way.
                if (rowNum >= 0 && rowNum < dataSource.Count)
                {
                    this.SetColumnValueAtRow(dataSource, rowNum, this.Editor.Text);
                    this.ConcedeFocus();
                    this.Change?.Invoke(this, EventArgs.Empty);
                }
            }
            catch
            {
            }

            return true;
        }

        protected override void Edit(
            CurrencyManager source, int rowNum, Rectangle bounds,
            bool readOnly, string instantText, bool cellIsVisible)
        {
            // Only the first Edit adds the binding; later calls reuse it and just move and show
            // the editor.
            if (this.Editor.DataBindings.Count == 0)
            {
                this.Editor.DataBindings.Add(new Binding("Text",
                    this.DataGridTableStyle.DataGrid.DataSource,
                    this.DataGridTableStyle.MappingName + "." + this.MappingName));
            }

            try
            {
                this.Editor.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                this.Editor.Visible = true;
                this.Editor.Focus();
            }
            catch
            {
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum, bool alignToRight)
        {
            using (var backBrush = new SolidBrush(Color.White))
            {
                using (var foreBrush = new SolidBrush(this.DataGridTableStyle.ForeColor))
                {
                    g.FillRectangle(backBrush, bounds);
                    g.DrawString(
                        this.GetColumnValueAtRow(source, rowNum).ToString(),
                        this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2, bounds.Y + 2);
                }
            }
        }

        /// <summary>
        /// This overload paints nothing; cell text is drawn by the overload that takes
        /// alignToRight.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum)
        {
        }
    }

}
