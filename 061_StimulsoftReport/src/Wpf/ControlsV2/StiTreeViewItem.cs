using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// An item of StiTreeView that loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeViewItem : System.Windows.Controls.TreeViewItem, IStiWpfV2Control
    {
        public StiTreeViewItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTreeViewItem;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
