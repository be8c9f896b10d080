/*
 * Renders a chart element as a chart control; the viewer must be a StiWpfDashboardViewerControl.
 */
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiChartElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new Elements.Chart.StiWpfChartElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
