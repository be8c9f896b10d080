/*
 * Declares the handler signature that takes a sender and StiReportOpenedInViewerEventArgs.
 */
namespace Stimulsoft.Report.Wpf.Events
{
	public delegate void StiReportOpenedInViewerEventHandler(object sender, StiReportOpenedInViewerEventArgs e);
}
