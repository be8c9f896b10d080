// Stand-in for the online map-tile service: it serves no tiles and calls no network. Pages are blank
// and images are empty (null), which the map controls and atoms show as an empty map.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Gis;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public static class StiOnlineMapProvider
    {
        public static string GetScript(IStiElement element, Hashtable mapData) =>
            "<html><body></body></html>";

        public static byte[] GetImage(IStiElement element, Size size, Hashtable mapData, string key, bool isResizing) => null;

        public static byte[] GetImage(Size size, string bingKey, List<string> pushPins, StiGeoMapProviderType provider, int onePointZoom) => null;
    }
}
