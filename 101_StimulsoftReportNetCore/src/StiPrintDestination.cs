/*
 * Default is zero, so an unset value means Default.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiPrintDestination
    {
        Default = 0,
        Pdf = 1,
        Direct = 2,
        WithPreview = 3
    }
}
