using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The sort menu of an element's title: it is offered where the element keeps user sorts and its
    /// interaction lets the user sort.
    /// </summary>
    public static class StiSortMenuHelper
    {
        public static bool IsAllowUserSorting(IStiElement element)
        {
            if (!(element is IStiUserSorts))
                return false;

            var interaction = (element as IStiElementInteraction)?.DashboardInteraction as IStiAllowUserSortingDashboardInteraction;
            return interaction != null && interaction.AllowUserSorting;
        }
    }
}
