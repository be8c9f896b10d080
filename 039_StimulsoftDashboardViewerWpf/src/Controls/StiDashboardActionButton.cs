/*
 * A WPF Button subclass hidden from the toolbox and design surface; it adds no behavior beyond
 * Button.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDashboardActionButton : Button
    {
        #region Constructor
        public StiDashboardActionButton()
        {

        }
        #endregion
    }
}
