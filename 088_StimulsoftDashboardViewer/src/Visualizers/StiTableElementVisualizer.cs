/*
 * Wraps a dashboard element in a new StiTableElementControl. Every Render call builds a fresh
 * control from the element as given, without caching or a type check.
 */
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.Table;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiTableElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiTableElementControl(element);
        }
		#endregion
	}
}
