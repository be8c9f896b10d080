/*
 * Numbered one to three, with the same names and values as StiHtmlExportMode.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiReportDisplayMode
    {
        Span = 1,
        Div = 2,
        Table = 3,
    }
}
