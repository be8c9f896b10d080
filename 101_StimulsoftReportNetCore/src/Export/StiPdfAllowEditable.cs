/*
 * Two choices numbered from one, so zero is neither No nor Yes.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiPdfAllowEditable
    {
        No = 1,
        Yes = 2
    }
}
