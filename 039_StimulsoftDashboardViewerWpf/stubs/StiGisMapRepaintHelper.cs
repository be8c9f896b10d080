// Stand-in: the helper that makes the WPF GIS map control of the online map elements, whose tiles come from the
// map-tile service. That service is not reached, so no tiles lie under the map: the control made here draws the GIS data
// (the geometries of the element's GIS column) without them.
using System.Windows.Media;

namespace Stimulsoft.Base.Gis
{
    internal static class StiGisMapRepaintHelper
    {
        public static IStiGisMapControl CreateWpfControl(FontFamily font) => new StiWpfGisMapControl();
    }
}
