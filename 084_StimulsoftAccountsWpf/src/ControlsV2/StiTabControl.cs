/*
 * A TabControl that loads the Default account theme when constructed, except in the designer, and
 * reports StiTabControl as its StiAccountV2ControlID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTabControl : System.Windows.Controls.TabControl, IStiAccountV2Control
    {
        #region Constructors

        public StiTabControl()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #endregion

        #region IStiAccountV2Control
        /// <summary>
        /// Virtual so that derived tab controls can report their own control ID.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiTabControl;
        }
        #endregion
    }
}
