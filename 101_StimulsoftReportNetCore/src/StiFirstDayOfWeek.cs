/*
 * Monday is zero, so it is the default value.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiFirstDayOfWeek
    {
        Monday = 0,
        Sunday = 1
    }
}
