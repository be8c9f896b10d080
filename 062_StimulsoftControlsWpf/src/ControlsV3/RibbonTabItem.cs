using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A page of the designer's ribbon (home, page, layout…).
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonTabItem : System.Windows.Controls.TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonTabItem;
        }
        #endregion

        public RibbonTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
