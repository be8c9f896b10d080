using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The footer panel of a window (its buttons). It loads the theme of its kind (Themes/V2/<ID>.xaml).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiChildFooter : System.Windows.Controls.ContentControl, IStiAccountV2Control
    {
        #region IStiAccountV2Control
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiChildFooter;

        public virtual StiAccountV2ThemeMode ThemeMode => StiAccountV2ThemeMode.Default;
        #endregion

        public StiChildFooter()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
