namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how the items of a request-from-user variable are sorted.
    /// </summary>
    public enum StiVariableSortDirection
    {
        /// <summary>
        /// The items keep their order.
        /// </summary>
        None,

        Ascending,

        Descending
    }
}
