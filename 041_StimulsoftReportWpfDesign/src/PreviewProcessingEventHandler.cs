/*
 * Callback type for handlers that take a sender and PreviewProcessingEventArgs.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public delegate void PreviewProcessingEventHandler(object sender, PreviewProcessingEventArgs e);
}
