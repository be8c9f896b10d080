/*
 * Radio button that identifies itself with its own V2 control ID; subclasses keep that ID unless
 * they override GetV2ID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PublishRadioButton : StiRadioButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.PublishRadioButton;
        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion
    }
}
