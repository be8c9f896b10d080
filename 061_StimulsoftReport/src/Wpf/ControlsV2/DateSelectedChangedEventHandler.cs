/*
 * Delegate signature for handlers notified when a selected date changes.
 */
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public delegate void DateSelectedChangedEventHandler(object sender, DateSelectedChangedRoutedEventArgs e);
}
