using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A check box that loads its V2 theme; its subclasses give another identifier or theme mode.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCheckBox : System.Windows.Controls.CheckBox, IStiWpfV2Control
    {
        public StiCheckBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiCheckBox;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
