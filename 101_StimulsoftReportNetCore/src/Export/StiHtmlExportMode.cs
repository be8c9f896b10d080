/*
 * Span, Div and Table numbered from one, matching StiReportDisplayMode's values.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHtmlExportMode
    {
        Span = 1,
        Div = 2,
        Table = 3
    }
}
