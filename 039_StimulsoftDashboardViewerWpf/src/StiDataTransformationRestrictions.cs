/*
 * Bit flags, combinable with |, naming restricted data transformations; None restricts nothing.
 */
using System;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    [Flags]
    public enum StiDataTransformationRestrictions
    {
        None = 0,
        Sorts = 1,
        Filters = 2,
        Actions = 4,
        ActionsBeforeGrouping = 8
    }
}
