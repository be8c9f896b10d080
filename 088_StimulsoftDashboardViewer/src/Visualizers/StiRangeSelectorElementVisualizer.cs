/*
 * Wraps a dashboard element in a new StiRangeSelectorElementControl. Every Render call builds a
 * fresh control from the element as given, and nothing about the element changes which control is
 * returned.
 */
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.RangeSelector;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiRangeSelectorElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            var rangeSelector = element as IStiRangeSelectorElement;

            return new StiRangeSelectorElementControl(element);
        }
		#endregion
	}
}
