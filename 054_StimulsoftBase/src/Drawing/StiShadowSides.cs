namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Specifies the sides of a rectangular element that can display shadow.
	/// </summary>
	[System.Flags]
	public enum StiShadowSides
	{
        /// <summary>
        /// Selects the top shadow side.
        /// </summary>
		Top		= 1,

        /// <summary>
        /// Selects the right shadow side.
        /// </summary>
		Right	= 2,

        /// <summary>
        /// Selects the edge shadow side.
        /// </summary>
		Edge	= 4,

        /// <summary>
        /// Selects the bottom shadow side.
        /// </summary>
		Bottom	= 8,

        /// <summary>
        /// Selects the left shadow side.
        /// </summary>
		Left	= 16,

        /// <summary>
        /// Selects all shadow sides.
        /// </summary>
		All		= 31,
	}
}
