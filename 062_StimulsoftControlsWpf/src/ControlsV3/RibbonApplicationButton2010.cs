using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The application (file) button of the ribbon; checked while the file menu is open.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonApplicationButton2010 : System.Windows.Controls.Primitives.ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonApplicationButton2010;
        }
        #endregion

        public RibbonApplicationButton2010()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
