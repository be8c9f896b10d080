/*
 * Picks the list box control by selection mode. Single selection gets the one-item control, and
 * every other mode gets the multi-select control. The element must implement IStiListBoxElement,
 * or reading SelectionMode throws.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.ListBox;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiListBoxElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var listBox = element as IStiListBoxElement;
            if (listBox!.SelectionMode == StiItemSelectionMode.One)
            {
                return new StiWpfOneListBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
            else
            {
                return new StiWpfMultiListBoxElementControl((StiWpfDashboardViewerControl)viewer, element);
            }
        }
        #endregion
    }
}
