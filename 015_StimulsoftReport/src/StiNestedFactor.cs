/*
 * Nesting factor levels: High (0, the default), Normal, or Low.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiNestedFactor
    {
        High,

        Normal,

        Low
    }
}
