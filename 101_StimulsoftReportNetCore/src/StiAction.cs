/*
 * Implicitly numbered from zero, so Undefined is the default, and inserting a member shifts every
 * later value.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiAction
    {
        Undefined,
        Resource,
        GetReport,
        OpenReport,
        CreateReport,
        SaveReport,
        PreviewReport,
        GetReportData,
        ExportReport,
        ExportReportResponse,
        EmailReport,
        Variables,
        Sorting,
        DrillDown,
        Collapsing,
        DesignReport
    }
}
