/*
 * Print modes start at one; None is one, not the default zero.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiPdfAutoPrintMode
    {
        None = 1,
        Dialog = 2,
        Silent = 3
    }
}
