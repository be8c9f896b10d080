namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The viewer's buttons that switch an element between its saved views.
    /// </summary>
    public static class StiUserViewStatesMenuHelper
    {
        /// <summary>
        /// True where the element keeps saved views and has more than one to switch between.
        /// </summary>
        public static bool IsAllowUserViewStatesChanging(IStiElement element)
        {
            return (element as IStiUserViewStates)?.UserViewStates?.Count > 1;
        }
    }
}
