using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A text box of the parameters panel whose value may be empty (null); requests its own theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiNullableTextBox : StiTextBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiNullableTextBox;
        }
    }
}
