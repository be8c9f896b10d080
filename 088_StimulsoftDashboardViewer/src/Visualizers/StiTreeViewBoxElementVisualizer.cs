/*
 * Chooses the WinForms control for a tree-view-box element by its selection mode, and builds a new
 * control on every Render call.
 */
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.TreeViewBox;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiTreeViewBoxElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The element must implement IStiTreeViewBoxElement; otherwise the as-cast gives null
            // and reading SelectionMode throws NullReferenceException.
            var treeViewBox = element as IStiTreeViewBoxElement;

            // Only Single picks the one-item control, and any other mode goes to the multi-select
            // control.
            if (treeViewBox.SelectionMode == StiItemSelectionMode.Single)
                return new StiOneTreeViewBoxElementControl(element);

            else
                return new StiMultiTreeViewBoxElementControl(element);
        }
		#endregion
	}
}
