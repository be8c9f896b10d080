/*
 * Renders a shape element with the shape control instead of the base atom control.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Shape;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiShapeElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            return new StiShapeElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
