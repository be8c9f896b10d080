/*
 * Draws the element as a GIS map when it supplies a GIS meter, otherwise as an online map. The
 * direct cast throws for elements that are not IStiOnlineMapElement.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.OnlineMap;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiOnlineMapElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var onlineMap = (IStiOnlineMapElement)element;
            if (onlineMap.GetGisMeter() != null)
                return new StiWpfGisMapElementControl((StiWpfDashboardViewerControl)viewer, element);

            return new StiWpfOnlineMapElementControl((StiWpfDashboardViewerControl)viewer, element);
        }
        #endregion
    }
}
