/*
 * Explicit, non-contiguous values; None is zero, so it is the default.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiExportFormat
    {
        None = 0,
        Pdf = 1,
        Excel2007 = 14,
        Word2007 = 15,
        Csv = 17,
        Html = 32,
        Html5 = 36,
        Document = 1000
    }
}
