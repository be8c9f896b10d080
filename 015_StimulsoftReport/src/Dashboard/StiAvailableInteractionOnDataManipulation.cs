/*
 * Flags for data-manipulation permissions; All is 15, the four flags 1, 2, 4 and 8 combined, and
 * None is 0.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Dashboard;

[Flags]
internal enum StiAvailableInteractionOnDataManipulation
{
    AllowSorting = 1,
    AllowFiltering = 2,
    AllowDrillDown = 4,
    AllowColumnSelection = 8,

    All = 15,
    None = 0
}
