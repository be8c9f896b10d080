using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A docked panel of the designer, a page of DockingTabControl.
    /// </summary>
    [DesignTimeVisible(false)]
    public class DockingTabItem : System.Windows.Controls.TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DockingTabItem;
        }
        #endregion

        public DockingTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
