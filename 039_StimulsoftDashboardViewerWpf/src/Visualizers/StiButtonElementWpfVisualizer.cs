/*
 * Chooses a control by button type. A plain button gets the button control; a radio button or any
 * other type gets the check-button control. The element must be a StiButtonElement, or reading
 * Type throws.
 */
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Buttons;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiButtonElementWpfVisualizer : StiAtomElementWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var button = element as StiButtonElement;
            switch (button!.Type)
            {
                case StiButtonType.Button:
                    return new StiWpfButtonElementControl((StiWpfDashboardViewerControl)viewer, element);

                case StiButtonType.RadioButton:
                    // The final argument turns on radio behavior; it is false for every type that
                    // is neither button nor radio.
                    return new StiWpfCheckButtonElementControl((StiWpfDashboardViewerControl)viewer, element, true);

                default:
                    return new StiWpfCheckButtonElementControl((StiWpfDashboardViewerControl)viewer, element, false);
            }
        }
        #endregion
    }
}
