namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the filters of an element are combined with the filters of other elements.
    /// </summary>
    public enum StiFilterInclusionMode
    {
        Normal,

        Include,

        Filtered,

        OutOfShown,

        Or,

        And
    }
}
