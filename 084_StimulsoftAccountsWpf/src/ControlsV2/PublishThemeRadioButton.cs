/*
 * Sealed radio button that reports its own V2 control ID and overrides theme mode to always be
 * Default.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PublishThemeRadioButton : StiRadioButton
    {
        #region IStiAccountV2Control
        public override StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.PublishThemeRadioButton;
        public override StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion
    }
}
