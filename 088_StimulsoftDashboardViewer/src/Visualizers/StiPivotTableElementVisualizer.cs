/*
 * Wraps a dashboard element in a new StiPivotTableElementControl. Every Render call builds a fresh
 * control from the element as given, with no caching and no type check.
 */
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.PivotTable;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiPivotTableElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            return new StiPivotTableElementControl(element);
        }
		#endregion
	}
}
