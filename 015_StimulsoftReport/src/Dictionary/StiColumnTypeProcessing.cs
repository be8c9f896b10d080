namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how the types of the loaded columns of a SQL data source are treated.
    /// </summary>
    public enum StiColumnTypeProcessing
    {
        /// <summary>
        /// The columns keep the types which the database gives.
        /// </summary>
        None,

        /// <summary>
        /// The loaded values are cast to the types of the data source's columns.
        /// </summary>
        CastToColumnType
    }
}
