/*
 * Renders a range selector element with its own control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.RangeSelector;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiRangeSelectorElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiWpfRangeSelectorElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
