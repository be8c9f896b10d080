/*
 * Sealed drop-down button that identifies itself with its own V2 control ID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class AccountDropDownButton : DropDownButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.AccountDropDownButton;
        /// <summary>
        /// Overridden to always report Win11 theme mode.
        /// </summary>
        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Win11;
        #endregion
    }
}
