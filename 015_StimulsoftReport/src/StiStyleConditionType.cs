/*
 * Style condition type bit flags; ComponentType|ComponentName gives 9.
 */
#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    [Flags]
    public enum StiStyleConditionType
    {
        ComponentType = 1,

        Placement = 2,

        PlacementNestedLevel = 4,

        ComponentName = 8,

        /// <summary>
        /// Location is 16, the highest flag.
        /// </summary>
        Location = 16,
    }
}
