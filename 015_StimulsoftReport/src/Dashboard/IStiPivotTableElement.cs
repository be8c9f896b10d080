namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The pivot table element of a dashboard.
    /// </summary>
    public interface IStiPivotTableElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// Gets or sets the conditions of the pivot table's cells.
        /// </summary>
        System.Collections.Generic.List<IStiPivotTableElementCondition> PivotTableConditions { get; set; }
    }
}
