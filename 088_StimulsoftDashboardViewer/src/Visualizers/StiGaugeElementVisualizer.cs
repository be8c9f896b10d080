/*
 * Wraps a dashboard element in a new StiGaugeElementControl. Every Render call builds a fresh
 * control from the element as given, without caching or a type check.
 */
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Gauge;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiGaugeElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiGaugeElementControl(element);
        }
		#endregion
	}
}
