using Stimulsoft.Base;
using Stimulsoft.Base.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Gis
{
	/// <summary>
	/// Describes the type of geographic providers.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum StiGeoMapProviderType
	{
		/// <summary>
		/// Open street map, more: https://www.openstreetmap.org/about
		/// </summary>
		OpenStreetMap = 0,

		/// <summary>
		/// Open cycle map, more: http://www.opencyclemap.org/
		/// </summary>
		OpenCycleMap = 1,

		/// <summary>
		/// Open cycle map landscape, more: http://www.opencyclemap.org/
		/// </summary>
		OpenCycleMapLandscape = 2,

		/// <summary>
		/// Open cycle map transport, more: http://www.opencyclemap.org/
		/// </summary>
		OpenCycleMapTransport = 3,

		/// <summary>
		/// Map based on the public info of the portal wikimapia.org
		/// </summary>
		Wikimapia = 4,

		/// <summary>
		/// Microsoft Bing Maps, more: https://www.bingmapsportal.com/
		/// </summary>
		Bing = 5,

		/// <summary>
		/// Microsoft Bing Maps (Satellite)
		/// </summary>
		BingSatellite = 6,

		/// <summary>
		/// Microsoft Bing Maps (Hybrid)
		/// </summary>
		BingHybrid = 7,

		/// <summary>
		/// Microsoft Bing Maps (OrdnanceSurvey)
		/// </summary>
		BingOS = 8,

		/// <summary>
		/// Google map, more: https://developers.google.com/maps/documentation/staticmaps/
		/// </summary>
		Google = 9,

		/// <summary>
		/// Google map satellite.
		/// </summary>
		GoogleSatellite = 10,

		/// <summary>
		/// Google map terrain.
		/// </summary>
		GoogleTerrain = 11,

		/// <summary>
		/// Google Chinese Maps, more: https://developers.google.com/maps/choose-maps-data-provider
		/// </summary>
		GoogleChina = 12,

		/// <summary>
		/// Google Chinese Hybrid Maps
		/// </summary>
		GoogleChinaSatellite = 13,


		/// <summary>
		/// Google Chinese Maps (Terrain)
		/// </summary>
		GoogleChinaTerrain = 14,

		/// <summary>
		/// Yandex map, more: http://api.yandex.ru/maps/doc/staticapi/1.x//dg/concepts/about.xml
		/// </summary>
		YandexMap = 15,


		/// <summary>
		/// Yandex map sattelite.
		/// </summary>
		YandexSatelliteMap = 16,

		/// <summary>
		/// Base map service to https://en.mapy.cz/ .
		/// </summary>
		Czech = 17,

		/// <summary>
		/// Satellite map service to https://en.mapy.cz/ .
		/// </summary>
		CzechSatellite = 18,

		/// <summary>
		/// Turist map service to https://en.mapy.cz/ .
		/// </summary>
		CzechTurist = 19,

		/// <summary>
		/// Turist map winter service to https://en.mapy.cz/ .
		/// </summary>
		CzechTuristWinter = 20,

		/// <summary>
		/// Geographic map service to https://en.mapy.cz/ .
		/// </summary>
		CzechGeographic = 21,

		/// <summary>
		/// ArcGIS (Street Map) World 2D service.
		/// </summary>
		ArcGISStreetMapWorld2D = 22,
	}
}
