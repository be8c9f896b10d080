using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Describes horizontal text alignment.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiTextHorAlignment
	{
		/// <summary>
		/// Left alignment.
		/// </summary>
		Left,

		/// <summary>
		/// Center alignment.
		/// </summary>
		Center,

		/// <summary>
		/// Rigth alignment.
		/// </summary>
		Right,

		/// <summary>
		/// Width alignment.
		/// </summary>
		Width
	}
}
