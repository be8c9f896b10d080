/*
 * A WPF MenuItem subclass hidden from the toolbox and design surface; its left-button override
 * only calls the base handler, so it behaves as a plain MenuItem.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiDashboardMenuItem : MenuItem
    {
        #region Constructor
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        public StiDashboardMenuItem()
        {
        }
        #endregion
    }
}
