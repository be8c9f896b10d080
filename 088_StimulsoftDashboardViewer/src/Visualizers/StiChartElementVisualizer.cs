/*
 * Wraps a dashboard element in a new StiChartElementControl. Every Render call builds a fresh
 * control from the element as given, with no caching and no type check here.
 */
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Chart;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiChartElementVisualizer : StiAtomElementVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiChartElementControl(element);
        }
		#endregion
	}
}
