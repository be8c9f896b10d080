/*
 * Renders a cards element with the chart namespace's cards control instead of the base atom
 * control.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiCardsElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new Elements.Chart.StiWpfCardsElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
