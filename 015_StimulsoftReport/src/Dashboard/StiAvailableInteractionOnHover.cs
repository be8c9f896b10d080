/*
 * Flags for hover interactions; All is 3, which is ShowToolTip and ShowHyperlink together.
 */
using System;

namespace Stimulsoft.Report.Dashboard;

[Flags]
internal enum StiAvailableInteractionOnHover
{
    ShowToolTip = 1,
    ShowHyperlink = 2,

    None = 0,
    All = 3
}
