/*
 * Flags for click interactions; All is 15, which is 1, 2, 4 and 8 combined.
 */
using System;

namespace Stimulsoft.Report.Dashboard;

[Flags]
internal enum StiAvailableInteractionOnClick
{
    ShowDashboard = 1,
    OpenHyperlink = 2,
    ApplyFilter = 4,
    DrillDown = 8,

    None = 0,
    All = 15
}
