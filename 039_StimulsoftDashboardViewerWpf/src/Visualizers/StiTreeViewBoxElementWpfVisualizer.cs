/*
 * Picks the tree view box control by selection mode. Single selection gets the one-item control,
 * and every other mode gets the multi-select control. The element must implement
 * IStiTreeViewBoxElement, or reading SelectionMode throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeViewBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiTreeViewBoxElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var treeViewBox = element as IStiTreeViewBoxElement;
            if (treeViewBox!.SelectionMode == StiItemSelectionMode.One)
            {
                return new StiWpfOneTreeViewBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
            else
            {
                return new StiWpfMultiTreeViewBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
