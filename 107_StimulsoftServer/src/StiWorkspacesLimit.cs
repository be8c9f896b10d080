/*
 * Checks whether another workspace fits the plan's MaxWorkspaces limit, counting only workspaces
 * not marked as deleted.
 */
using System;

namespace Stimulsoft.Server
{
    public class StiWorkspacesLimit
    {
        public static bool IsAllowedNewWorkspace()
        {
            var plan = StiPlanHelper.GetPlan() as Stimulsoft.Server.Objects.StiPlan;
            // Without a plan of type StiPlan the limit is 1. Example: no plan and one existing
            // workspace gives 1 > 1, false. A plan with a null MaxWorkspaces means no limit.
            var maxWorkspaces = plan != null ? plan.MaxWorkspaces : 1;

            if (maxWorkspaces != null)
            {
                var currentWorkspaces = StiWorkspaces.Table.Count(StiDeletedStatus.NotDeleted);
                return maxWorkspaces > currentWorkspaces;
            }
            return true;
        }
    }
}
