/*
 * Callback type for handlers that take a sender and StiCloudSeriesTypeEventArgs.
 */
namespace Stimulsoft.Report.WpfDesign.Chart
{
    public delegate void StiCloudSeriesTypeEventHandler(object sender, StiCloudSeriesTypeEventArgs e);
}
