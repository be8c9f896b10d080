/*
 * Two quality levels numbered from one; zero is left unnamed.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHtmlExportQuality
    {
        High = 1,
        Low = 2
    }
}
