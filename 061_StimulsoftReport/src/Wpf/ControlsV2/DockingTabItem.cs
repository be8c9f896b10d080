/*
 * Provides a TabItem subclass that loads its default theme outside the designer and reports its
 * own control identifier.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DockingTabItem : TabItem, IStiWpfV2Control
    {
        #region Constructors
        public DockingTabItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region Methods

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DockingTabItem;
        }
        #endregion
    }
}
