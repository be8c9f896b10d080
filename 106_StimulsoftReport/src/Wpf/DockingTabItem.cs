/*
 * Declares an empty TabItem subclass that adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf
{
    public class DockingTabItem : TabItem
    {
    }
}
