namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes by which part the items of a request-from-user variable are sorted.
    /// </summary>
    public enum StiVariableSortField
    {
        /// <summary>
        /// By the keys (the values which the variable takes).
        /// </summary>
        Keys,

        /// <summary>
        /// By the texts which the user sees.
        /// </summary>
        Values
    }
}
