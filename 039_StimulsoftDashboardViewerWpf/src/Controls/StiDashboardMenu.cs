/*
 * A WPF Menu subclass hidden from the toolbox and design surface, adding no behavior beyond Menu.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDashboardMenu : Menu
    {
        #region Constructor
        public StiDashboardMenu()
        {
            
        }
        #endregion
    }
}
