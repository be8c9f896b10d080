/*
 * A bare Control subclass, hidden from designer toolboxes, with no members of its own.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudVerticalDotSeparator : Control
    {
    }
}
