/*
 * Callback type for handlers that take a sender and an integer index.
 */
namespace Stimulsoft.Report.WpfDesign.Chart
{
    public delegate void StiCloudSeriesLabelsEventHandler(object sender, int index);
}
