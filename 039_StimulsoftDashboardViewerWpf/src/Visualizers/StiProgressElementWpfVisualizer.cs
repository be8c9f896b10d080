/*
 * Renders a progress element through a container control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Progress;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiProgressElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfProgressElementContainer((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
