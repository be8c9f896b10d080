/*
 * Wraps a panel element in a new StiPanelElementControl on every Render call. The as-cast hands
 * any element that is not a StiPanelElement to the constructor as null.
 */
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Chart;
using Stimulsoft.Dashboard.Viewer.Elements.Panel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiPanelElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiPanelElementControl(element as StiPanelElement);
        }
		#endregion
	}
}
