/*
 * A drop-down button that inherits all popup behaviour and reports the DropDownButtonWhite control
 * ID.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class DropDownButtonWhite : DropDownButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DropDownButtonWhite;
        }
    }
}
