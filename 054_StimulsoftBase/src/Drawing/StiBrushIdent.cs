using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Specifies the ID of the brush using.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiBrushIdent
	{
        /// <summary>
        /// Default is pinned to 8, so Empty through Hatch keep the values 1 to 7 in declaration
        /// order.
        /// </summary>
        Default = 8,

		/// <summary>
		/// Empty brush. If this item is used, the object will not be filled.
		/// </summary>
		Empty = 1,

		/// <summary>
		/// Solid brush. This brush is equal to standard SolidBrush.
		/// </summary>
		Solid,

		/// <summary>
		/// Gradient brush. If this item is used, the object will be filled by gradient.
		/// This brush can have two colors. Start color and End color.
		/// </summary>
		Gradient,

		/// <summary>
		/// Linear gradient brush. This brush can have any count of colors.
		/// </summary>
		LinearGradient,

		/// <summary>
		/// Glare gradient brush. If this item is used, the object will be filled by gradient.
		/// This brush can have two colors. Start color and End color.
		/// </summary>
		Glare,

		/// <summary>
		/// Glass gradient brush. If this item is used, the object will be filled by gradient.
		/// This brush can have two colors. Start color and End color.
		/// </summary>
		Glass,

		/// <summary>
		/// Hatch brush. This brush is equal to standard HatchBrush brush.
		/// </summary>
		Hatch,

        /// <summary>
        /// Style is pinned to 9. A member added after Hatch without a value would take 8 and clash
        /// with Default.
        /// </summary>
        Style = 9
	}
}
