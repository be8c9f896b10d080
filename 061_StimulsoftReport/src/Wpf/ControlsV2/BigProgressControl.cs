using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The large progress mark shown while a report or dashboard is being prepared; loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class BigProgressControl : System.Windows.Controls.Control, IStiWpfV2Control
    {
        public BigProgressControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.BigProgressControl;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
