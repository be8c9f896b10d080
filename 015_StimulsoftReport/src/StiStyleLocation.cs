#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Where a component lies in its container, as a style condition tests it.
    /// </summary>
    [Flags]
    public enum StiStyleLocation
    {
        None = 0,

        TopLeft = 1,

        TopCenter = 2,

        TopRight = 4,

        MiddleLeft = 8,

        MiddleCenter = 16,

        MiddleRight = 32,

        BottomLeft = 64,

        BottomCenter = 128,

        BottomRight = 256,

        /// <summary>
        /// Touches the left side of the container.
        /// </summary>
        Left = 512,

        Right = 1024,

        Top = 2048,

        Bottom = 4096,

        /// <summary>
        /// Centred horizontally in the container.
        /// </summary>
        CenterHorizontal = 8192,

        CenterVertical = 16384
    }
}
