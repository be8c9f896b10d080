using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// This enum incapulate  flags for Anchor's Style.
    /// </summary>
    [Flags]
    public enum StiAnchorMode
    {
        /// <summary>
        /// Specifies that no side is anchored.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that the top ShapeRectangle is anchored. 
        /// </summary>
        Top = 1,
		
        /// <summary>
        /// Specifies that the bottom ShapeRectangle is anchored. 
        /// </summary>
        Bottom = 2,
		
        /// <summary>
        /// Specifies that the left ShapeRectangle is anchored. 
        /// </summary>
        Left = 4,

        /// <summary>
        /// Specifies that the right ShapeRectangle is anchored. 
        /// </summary>
        Right = 8
    }
}
