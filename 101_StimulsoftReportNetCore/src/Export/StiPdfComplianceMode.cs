/*
 * Compliance levels; None is zero, so it is the default value.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiPdfComplianceMode
    {
        None = 0,
        A1 = 1,
        A2 = 2,
        A3 = 3
    }
}
