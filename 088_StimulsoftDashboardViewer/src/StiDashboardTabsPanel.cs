/*
 * Panel for dashboard tabs, hidden from the toolbox, with no outer margin and an inner padding of
 * StiScaleUI.I4 on every side.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Viewer
{
    [ToolboxItem(false)]
    public class StiDashboardTabsPanel : Panel
    {
        public StiDashboardTabsPanel()
        {
            Margin = new Padding(0);

            Padding = new Padding(StiScaleUI.I4);
        }
    }
}
