namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The view-state buttons of an element's title: they are offered where the element keeps user view states.
    /// </summary>
    public static class StiUserViewStatesMenuHelper
    {
        public static bool IsAllowUserViewStatesChanging(IStiElement element)
        {
            return element is IStiUserViewStates;
        }
    }
}
