using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Viewer.Controls.Table;

namespace Stimulsoft.Dashboard.Viewer.Elements.Table
{
    /// <summary>
    /// The table element in the viewer: its data in a grid (StiTableViewControl), the headers from the element's
    /// columns, the cells formatted by their columns' text formats; the column menu hides and shows columns.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTableElementControl : StiElementControl
    {
        #region Properties
        public StiTableViewControl TableViewControl => this.Child as StiTableViewControl;

        private StiTableElement TableElement => this.Element as StiTableElement;

        /// <summary>
        /// Whether the grid has columns and none of them is shown.
        /// </summary>
        public bool IsAllColumnsInvisible
        {
            get
            {
                var view = this.TableViewControl;
                return view != null && view.Columns.Count > 0 && view.Columns.Cast<DataGridViewColumn>().All(c => !c.Visible);
            }
        }
        #endregion

        #region Methods
        public override void CreateChild()
        {
            this.Child = new StiTableViewControl { Dock = DockStyle.Fill };
            this.Controls.Add(this.Child);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            var view = this.TableViewControl;
            if (view == null) return;

            view.Rows.Clear();
            view.Columns.Clear();

            if (dataTable == null || this.TableElement == null) return;

            var columns = this.TableElement.Columns;
            var indexes = columns.Select(c => dataTable.Meters.IndexOf(c)).ToList();

            for (var index = 0; index < columns.Count; index++)
            {
                var column = columns[index];
                var name = string.IsNullOrEmpty(column.Label) ? column.Expression : column.Label;
                var gridColumn = new DataGridViewTextBoxColumn { Name = name, HeaderText = name };
                view.Columns.Add(gridColumn);
            }

            if (view.Columns.Count == 0) return;

            foreach (var row in dataTable.Rows)
            {
                var cells = new object[columns.Count];
                for (var index = 0; index < columns.Count; index++)
                {
                    var dataIndex = indexes[index];
                    var value = dataIndex >= 0 && dataIndex < row.Length ? row[dataIndex] : null;
                    cells[index] = columns[index].TextFormat != null ? columns[index].TextFormat.Format(value) : value?.ToString();
                }
                view.Rows.Add(cells);
            }
        }

        public void HideAllColumns()
        {
            if (this.TableViewControl == null) return;

            foreach (DataGridViewColumn column in this.TableViewControl.Columns)
                column.Visible = false;
        }

        /// <summary>
        /// Lays the grid out again after the column menu hid or showed a column.
        /// </summary>
        public void HandleColumnVisibilityChanges()
        {
            this.TableViewControl?.PerformLayout();
            this.TableViewControl?.Invalidate();
        }
        #endregion

        public StiTableElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
