namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The sign-in button of the authorization pages.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class CloudLoginButton : StiButton
    {
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.CloudLoginButton;
    }
}
