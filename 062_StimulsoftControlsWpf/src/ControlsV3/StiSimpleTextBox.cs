using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box without frame, set into other controls; requests its own theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiSimpleTextBox : StiTextBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSimpleTextBox;
        }
    }
}
