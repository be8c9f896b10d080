/*
 * Two explicitly numbered modes; OnePage is zero, so it is the default value.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum DorlaRelViewMode
    {
        OnePage = 0,
        WholeReport = 1
    }
}
