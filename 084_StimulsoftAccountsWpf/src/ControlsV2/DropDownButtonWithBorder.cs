/*
 * Unsealed drop-down button that identifies itself with its own V2 control ID; theme mode stays
 * inherited.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DropDownButtonWithBorder : DropDownButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.DropDownButtonWithBorder;
        #endregion
    }
}
