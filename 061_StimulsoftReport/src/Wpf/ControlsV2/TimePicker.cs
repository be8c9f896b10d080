using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Picker of a time of day; loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class TimePicker : System.Windows.Controls.Control, IStiWpfV2Control
    {
        public TimePicker()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.TimePicker;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
