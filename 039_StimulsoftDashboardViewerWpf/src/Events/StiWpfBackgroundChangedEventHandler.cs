/*
 * Declares the handler signature for background-changed events in the WPF viewer.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Events
{
    public delegate void StiWpfBackgroundChangedEventHandler(object sender, StiWpfBackgroundChangedEventArgs e);
}
