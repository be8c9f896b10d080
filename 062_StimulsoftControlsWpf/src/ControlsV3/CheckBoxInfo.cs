using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A check box of a setup form; requests its own theme style.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class CheckBoxInfo : StiCheckBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.CheckBoxInfo;
        }
    }
}
