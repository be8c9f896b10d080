/*
 * A plain ListViewItem subclass that AccountListView uses as its row container. It adds no
 * members.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class AccountListViewItem : ListViewItem
    {
    }
}
