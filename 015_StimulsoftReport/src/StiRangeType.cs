/*
 * Page range choices numbered 1 to 3, so the default value 0 has no member.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiRangeType
    {
        All = 1,

        CurrentPage = 2,

        Pages = 3
    }
}
