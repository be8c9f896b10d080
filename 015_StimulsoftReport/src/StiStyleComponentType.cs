#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    [Flags]
    public enum StiStyleComponentType
    {
        /// <summary>No component type (the style condition zone's starting value).</summary>
        None = 0,

        /// <summary>
        /// Flags with no zero member; Text | Chart equals 17.
        /// </summary>
        Text = 1,

        Primitive = 2,

        Image = 4,

        CrossTab = 8,

        Chart = 16,

        CheckBox = 32
    }
}
