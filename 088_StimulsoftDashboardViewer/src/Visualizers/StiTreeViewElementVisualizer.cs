/*
 * Chooses the WinForms control for a tree-view element by its selection mode, and builds a new
 * control on every Render call.
 */
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Viewer.Visualizers;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Viewer.Elements.TreeView;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    public class StiTreeViewElementVisualizer : StiGdiVisualizer
    {
		#region Methods
        public override Control Render(IStiElement element)
        {
            // The element must implement IStiTreeViewElement; otherwise the as-cast gives null and
            // reading SelectionMode throws NullReferenceException.
            var treeView = element as IStiTreeViewElement;

            // Only Single picks the one-item control, and any other mode goes to the multi-select
            // control.
            if (treeView.SelectionMode == StiItemSelectionMode.Single)
                return new StiOneTreeViewElementControl(element);

            else
                return new StiMultiTreeViewElementControl(element);
        }
		#endregion
	}
}
