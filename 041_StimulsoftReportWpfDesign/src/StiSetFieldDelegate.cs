/*
 * Callback type for handlers that take a sender and WPF RoutedEventArgs.
 */
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public delegate void StiSetFieldDelegate(object sender, RoutedEventArgs e);
}
