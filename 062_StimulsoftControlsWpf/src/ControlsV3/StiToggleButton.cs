using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Base themed toggle button; its sealed subclasses override GetV3ID only to pick another style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiToggleButton : System.Windows.Controls.Primitives.ToggleButton, IStiWpfV3Control
    {
        public StiToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiToggleButton;
        }
    }
}
