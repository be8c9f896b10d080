/*
 * Renders an indicator element with the indicator control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Indicator;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiIndicatorElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfIndicatorElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
