/*
 * Contract for a map control: SetProviderType picks the map provider and how geometry, placemarks
 * and icons look, and InitGeoCommands supplies the geometry. Zoom and AllowLocalCache are
 * settings.
 */
using Stimulsoft.Report.Helpers;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base.Gis
{
    public interface IStiGisMapControl
    {
        void SetProviderType(StiGeoMapProviderType type, Color geometryColor, double geometryLineSize, bool showPlacemark, StiLanguageType language, StiFontIcons icon, Color iconColor);

        void InitGeoCommands(List<string> commands, List<string> colors,
            List<object> lineSizes, List<string> descriptions);

        double Zoom { get; set; }

        bool AllowLocalCache { get; set; }
    }
}
