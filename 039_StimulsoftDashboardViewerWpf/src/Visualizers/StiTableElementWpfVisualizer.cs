/*
 * Renders a table element as a table control; the viewer must be a StiWpfDashboardViewerControl
 * for the cast to succeed.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Table;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiTableElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfTableElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
