/*
 * A DataGrid column style that edits cells through one shared drop-down list combo box. When the
 * column is attached to a grid, the combo is configured, filled by the subclass's
 * FillComboBoxItems, hidden and added to the grid's controls. Edit then binds it, moves it over
 * the current cell and shows it, and Commit writes its Text back to the row, hides it and raises
 * Change. Cells that are not being edited are drawn as plain text, and row height follows the
 * combo's height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public abstract class StiBasePickerColumn : DataGridColumnStyle
    {
        #region Events
        /// <summary>
        /// Raised only after Commit has written a value into a row that lies inside the data
        /// source's range.
        /// </summary>
        public event EventHandler Change;
        #endregion

        #region GridComboBox
        /// <summary>
        /// Combo box that paints over the inside of its own border once the normal painting has
        /// finished.
        /// </summary>
        [System.ComponentModel.ToolboxItem(false)]
        public class GridComboBox : ComboBox

        {
            /// <summary>
            /// Fills four strips just inside the border with BackColor (top, bottom, left and
            /// right), each one pixel thinner than Border3DSize. With a 2x2 border size and Height
            /// 21, rect is 19 high, so the top strip starts at y 1 and the bottom strip at y 18,
            /// and both are 1 pixel high.
            /// </summary>
            protected virtual void Draw(bool fillContent)
            {
                using (var g = Graphics.FromHwnd(Handle))
                {
                    var rect = new Rectangle(0, 0, Width - 1, Height - 2);
                    var xedge = SystemInformation.Border3DSize.Width;
                    var yedge = SystemInformation.Border3DSize.Height;

                    using (var brush = new SolidBrush(BackColor))
                    {
                        g.FillRectangle(brush, 1, 1, rect.Width - 1, yedge - 1);
                        g.FillRectangle(brush, 1, rect.Bottom - yedge + 1, rect.Width - 1, yedge - 1);
                        g.FillRectangle(brush, 1, 1, xedge - 1, rect.Height - yedge);
                        g.FillRectangle(brush, rect.Right - xedge, 1, xedge - 1, rect.Height - yedge);
                    }
                }
            }

            protected override void WndProc(ref Message msg)
            {
                // 0x000F is the Win32 WM_PAINT message. Default painting runs first so that Draw
                // paints on top of it, and the early return keeps base.WndProc from handling the
                // message again.
                if (msg.Msg == 0x000F)
                {
                    DefWndProc(ref msg);
                    Draw(true);
                    return;
                }

                base.WndProc(ref msg);
            }
        }
        #endregion

        #region Methods

        protected abstract void FillComboBoxItems();

        protected override void SetDataGridInColumn(DataGrid datagrid)
        {
            // These settings are applied before FillComboBoxItems runs, so a subclass can change
            // them there, as the aggregate functions column does by setting 20 items.
            this.ComboBox.MaxDropDownItems = 15;
            this.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            this.FillComboBoxItems();
            this.ComboBox.Visible = false;
            // The combo is added to the grid's controls while hidden, so that Edit can later
            // position it over a cell using grid coordinates.
            datagrid.Controls.Add(this.ComboBox);
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return this.ComboBox.Height;
        }

        protected override int GetMinimumHeight()
        {
            return this.ComboBox.Height;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            return this.ComboBox.Size;
        }

        protected void ConcedeFocus()
        {
            this.ComboBox.Visible = false;
        }

        protected override void Abort(int rowNum)
        {
            this.ConcedeFocus();
        }

        /// <summary>
        /// Writes the combo's Text only when rowNum lies within the source. It returns true in
        /// every case, including a failed write.
        /// </summary>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            try
            {
                if (rowNum >= 0 && rowNum < dataSource.Count)
                {
                    this.SetColumnValueAtRow(dataSource, rowNum, this.ComboBox.Text);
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
            // The binding is added only on the first Edit and ties Text to the path made of the
            // table style's MappingName, a dot and the column's MappingName, on the grid's data
            // source.
            if (this.ComboBox.DataBindings.Count == 0)
            {
                this.ComboBox.DataBindings.Add(new Binding("Text",
                    this.DataGridTableStyle.DataGrid.DataSource,
                    this.DataGridTableStyle.MappingName + "." + this.MappingName));
            }

            try
            {
                this.ComboBox.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                this.ComboBox.Visible = true;
                this.ComboBox.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the row's value as text on a white background, 2 pixels in from the cell's
        /// top-left corner, using the table style's fore color and the grid's font.
        /// </summary>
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

        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum)
        {
        }
        #endregion

        #region Properties
        public GridComboBox ComboBox
        {
            get;
        }
        #endregion

        public StiBasePickerColumn()
        {
            this.ComboBox = new GridComboBox();
        }
    }

}
