/*
 * Picks the tree view control by selection mode. Single selection gets the one-item control, and
 * every other mode gets the multi-select control. The element must implement IStiTreeViewElement,
 * or reading SelectionMode throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeView;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiTreeViewElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var treeView = element as IStiTreeViewElement;
            if (treeView!.SelectionMode == StiItemSelectionMode.One)
            {
                return new StiWpfOneTreeViewElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
            else
            {
                return new StiWpfMultiTreeViewElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
