namespace Stimulsoft.Base.Maps
{
	/// <summary>
	/// Serialized by member name, so renaming a member breaks existing JSON.
	/// </summary>
	[Stimulsoft.Base.Json.JsonConverter(typeof(Stimulsoft.Base.Json.Converters.StringEnumConverter))]
	public enum StiMapsGeomIdent : int
	{
		MoveTo = 1,
		Line = 2,
		Bezier = 3,
		Beziers = 4,
		Close = 5
	}
}
