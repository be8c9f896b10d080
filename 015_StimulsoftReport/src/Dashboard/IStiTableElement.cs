namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The table element of a dashboard.
    /// </summary>
    public interface IStiTableElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// Gets or sets the conditions of the table's cells.
        /// </summary>
        System.Collections.Generic.List<IStiTableElementCondition> TableConditions { get; set; }

        /// <summary>
        /// Makes the columns of the table from the columns of the data source.
        /// </summary>
        void CreateMeters(Stimulsoft.Report.Dictionary.StiDataSource dataSource);
    }
}
