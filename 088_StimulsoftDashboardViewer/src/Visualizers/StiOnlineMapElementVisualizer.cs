/*
 * Chooses between a GIS control and an online-map control for an online-map element, and builds a
 * new control on every Render call.
 */
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Gauge;
using Stimulsoft.Dashboard.Viewer.Elements.Table;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiOnlineMapElementVisualizer : StiGdiVisualizer
    {
        public override Control Render(Stimulsoft.Report.Dashboard.IStiElement element)
        {
            // A direct cast is used, so an element that is not a StiOnlineMapElement throws
            // InvalidCastException instead of yielding null.
            var online = (StiOnlineMapElement)element;

            // A non-null result from GetGisMeter selects the GIS control, and null falls back to
            // the online-map control.
            if (online.GetGisMeter() != null)
                return new StiGisElementControl(element);

            else
                return new StiOnlineMapElementControl(element);
        }
    }
}
