using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tab of StiTopTabControl; loads the V3 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTopTabItem : System.Windows.Controls.TabItem, IStiWpfV3Control
    {
        public StiTopTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTopTabItem;
        }
    }
}
