using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The drop-down button beside the value boxes of the parameters panel; its popup holds the
    /// values to choose from.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiDropDownButtonV2 : DropDownButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDropDownButtonV2;
        }
    }
}
