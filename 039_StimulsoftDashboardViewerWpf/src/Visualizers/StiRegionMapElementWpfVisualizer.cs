/*
 * Renders a region map element with its own control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.RegionMap;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiRegionMapElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfRegionMapElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
