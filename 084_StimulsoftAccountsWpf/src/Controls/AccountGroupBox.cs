/*
 * A plain GroupBox subclass, hidden from designer toolboxes, that adds no members.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class AccountGroupBox : GroupBox
    {
    }
}
