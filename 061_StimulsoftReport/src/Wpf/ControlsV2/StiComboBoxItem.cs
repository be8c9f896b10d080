using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// An item of StiComboBox that loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiComboBoxItem : System.Windows.Controls.ComboBoxItem, IStiWpfV2Control
    {
        public StiComboBoxItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiComboBoxItem;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
