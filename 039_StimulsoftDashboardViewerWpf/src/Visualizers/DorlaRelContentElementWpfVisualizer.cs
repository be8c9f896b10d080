using Stimulsoft.Dashboard.Viewer.Wpf.Elements.WebContent;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class DorlaRelContentElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            // Web content is rendered by a dedicated control; viewer must be a
            // DorlaRelContentElementControl host viewer.
            return new DorlaRelContentElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
