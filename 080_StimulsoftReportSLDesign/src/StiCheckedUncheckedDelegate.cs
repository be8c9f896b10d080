/*
 * Handler signature shared by checked and unchecked notifications, taking RoutedEventArgs.
 */
using System.Windows;

namespace Stimulsoft.Report.SLDesign
{
    public delegate void StiCheckedUncheckedDelegate(object sender, RoutedEventArgs e);
}
