/*
 * Style condition comparisons with fixed explicit values 0 to 9, so stored numbers keep their
 * meaning if members are reordered.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiStyleConditionOperation
    {
        EqualTo = 0,

        NotEqualTo = 1,

        GreaterThan = 2,

        GreaterThanOrEqualTo = 3,

        LessThan = 4,

        LessThanOrEqualTo = 5,

        Containing = 6,

        NotContaining = 7,

        BeginningWith = 8,

        EndingWith = 9
    }
}
