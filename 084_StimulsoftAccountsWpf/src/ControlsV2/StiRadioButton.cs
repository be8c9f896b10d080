using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The accounts' radio button. It loads the theme of its kind (Themes/V2/<ID>.xaml).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiRadioButton : System.Windows.Controls.RadioButton, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiRadioButton;

        public virtual StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion

        public StiRadioButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
