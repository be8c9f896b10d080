/*
 * Cache thread modes: Off (0, the default), On, or Auto.
 */
#region using


#endregion

namespace Stimulsoft.Report
{
    public enum StiReportCacheThreadMode
    {
        Off,

        On,

        Auto
    }
}
