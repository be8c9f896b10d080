/*
 * Renders a text element with the text control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Text;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiTextElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfTextElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
