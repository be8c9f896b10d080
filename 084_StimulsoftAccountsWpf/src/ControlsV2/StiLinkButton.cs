using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// A button that looks like a hyperlink. It loads the theme of its kind (Themes/V2/<ID>.xaml).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiLinkButton : System.Windows.Controls.Button, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiLinkButton;

        public virtual StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion

        public StiLinkButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
