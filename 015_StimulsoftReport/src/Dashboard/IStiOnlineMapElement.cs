using Stimulsoft.Base.Meters;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The online map element of a dashboard.
    /// </summary>
    public interface IStiOnlineMapElement : IStiElement
    {
        IStiMeter GetGisMeter();
    }
}
