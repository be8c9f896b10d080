namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// How the published application gets the data of one connection of the report.
    /// </summary>
    public enum StiConnectionUsageType
    {
        /// <summary>
        /// The connection of the report is used as it is.
        /// </summary>
        FromReport,
        /// <summary>
        /// The connection is removed from the report and the application defines its own.
        /// </summary>
        Replace,
        /// <summary>
        /// The data is shipped as XML with its schema and registered with RegData.
        /// </summary>
        Xml,
        /// <summary>
        /// The data is shipped as JSON and registered with RegData.
        /// </summary>
        Json,
        /// <summary>
        /// The application registers its own business objects.
        /// </summary>
        BusinessObject
    }
}
