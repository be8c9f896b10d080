// Stand-in: the helper that repaints the GIS maps of the online map elements when their tiles arrive from the map-tile
// service. That service is not reached (no tiles come), so there is nothing to repaint: Init, which the dashboard viewer
// calls when it is made, sets nothing up. CreateWinFormsControl gives the GIS map control, which draws the geometries
// without tiles.
namespace Stimulsoft.Base.Gis
{
    internal static class StiGisMapRepaintHelper
    {
        public static void Init()
        {
        }

        public static IStiGisMapControl CreateWinFormsControl()
        {
            return new StiGisMapControl();
        }
    }
}
