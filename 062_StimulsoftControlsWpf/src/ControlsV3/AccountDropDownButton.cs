using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The drop-down button of the account (the user's logo and name, the notifications); differs
    /// from DropDownButton only in the theme style it requests.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class AccountDropDownButton : DropDownButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.AccountDropDownButton;
        }
    }
}
