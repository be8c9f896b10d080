/*
 * Renders an image element with the image control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Images;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiImageElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfImageElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
