/*
 * Interaction kinds: sorting, drill-down to a page, or collapsing.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiInteractionType
    {
        Sorting,

        DrillDownPage,

        Collapsing
    }
}
