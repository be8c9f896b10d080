/*
 * A drop-down button that reports the DropDownStyleButton ID. It is not sealed, so it can be
 * subclassed further.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class DropDownStyleButton : DropDownButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DropDownStyleButton;
        }
    }
}
