/*
 * A ListView that reports its own V3 control ID, passes itself to
 * StiWpfV3ThemeHelper.LoadControlTheme when constructed, and wraps each item in an
 * AccountListViewItem container.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class AccountListView : ListView, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.AccountListView;
        }

        #endregion

        #region Constructor

        public AccountListView()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion

        #region Overridens

        /// <summary>
        /// An item that already is an AccountListViewItem serves as its own container, so no second
        /// wrapper is made around it.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AccountListViewItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccountListViewItem();
        }

        #endregion
    }
}
