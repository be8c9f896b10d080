using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Text
{
    /// <summary>
    /// Shows a text element: its atom (069's) drawn by the simple atom control, with its interactions.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfTextElementControl : StiWpfSimpleAtomElementControl
    {
        public StiWpfTextElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
    }
}
