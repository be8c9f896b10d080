/*
 * Decides whether one more user may be created under the plan's MaxUsers limit. BI plans count
 * only creators and let BI-role users through; other plans count all users.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiUsersLimit
    {
        public static bool IsAllowedNewUser(string workspaceKey, string roleKey = null)
        {
            return IsAllowedNewUserAtServer(roleKey);
        }

        private static bool IsAllowedNewUserAtServer(string roleKey = null)
        {
            var plan = StiPlanHelper.GetPlan();

            if (plan != null && plan.IsBI)
            {
                // Check licensed users
                if (plan.MaxUsers == null)
                    return true;

                // Check BI users
                if (StiRoleHelper.IsBIUser(roleKey))
                    return true;

                var currentUsers = StiUsers.Table.CountAllCreators();
                // An empty table always lets the first user in, even when MaxUsers is 0.
                if (currentUsers == 0)
                    return true;

                // Example: MaxUsers 5 with 4 counted users gives 5 > 4, true; with 5 users it
                // gives false.
                return plan.MaxUsers > currentUsers;
            }
            else
            {
                if (plan.MaxUsers == null)
                    return true;

                var currentUsers = StiUsers.Table.CountAll();
                if (currentUsers == 0)
                    return true;

                // Same comparison as the BI branch, with all users counted.
                return plan.MaxUsers > currentUsers;
            }
        }
    }
}
