/*
 * Wraps a dashboard element in a new StiTextElementControl. Every Render call builds a fresh
 * control from the element as given, without caching or a type check.
 */
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Text;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiTextElementVisualizer : StiAtomElementVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiTextElementControl(element);
        }
		#endregion
	}
}
