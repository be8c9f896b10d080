/*
 * Keeps drill-down state for dashboard elements as a stack of filter lists. DrillDown saves the
 * current DrillDownFilters in DrillDownFiltersList, sets a copy with the new rules added, and
 * moves one level deeper. DrillUp reverses this by moving one level up and restoring the saved
 * list. Both methods cast the element to IStiDrillDownElement and expect the level and the saved
 * list to stay in step, so callers check IsDrillUpAvailable or IsDrillDownAvailable first.
 */
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Interactions
{
    internal static class StiDrillDownHelper
    {
        #region Methods

        internal static bool IsDrillAvailable(IStiElement element)
        {
            // All three must hold: the element has an interaction, that interaction supports user
            // drill-down, and AllowUserDrillDown is on.
            if (!(element is IStiElementInteraction interactionElement && interactionElement.DashboardInteraction is IStiAllowUserDrillDownDashboardInteraction dashboardInteraction && dashboardInteraction.AllowUserDrillDown))
                return false;

            return element is IStiDrillDownElement drillDownElement;
        }

        internal static bool IsDrillUpAvailable(IStiElement element)
        {
            if (!IsDrillAvailable(element))
                return false;

            var drillDownElement = element as IStiDrillDownElement;
            return drillDownElement.DrillDownCurrentLevel > 0;
        }

        internal static bool IsDrillDownAvailable(IStiElement element)
        {
            if (!IsDrillAvailable(element))
                return false;

            var drillDownElement = element as IStiDrillDownElement;
            // Levels run from 0 to DrillDownLevelCount - 1; with a count of 3, drilling down is
            // offered at levels 0 and 1 and drilling up at levels 1 and 2.
            return drillDownElement.DrillDownCurrentLevel < drillDownElement.DrillDownLevelCount - 1;
        }

        internal static void DrillUp(IStiElement element)
        {
            var drillDownElement = element as IStiDrillDownElement;
            drillDownElement.DrillDownCurrentLevel--;
            // Decrementing first makes the index equal the new level. At level 2 the saved list
            // has two entries, so index 1 is the last entry, the one saved on the way from 1 to 2,
            // and it is the entry removed next.
            drillDownElement.DrillDownFilters = drillDownElement.DrillDownFiltersList[drillDownElement.DrillDownCurrentLevel];
            drillDownElement.DrillDownFiltersList.RemoveAt(drillDownElement.DrillDownFiltersList.Count - 1);
        }

        internal static void DrillDown(IStiElement element, List<StiDataFilterRule> drillDownFilters = null)
        {
            var drillDownElement = element as IStiDrillDownElement;
            drillDownElement.DrillDownFiltersList.Add(drillDownElement.DrillDownFilters);
            // Copying keeps the list just saved unchanged; a null current filter list starts as
            // empty, and a null argument still goes one level deeper with the same rules.
            var newFilterList = drillDownElement.DrillDownFilters?.ToList() ?? [];
            if (drillDownFilters != null)
                newFilterList.AddRange(drillDownFilters);
            drillDownElement.DrillDownFilters = newFilterList;

            drillDownElement.DrillDownCurrentLevel++;
        }
        #endregion
    }
}
