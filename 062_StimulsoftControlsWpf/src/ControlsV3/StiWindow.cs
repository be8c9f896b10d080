using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Dialog window that loads the V3 theme; the message boxes and dialogs of the controls derive from it.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWindow : System.Windows.Window, IStiWpfV3Control
    {
        public StiWindow()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiWindow;
        }
    }
}
