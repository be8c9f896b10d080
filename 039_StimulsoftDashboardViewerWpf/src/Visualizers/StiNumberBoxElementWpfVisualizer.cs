/*
 * Picks the control by view mode. NumberBox mode gets the number box control, and every other mode
 * gets the slider control. The element must implement IStiNumberBoxElement, or reading ViewMode
 * throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.NumberBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiNumberBoxElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var numberBox = element as IStiNumberBoxElement;
            if (numberBox!.ViewMode == StiNumberViewMode.NumberBox)
            {
                return new StiWpfNumberBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }           
            else
            {
                return new StiSliderNumberBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
