using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box that loads the V3 theme; its subclasses override GetV3ID only to pick another style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTextBox : System.Windows.Controls.TextBox, IStiWpfV3Control
    {
        public StiTextBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTextBox;
        }
    }
}
