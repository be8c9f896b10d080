using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.RegionMap
{
    /// <summary>
    /// Shows a region map element: its atom (069's) drawn by the simple atom control, with its interactions.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfRegionMapElementControl : StiWpfSimpleAtomElementControl
    {
        public StiWpfRegionMapElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
    }
}
