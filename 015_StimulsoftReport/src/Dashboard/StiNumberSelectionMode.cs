namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Whether a number box element selects one value or a range.
    /// </summary>
    public enum StiNumberSelectionMode
    {
        Single,

        Range,

        /// <summary>The names other versions give to Single (one value) and Range (a range entered by hand).</summary>
        Value = Single,
        Manual = Range
    }
}
