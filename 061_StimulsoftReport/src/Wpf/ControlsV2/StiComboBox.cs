using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A combo box that loads its V2 theme; its subclasses give another identifier or theme mode.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiComboBox : System.Windows.Controls.ComboBox, IStiWpfV2Control
    {
        public StiComboBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiComboBox;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
