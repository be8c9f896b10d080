namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The table element of a dashboard; the user's sorts and filters are those of its menus in the viewer and designer.
    /// </summary>
    public interface IStiTableElement : IStiElement, IStiDashboardElementStyle, Stimulsoft.Data.Engine.IStiUserSorts, Stimulsoft.Data.Engine.IStiUserFilters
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
