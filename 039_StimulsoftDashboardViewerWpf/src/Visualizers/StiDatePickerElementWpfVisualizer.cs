/*
 * Picks the date picker control by view mode. Slider mode gets the slider control, and every other
 * mode gets the standard picker. The element must implement IStiDatePickerElement, or reading
 * ViewMode throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.DatePicker;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiDatePickerElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var datePicker = element as IStiDatePickerElement;
            if (datePicker!.ViewMode == StiDateViewMode.Slider)
            {
                return new StiWpfSliderDatePickerElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
            else
            {
                return new StiWpfDatePickerElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
