/*
 * A text box that inherits all behavior from StiTextBox; GetV3ID is overridden to report the
 * PropertyGridTextBoxV1 id.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class PropertyGridTextBoxV1 : StiTextBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridTextBoxV1;
        }
    }
}
