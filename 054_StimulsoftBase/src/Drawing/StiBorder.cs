using System;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Specifies the ID of the border component of object.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiBorderIdent
	{
		/// <summary>
		/// Simple border.
		/// </summary>
		Border = 1,

		/// <summary>
		/// Extended border.
		/// </summary>
		AdvancedBorder = 2
	}

    /// <summary>
    /// Specifies the sides of a border.
    /// </summary>
    [System.Flags]
    public enum StiBorderSides
    {
        /// <summary>
        /// No borders are specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// All borders are specified.
        /// </summary>
        All = StiBorderSides.Top | StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom,

        /// <summary>
        /// Specifies the top border.
        /// </summary>
        Top = 0x1,

        /// <summary>
        /// Specifies the left border.
        /// </summary>
        Left = 0x2,

        /// <summary>
        /// Specifies the right border.
        /// </summary>
        Right = 0x4,

        /// <summary>
        /// Specifies the bottom border.
        /// </summary>
        Bottom = 0x8
    }
}
