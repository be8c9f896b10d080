/*
 * A ListView that builds an AccountListViewItem container for each row and is hidden from designer
 * toolboxes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class AccountListView : ListView
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that is already an AccountListViewItem serves as its own container; any
            // other item is wrapped in a new one.
            return item is AccountListViewItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccountListViewItem();
        }
    }
}
