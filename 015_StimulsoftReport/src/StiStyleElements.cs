#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The parts of a component's look that a style takes from a component.
    /// </summary>
    [Flags]
    public enum StiStyleElements
    {
        Font = 1,

        Border = 2,

        Brush = 4,

        TextBrush = 8,

        /// <summary>
        /// The horizontal and vertical alignment of the text.
        /// </summary>
        TextOptions = 16,

        All = Font | Border | Brush | TextBrush | TextOptions
    }
}
