using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Describes horizontal alignment.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiHorAlignment
	{
		/// <summary>
		/// Align left.
		/// </summary>
		Left,

		/// <summary>
		/// Align center.
		/// </summary>
		Center,

		/// <summary>
		/// Align right.
		/// </summary>
		Right,

		/// <summary>
		/// Stretch to the full width.
		/// </summary>
		Width
	}
}
