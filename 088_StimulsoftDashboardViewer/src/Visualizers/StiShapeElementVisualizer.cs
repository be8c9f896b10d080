/*
 * Wraps a dashboard element in a new StiShapeElementControl. Every Render call builds a fresh
 * control from the element as given, with no caching and no type check here.
 */
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Shape;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiShapeElementVisualizer : StiAtomElementVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiShapeElementControl(element);
        }
		#endregion
	}
}
