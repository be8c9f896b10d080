/*
 * Wraps a dashboard element in a new StiIndicatorElementControl. Every Render call builds a fresh
 * control from the element as given, with no caching and no type check here.
 */
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Indicator;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiIndicatorElementVisualizer : StiAtomElementVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiIndicatorElementControl(element);
        }
		#endregion
	}
}
