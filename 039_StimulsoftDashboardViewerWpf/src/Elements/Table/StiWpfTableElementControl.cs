using System.ComponentModel;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Table
{
    /// <summary>
    /// The control of a table element: its child is the table view (header, rows, footer, pages), in the table
    /// style of the element, filled with the element's data on each refresh.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfTableElementControl : StiWpfElementControl
    {
        #region Properties
        private StiWpfTableViewControl TableView => Child as StiWpfTableViewControl;
        #endregion

        #region Methods.override
        public override void CreateChild()
        {
            var table = Element as StiTableElement;

            Child = new StiWpfTableViewControl(Viewer, this, table, StiDashboardStyleHelper.GetTableStyle(table));
            Content = Child;
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            DataTable = dataTable;
            IsShowNoResult = dataTable == null;

            if (dataTable != null)
                TableView?.Init(dataTable, dataTable.ToNetTable(false, true, false));
        }
        #endregion

        #region Constructors
        public StiWpfTableElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
