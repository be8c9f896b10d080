/*
 * Handler signature for fetching a subreport, taking StiGetSubReportEventArgs.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void StiGetSubReportEventHandler(object sender, StiGetSubReportEventArgs e);
}
