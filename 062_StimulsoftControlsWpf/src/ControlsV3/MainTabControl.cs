using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The tab control of the designer's work area: a page for each report page, the code and the preview.
    /// </summary>
    [DesignTimeVisible(false)]
    public class MainTabControl : System.Windows.Controls.TabControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MainTabControl;
        }
        #endregion

        public MainTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
