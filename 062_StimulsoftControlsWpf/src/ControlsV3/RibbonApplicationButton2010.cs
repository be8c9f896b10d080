using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Application menu toggle button of the designer's ribbon: checked, it opens the application menu.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonApplicationButton2010 : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonApplicationButton2010;
        }
        #endregion

        #region Constructors
        public RibbonApplicationButton2010()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
