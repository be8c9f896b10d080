/*
 * A ListView that loads its theme through StiAccountV2ThemeHelper when not in the designer. It
 * wraps each item in an AccountListViewItem, so rows load that control's theme as well.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
	[DesignTimeVisible(false)]
	public class AccountListView : ListView, IStiAccountV2Control
	{
        #region Fields
        #endregion

        #region Properties
        #endregion

        #region Methods
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.AccountListView;
        }
        #endregion

        #region Events
        #endregion

        #region Constructor
        public AccountListView()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion
        /// <summary>
        /// Items that are already AccountListViewItem are shown as they are. Every other item gets
        /// a container from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item) => item is AccountListViewItem;

        protected override DependencyObject GetContainerForItemOverride() => new AccountListViewItem();
    }
}
