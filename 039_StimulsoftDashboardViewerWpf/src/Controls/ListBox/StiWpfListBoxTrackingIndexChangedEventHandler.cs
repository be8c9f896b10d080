/*
 * Declares the handler signature for list box tracking-index change events.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox
{
    public delegate void StiWpfListBoxTrackingIndexChangedEventHandler(object sender, StiWpfListBoxTrackingIndexChangedEventArgs e);
}
