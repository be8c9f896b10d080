using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Describes vertical alignment.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiVertAlignment
	{
		/// <summary>
		/// Alignment window to the top.
		/// </summary>
		Top,

		/// <summary>
		/// Alignment window to the center.
		/// </summary>
		Center,

		/// <summary>
		/// Alignment window to the bottom.
		/// </summary>
		Bottom
	}
}
