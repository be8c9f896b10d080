using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The accounts' check box. It loads the theme of its kind (Themes/V2/<ID>.xaml).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCheckBox : System.Windows.Controls.CheckBox, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiCheckBox;

        public virtual StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion

        public StiCheckBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
