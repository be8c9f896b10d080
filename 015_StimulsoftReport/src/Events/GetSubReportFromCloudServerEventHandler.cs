/*
 * Subreport handler; GetSubReport returns e.Value, not this delegate's return value.
 */
namespace Stimulsoft.Report.Events
{
	public delegate StiReport GetSubReportFromCloudServerEventHandler(object sender, GetSubReportFromCloudServerEventArgs e);
}
