/*
 * Handler signature for checking a drill-down report, taking StiCheckDrillDownReportEventArgs.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void StiCheckDrillDownReportEventHandler(object sender, StiCheckDrillDownReportEventArgs e);
}
