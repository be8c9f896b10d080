/*
 * Wraps a dashboard element in a new DorlaRelContentElementControl for the viewer. Every Render
 * call builds a fresh control and passes the element through unchanged, with no type check here.
 */
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.WebContent;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class DorlaRelContentElementVisualizer : StiAtomElementVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new DorlaRelContentElementControl(element);
        }
		#endregion
	}
}
