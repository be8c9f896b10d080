using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Shape
{
    /// <summary>
    /// Shows a shape element: its atom (069's) drawn by the simple atom control, with its interactions.
    /// </summary>
    [ToolboxItem(false)]
    public class StiShapeElementControl : StiWpfSimpleAtomElementControl
    {
        public StiShapeElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
    }
}
