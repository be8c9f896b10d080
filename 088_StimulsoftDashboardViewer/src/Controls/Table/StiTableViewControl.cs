using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table
{
    /// <summary>
    /// The grid of a table element in the viewer: one column for each column of the element, one row for each row
    /// of its data, read only. Its columns fill its width and its rows scroll vertically (a horizontal bar beside the
    /// filled columns would come and go with the vertical one).
    /// </summary>
    [ToolboxItem(false)]
    public class StiTableViewControl : DataGridView
    {
        public StiTableViewControl()
        {
            this.ReadOnly = true;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.RowHeadersVisible = false;
            this.BorderStyle = BorderStyle.None;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ScrollBars = ScrollBars.Vertical;
        }
    }
}
