/*
 * Range types numbered from one; StiPagesRange sets All as its initial value.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiRangeType
    {
        All = 1,
        CurrentPage = 2,
        Pages = 3
    }
}
