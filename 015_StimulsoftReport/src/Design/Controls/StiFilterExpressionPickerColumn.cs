using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	public class StiFilterExpressionPickerColumn : DataGridColumnStyle
	{
        /// <summary>
        /// The editor is created once per column and reused for every cell that is edited.
        /// </summary>
        public StiFilterExpressionPickerColumn()
		{
            editor = new StiButtonEdit();
		}


        private StiButtonEdit editor;

        /// <summary>
        /// Gets an editor.
        /// </summary>
        public StiButtonEdit Editor
        {
            get
            {
                return editor;
            }
        }

		///	<summary>
		///	Attaches the hidden editor to the data grid.
		///	</summary>
		protected override void SetDataGridInColumn(DataGrid dataGrid)
		{
            // The editor stays hidden inside the grid until Edit places it over a cell.
            editor.Visible = false;
            dataGrid.Controls.Add( editor );
		}

		///	<summary>
		///	The DataGrid calls the GetPreferredHeight method 
		///	to adjust the width of the column to
		///	accommodate the tallest cell in the column.
		///	</summary>
		protected override int GetPreferredHeight(Graphics g, object value)
		{

            // Row height follows the editor's height, so the inline editor fits the row.
            return editor.Height;
		}

		///	<summary>
		///	The DataGrid control calls GetMinimumHeight to adjust the height
		///	of the row to accommodate the column's MinimumHeight.
		///	</summary>
		protected override int	GetMinimumHeight()
		{
            return editor.Height;
		}

		///	<summary>
		///	GetPreferredSize is used by the DataGridColumnStyle to adjust the 
		///	size of cell entry to fit the typical entry in the column.
		///	</summary>
		protected override Size GetPreferredSize(Graphics g, object value)
		{
            return editor.Size;
		}

		protected void ConcedeFocus()
		{
            editor.Visible = false;
		}

		protected override void Abort(int rowNum)
		{
			ConcedeFocus();
		}

		///	<summary>
		///	The value of the underlying cell
		/// is committed when the Commit is successful.
		///	</summary>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// Any failure while writing the value is swallowed and Commit still reports success,
			// so the grid never stays in edit mode.
			try
			{
				// Row indexes outside the source range are ignored without writing anything or
				// raising Change.
				if (rowNum >= 0 && rowNum < dataSource.Count)
				{
                    SetColumnValueAtRow(dataSource, rowNum, editor.Text);
					ConcedeFocus();
					if (this.Change != null)
					{
						this.Change(this, EventArgs.Empty);
					}
				}
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// Raised after a value is written back to a row.
		/// </summary>
		public event EventHandler Change;

		///	<summary>
		///	Binds the editor to the cell and shows it over the cell bounds.
		///	</summary>
		protected override void Edit(System.Windows.Forms.CurrencyManager source,
			int rowNum,
			System.Drawing.Rectangle bounds,
			bool readOnly,
			string instantText,
			bool cellIsVisible)
		{
            // The binding is added only on the first edit; later edits reuse it, and the path is
            // built from the table mapping name and the column mapping name.
            if (editor.DataBindings.Count == 0)
            {
                editor.DataBindings.Add(
                   new Binding( "Text",
                        this.DataGridTableStyle.DataGrid.DataSource
                   ,this.DataGridTableStyle.MappingName + "." + this.MappingName ) );
            }
			try
			{
                // The editor is moved over the cell bounds each time a cell is edited; errors
                // while positioning or focusing are ignored.
                editor.SetBounds(bounds.X , bounds.Y, bounds.Width, bounds.Height);
                editor.Visible = true;
                editor.Focus();
			}
			catch
			{
			}
		}

		///	<summary>
		///	Draws the cell value as text on a white background.
		///	</summary>
		protected override void Paint(Graphics g, Rectangle bounds,
			CurrencyManager source, int rowNum,
			bool alignToRight)
		{
			using (SolidBrush drwBrush = new SolidBrush(Color.White))
			{
				using (SolidBrush textBrush = new SolidBrush(this.DataGridTableStyle.ForeColor))
				{
                    g.FillRectangle(drwBrush, bounds);
					// Assumes the cell value is not null; ToString is called on it directly.
					g.DrawString(GetColumnValueAtRow(source, rowNum).ToString(),
						this.DataGridTableStyle.DataGrid.Font,
						textBrush, (float)(bounds.X + 2), (float)(bounds.Y + 2));

				}
			}
			
		}

		/// <summary>
		/// The overload without an alignment argument draws nothing.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle bounds,
			CurrencyManager source, int rowNum)
		{
		}
	}
}
