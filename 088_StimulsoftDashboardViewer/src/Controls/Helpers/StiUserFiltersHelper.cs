/*
 * Tells whether an element supports user filters and holds at least one. An element without
 * IStiUserFilters, or with a null or empty list, yields false.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    internal static class StiUserFiltersHelper
    {
        internal static bool IsFilterPresent(IStiElement element)
        {
            var userFilterable = element as IStiUserFilters;

            if (userFilterable == null)
                return false;

            return userFilterable.UserFilters != null && userFilterable.UserFilters.Count > 0;
        }
    }
}
