/*
 * HTML output types numbered from one; the default zero is unnamed.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHtmlType
    {
        Html = 1,
        Html5 = 2,
        Mht = 3
    }
}
