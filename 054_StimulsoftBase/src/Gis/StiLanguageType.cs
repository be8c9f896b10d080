using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Gis
{
	/// <summary>
	/// Describes the language of the labels of an online map.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum StiLanguageType
	{
		English
	}
}
