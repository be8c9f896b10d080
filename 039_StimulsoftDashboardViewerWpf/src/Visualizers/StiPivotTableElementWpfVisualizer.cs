/*
 * Renders a pivot table element as a pivot table control bound to the dashboard viewer control.
 */
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiPivotTableElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new Elements.PivotTable.StiWpfPivotTableElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
