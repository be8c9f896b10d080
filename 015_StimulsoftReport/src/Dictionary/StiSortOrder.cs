namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the order in which the items of the dictionary (totals, data sources) are sorted.
    /// </summary>
    public enum StiSortOrder
    {
        /// <summary>
        /// From A to Z.
        /// </summary>
        Asc,

        /// <summary>
        /// From Z to A.
        /// </summary>
        Desc
    }
}
