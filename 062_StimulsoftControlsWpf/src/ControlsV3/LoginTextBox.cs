using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The text box of the sign-in and account forms: a text box with a watermark in the sign-in
    /// look.
    /// </summary>
    [DesignTimeVisible(false)]
    public class LoginTextBox : StiTextBoxWithWatermark
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.LoginTextBox;
        }
    }
}
