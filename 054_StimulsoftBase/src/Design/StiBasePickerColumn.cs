/*
 * Provides a base for DataGrid columns that edit a cell through a drop-down list. A single
 * GridComboBox is created per column and added to the grid when the column joins it, and the
 * subclass fills its items. When editing starts, the combo is bound to the column's field, moved
 * over the cell and shown; Commit writes its text back, hides it and raises Change. Cells not
 * being edited are drawn as plain text, and the column's sizes follow the combo's so rows fit the
 * editor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Design
{
    [ToolboxItem(false)]
    public abstract class StiBasePickerColumn : System.Windows.Forms.DataGridColumnStyle
    {
        public class GridComboBox : System.Windows.Forms.ComboBox
		{
            /// <summary>
            /// Fills four strips just inside the control's edges with BackColor, sized from the
            /// system 3D border metrics. With Width 120, Height 21 and a 2x2 border, recClient is
            /// 119x19: the top and bottom strips are 118x1 at y=1 and y=18, and the side strips are
            /// 1x17 at x=1 and x=117.
            /// </summary>
            protected virtual void Draw(bool fillContent)
            {
                using (Graphics gDst = Graphics.FromHwnd(this.Handle))
                {
                    Rectangle recClient = new Rectangle(0, 0, this.Width - 1, this.Height - 2);
                    Color clrBackground = this.BackColor;
                    int nBorderWidth = SystemInformation.Border3DSize.Width;
                    int nBorderHeight = SystemInformation.Border3DSize.Height;
                    SolidBrush brsBackground = new SolidBrush(clrBackground);
                    try
                    {
                        gDst.FillRectangle(brsBackground, 1, 1,
                            recClient.Width - 1, nBorderHeight - 1);
                        gDst.FillRectangle(brsBackground, 1,
                            recClient.Bottom - nBorderHeight + 1, recClient.Width - 1,
                            nBorderHeight - 1);
                        gDst.FillRectangle(brsBackground, 1, 1, nBorderWidth
                            - 1, recClient.Height - nBorderHeight);

                        gDst.FillRectangle(brsBackground, recClient.Right - nBorderWidth,
                            1, nBorderWidth - 1, recClient.Height - nBorderHeight);
                    }
                    finally
                    {
                        if (brsBackground != null)
                            brsBackground.Dispose();
                    }
                }                
            }

            protected override void WndProc(ref System.Windows.Forms.Message msg)
            {
                // For this one message, default window handling paints first and Draw then paints
                // over it; all other messages take the normal combo path.
                if (msg.Msg == 0x000F)
                {
                    base.DefWndProc(ref msg);
                    Draw(true);
                }
                else
                    base.WndProc(ref msg);
            }
		}

        /// <summary>
        /// The one editor shared by every cell of this column, created with the column and placed
        /// in the grid's Controls by SetDataGridInColumn.
        /// </summary>
        private GridComboBox comboBox;

        public StiBasePickerColumn()
            : base()
        {
            this.comboBox = new GridComboBox();
        }

        public GridComboBox ComboBox
        {
            get
            {
                return this.comboBox;
            }
        }

        protected abstract void FillComboBoxItems();

        /// <summary>
        /// Runs when the column is attached to a grid: the combo becomes a non-editable list
        /// showing up to 15 items, the subclass fills it, and it starts hidden inside the grid so
        /// Edit can later place it over a cell.
        /// </summary>
        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid datagrid)
        {
            comboBox.MaxDropDownItems = 15;
            comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FillComboBoxItems();
            comboBox.Visible = false;
            datagrid.Controls.Add(this.comboBox);
        }

        /// <summary>
        /// Row height comes from the combo so that the editor fits the cell it covers.
        /// </summary>
        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return this.comboBox.Height;
        }

        protected override int GetMinimumHeight()
        {
            return this.comboBox.Height;
        }

        protected override System.Drawing.Size GetPreferredSize(Graphics g, object value)
        {
            return this.comboBox.Size;
        }

        protected void ConcedeFocus()
        {
            this.comboBox.Visible = false;
        }

        /// <summary>
        /// Abort only hides the combo, so its text is never written to the row.
        /// </summary>
        protected override void Abort(int rowNum)
        {
            this.ConcedeFocus();
        }

        /// <summary>
        /// Writes the combo text only for a row index within the source's count, then hides the
        /// editor and raises Change; true is returned in every case, including an out-of-range row
        /// or an exception from the write.
        /// </summary>
        protected override bool Commit(System.Windows.Forms.CurrencyManager dataSource, int rowNum)
        {
            try
            {
                if (rowNum >= 0 && rowNum < dataSource.Count)
                {
                    this.SetColumnValueAtRow(dataSource, rowNum, this.comboBox.Text);
                    this.ConcedeFocus();
                    if (this.change != null) this.change(this, EventArgs.Empty);
                }
            }
            catch { };
            return true;
        }

        protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            // The binding is added once, on the first edit, and ties Text to the member path
            // formed from the table style's and this column's mapping names, for example
            // "Orders.Status".
            if (this.comboBox.DataBindings.Count == 0)
                this.comboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DataGridTableStyle.DataGrid.DataSource, this.DataGridTableStyle.MappingName + "." + this.MappingName));

            try
            {

                this.comboBox.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                this.comboBox.Visible = true;
                this.comboBox.Focus();
            }
            catch { };
        }

        /// <summary>
        /// Draws the row's value as text in the grid font and table style fore colour, offset 2
        /// pixels from the cell's corner over a white fill.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, bool alignToRight)
        {
            using (SolidBrush brush = new SolidBrush(Color.White))
            {
                using (SolidBrush brush2 = new SolidBrush(this.DataGridTableStyle.ForeColor))
                {
                    g.FillRectangle(brush, bounds);
                    g.DrawString(this.GetColumnValueAtRow(
                        source, rowNum).ToString(), this.DataGridTableStyle.DataGrid.Font, brush2,
                        bounds.X + 2, bounds.Y + 2);
                }
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {

        }

        /// <summary>
        /// Forwards subscriptions to the private change event, which is raised only from Commit
        /// after a row is written.
        /// </summary>
        public event EventHandler Change
        {
            add
            {
                change += value;
            }
            remove
            {
                change -= value;
            }
        }
        private event EventHandler change;
    }
}
