/*
 * Chooses one of four list-box controls from two settings, orientation and selection mode, and
 * builds a new control on every Render call.
 */
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.ListBox;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiListBoxElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The cast targets the concrete StiListBoxElement and not an interface. Any other
            // element type gives null here, and the Orientation read then throws
            // NullReferenceException.
            var listBox = element as StiListBoxElement;

            // Only Horizontal takes this branch, and every other orientation falls to the vertical
            // controls below. For example, Horizontal with a non-Single mode yields
            // StiMultiHorizontalListBoxElementControl.
            if (listBox.Orientation == StiItemOrientation.Horizontal)
            {
                if (listBox.SelectionMode == StiItemSelectionMode.Single)
                    return new StiOneHorizontalListBoxElementControl(element);

                else
                    return new StiMultiHorizontalListBoxElementControl(element);
            }

            else
            {
                // Vertical case: Single gives the one-item list box, and any other mode gives the
                // multi-select list box.
                if (listBox.SelectionMode == StiItemSelectionMode.Single)
                    return new StiOneListBoxElementControl(element);

                else
                    return new StiMultiListBoxElementControl(element);
            }
        }
		#endregion
	}
}
