namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes when the value of a total is calculated or reset.
    /// </summary>
    public enum StiTotalEvent
    {
        /// <summary>
        /// Never.
        /// </summary>
        Never,

        /// <summary>
        /// On each record of the data.
        /// </summary>
        OnEachRecord
    }
}
