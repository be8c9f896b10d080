/*
 * Chooses the WinForms control for a combo-box element by its selection mode, and builds a new
 * control on every Render call.
 */
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.ComboBox;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiComboBoxElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The element must implement IStiComboBoxElement; otherwise the as-cast gives null and
            // reading SelectionMode throws NullReferenceException.
            var comboBox = element as IStiComboBoxElement;

            // Only Single picks the one-item control, and every other mode goes to the
            // multi-select control.
            if (comboBox.SelectionMode == StiItemSelectionMode.Single)
                return new StiOneComboBoxElementControl(element);

            else
                return new StiMultiComboBoxElementControl(element);
        }
		#endregion
	}
}
