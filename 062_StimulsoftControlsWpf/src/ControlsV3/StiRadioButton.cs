using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Base themed radio button; its sealed subclasses override GetV3ID only to pick another style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiRadioButton : System.Windows.Controls.RadioButton, IStiWpfV3Control
    {
        public StiRadioButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRadioButton;
        }
    }
}
