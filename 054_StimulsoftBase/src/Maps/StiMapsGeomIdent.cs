/*
 * Lists geometry step kinds numbered 1 to 5, which Json.NET writes and reads as their names rather
 * than numbers.
 */
namespace Stimulsoft.Base.Maps
{
	[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
	public enum StiMapsGeomIdent : int
	{
		MoveTo = 1,
		Line = 2,
		Bezier = 3,
		Beziers = 4,
		Close = 5
	}
}
