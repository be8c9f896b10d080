using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Gis;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    /// <summary>
    /// The online map element.
    /// </summary>
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiOnlineMapElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiOnlineMapElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiOnlineMapElement : StiElement, IStiOnlineMapElement
    {
        /// <summary>
        /// Whether the map's points are named by locations or by coordinates.
        /// </summary>
        public StiOnlineMapMode MapMode { get; set; } = StiOnlineMapMode.Location;

        /// <summary>
        /// What colors the locations: one color, a group or a value.
        /// </summary>
        public StiOnlineMapLocationColorType LocationColorType { get; set; } = StiOnlineMapLocationColorType.Single;

        /// <summary>
        /// The map-tile provider of the GIS map, and how the GIS data is drawn on it.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGeoMapProviderType.OpenStreetMap)]
        public StiGeoMapProviderType Provider { get; set; } = StiGeoMapProviderType.OpenStreetMap;

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiOnlineMapGisSettings GisSettings { get; set; } = new StiOnlineMapGisSettings();

        /// <summary>
        /// The user's key of the Bing map service, and the zoom of a map that shows one point.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public string UserBingKey { get; set; }

        [StiSerializable]
        [DefaultValue(10)]
        public int OnePointZoom { get; set; } = 10;

        #region Meters
        /// <summary>
        /// The meters of the map's points: their coordinates or location, the value, color and argument of a location, and the
        /// GIS data with its color, line size and description (each null where not set).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLatitudeMapMeter Latitude { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLongitudeMapMeter Longitude { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLocationMapMeter Location { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLocationValueMapMeter LocationValue { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLocationColorMapMeter LocationColorMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiLocationArgumentMapMeter LocationArgument { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiGisMapMeter Gis { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiGisMapColorMeter GisColor { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiGisMapLineSizeMeter LineSize { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiGisMapDescriptionMeter Description { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The copy gets copies of the meters, so it shares none with this element.
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            var element = (StiOnlineMapElement)base.Clone(cloneProperties);
            element.Latitude = Latitude?.Clone() as StiLatitudeMapMeter;
            element.Longitude = Longitude?.Clone() as StiLongitudeMapMeter;
            element.Location = Location?.Clone() as StiLocationMapMeter;
            element.LocationValue = LocationValue?.Clone() as StiLocationValueMapMeter;
            element.LocationColorMeter = LocationColorMeter?.Clone() as StiLocationColorMapMeter;
            element.LocationArgument = LocationArgument?.Clone() as StiLocationArgumentMapMeter;
            element.Gis = Gis?.Clone() as StiGisMapMeter;
            element.GisColor = GisColor?.Clone() as StiGisMapColorMeter;
            element.LineSize = LineSize?.Clone() as StiGisMapLineSizeMeter;
            element.Description = Description?.Clone() as StiGisMapDescriptionMeter;
            element.GisSettings = GisSettings?.Clone() as StiOnlineMapGisSettings;
            return element;
        }

        public IStiMeter GetGisMeter() => this.Gis;

        public override List<IStiMeter> FetchAllMeters() => GetMeters();

        /// <summary>
        /// The names of the data that the meters read.
        /// </summary>
        public override List<string> RetrieveUsedDataNames() => Stimulsoft.Data.Helpers.StiUsedDataHelper.GetMany(GetMeters());

        /// <summary>
        /// The meters that are set, in a new list.
        /// </summary>
        public override List<IStiMeter> GetMeters()
        {
            return new IStiMeter[] { Latitude, Longitude, Location, LocationValue, LocationColorMeter, LocationArgument, Gis, GisColor, LineSize, Description }.Where(m => m != null).ToList();
        }
        #endregion
    }
}
