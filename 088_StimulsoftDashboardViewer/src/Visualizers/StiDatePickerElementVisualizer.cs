/*
 * Chooses the WinForms control for a date-picker element by its view mode, and builds a new
 * control on every Render call.
 */
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.DatePicker;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiDatePickerElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The element must implement IStiDatePickerElement; otherwise the as-cast gives null
            // and reading ViewMode throws NullReferenceException.
            var datePicker = element as IStiDatePickerElement;

            // Only Slider picks the slider control, and any other view mode gets the standard
            // date-picker control.
            if (datePicker.ViewMode == StiDateViewMode.Slider)
                return new StiSliderDatePickerElementControl(element);

            else
                return new StiDatePickerElementControl(element);
        }
		#endregion
	}
}
