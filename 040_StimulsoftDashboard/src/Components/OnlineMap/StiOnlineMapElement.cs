using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    /// <summary>
    /// The online map element.
    /// </summary>
    public class StiOnlineMapElement : StiElement, IStiOnlineMapElement
    {
    }
}
