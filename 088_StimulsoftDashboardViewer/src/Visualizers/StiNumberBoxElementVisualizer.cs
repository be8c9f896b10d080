/*
 * Chooses the WinForms control for a number-box element by its view mode, and builds a new control
 * on every Render call.
 */
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.NumberBox;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiNumberBoxElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The element must implement IStiNumberBoxElement; otherwise the as-cast gives null
            // and reading ViewMode throws NullReferenceException.
            var numberBox = element as IStiNumberBoxElement;

            // The test is negated: every mode except Slider gets the plain number box, and only
            // Slider gets the slider control.
            if (numberBox.ViewMode != StiNumberViewMode.Slider)
                return new StiNumberBoxElementControl(element);

            else
                return new StiSliderNumberBoxElementControl(element);
        }
		#endregion
	}
}
