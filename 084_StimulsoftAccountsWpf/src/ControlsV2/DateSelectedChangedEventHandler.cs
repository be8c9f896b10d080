/*
 * Declares the handler signature for events that pass a sender and
 * DateSelectedChangedRoutedEventArgs.
 */
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public delegate void DateSelectedChangedEventHandler(object sender, DateSelectedChangedRoutedEventArgs e);
}
