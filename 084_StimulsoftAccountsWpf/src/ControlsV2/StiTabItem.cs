/*
 * A TabItem that loads the Default account theme when constructed, except in the designer, and
 * reports StiTabItem as its StiAccountV2ControlID.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTabItem : System.Windows.Controls.TabItem, IStiAccountV2Control
    {
        #region Constructors

        public StiTabItem()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #endregion

        #region IStiAccountV2Control
        /// <summary>
        /// Virtual so that derived tab items can report their own control ID.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiTabItem;
        }
        #endregion
    }
}
