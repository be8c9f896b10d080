namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes what the SQL command of a data source is.
    /// </summary>
    public enum StiSqlSourceType
    {
        /// <summary>
        /// The command is a query (text).
        /// </summary>
        Table,

        /// <summary>
        /// The command is the name of a stored procedure.
        /// </summary>
        StoredProcedure
    }
}
