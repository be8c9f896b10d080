namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Whether a number box element selects one value or a range.
    /// </summary>
    public enum StiNumberSelectionMode
    {
        Single,

        Range
    }
}
