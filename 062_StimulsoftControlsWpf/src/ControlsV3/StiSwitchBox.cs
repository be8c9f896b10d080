using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A check box drawn as an on/off switch; differs from StiCheckBox only in the theme style it
    /// requests.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSwitchBox : StiCheckBox
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSwitchBox;
        }
    }
}
