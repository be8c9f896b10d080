using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The tab control of the designer's docked panels (properties, dictionary, report tree).
    /// </summary>
    [DesignTimeVisible(false)]
    public class DockingTabControl : System.Windows.Controls.TabControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DockingTabControl;
        }
        #endregion

        public DockingTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
