/*
 * A ListViewItem that asks StiAccountV2ThemeHelper to merge its theme when not in the designer,
 * and AccountListView creates these as item containers. The helper tracks loads per control ID, so
 * only the first instance created outside the designer loads the theme file.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
	[DesignTimeVisible(false)]
	public class AccountListViewItem : ListViewItem, IStiAccountV2Control
	{
        #region Fields
        #endregion

        #region Properties
        #endregion

        #region Methods
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.AccountListViewItem;
        }
        #endregion

        #region Events
        #endregion

        #region Constructor
        public AccountListViewItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
