// Stand-in for the online map-tile service's helper: the map data it would build from the element's
// data table feeds only that service (StiOnlineMapProvider, itself a stand-in), so it answers no points.
using System.Collections;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Helpers
{
    public static class StiOnlineMapHelper
    {
        public static Hashtable CalculateMapData(StiDataTable dataTable, StiOnlineMapElement element) => new Hashtable();
    }
}
