/*
 * Renders any element as a generic atom control bound to the viewer; several element visualizers
 * derive from this class.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiAtomElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfAtomElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
