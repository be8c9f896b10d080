/*
 * Picks the combo box control by selection mode. Single selection gets the one-item control, and
 * every other mode gets the multi-select control. The element must implement IStiComboBoxElement,
 * or reading SelectionMode throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.ComboBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiComboBoxElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var comboBox = element as IStiComboBoxElement;
            if (comboBox!.SelectionMode == StiItemSelectionMode.One)
            {
                return new StiWpfOneComboBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
            else
            {
                return new StiWpfMultiComboBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
