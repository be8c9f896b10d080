namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The viewer's menu that lets the user show and hide the columns of a table element.
    /// </summary>
    public static class StiColumnSelectionMenuHelper
    {
        /// <summary>
        /// True where the element's interaction lets the user choose its columns.
        /// </summary>
        public static bool IsAllowUserColumnsSelection(IStiElement element)
        {
            return ((element as IStiElementInteraction)?.DashboardInteraction as IStiTableDashboardInteraction)?.AllowUserColumnSelection == true;
        }
    }
}
