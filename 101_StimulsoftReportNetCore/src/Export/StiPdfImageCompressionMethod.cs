/*
 * Two compression methods numbered from one; zero is unnamed.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiPdfImageCompressionMethod
    {
        Jpeg = 1,
        Flate = 2
    }
}
