/*
 * Renders a gauge element as a gauge control; the viewer must be a StiWpfDashboardViewerControl
 * for the cast to succeed.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Gauge;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiGaugeElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfGaugeElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
