using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The status bar under the designer's ribbon.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonDarkStatusBar : System.Windows.Controls.Primitives.StatusBar, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonDarkStatusBar;
        }
        #endregion

        public RibbonDarkStatusBar()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
