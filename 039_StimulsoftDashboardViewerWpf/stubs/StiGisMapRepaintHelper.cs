// Stand-in: the helper that makes the WPF GIS map control of the online map elements, whose tiles come from the
// map-tile service. That service is not reached, so no control is made (null): the element then keeps no child.
using System.Windows.Media;

namespace Stimulsoft.Base.Gis
{
    internal static class StiGisMapRepaintHelper
    {
        public static IStiGisMapControl CreateWpfControl(FontFamily font) => null;
    }
}
