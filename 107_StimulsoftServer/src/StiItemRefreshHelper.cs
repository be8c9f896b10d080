#if SERVER
using System.Net.Http;
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiItemRefreshHelper
    {
        public static bool SaveNewRefresh(StiCloudPlanIdent planIdent, StiItem item, StiCommand command)
        {
            var planKey = item?.Key;
            var workspaceKey = item?.WorkspaceKey;
            var userName = SessionKey.Do(command).UserName;

            return SaveNewRefresh(planIdent, planKey, workspaceKey, userName);
        }

        public static bool SaveNewRefresh(StiCloudPlanIdent planIdent, string itemKey, string workspaceKey, StiCommand command)
        {
            var userName = SessionKey.Do(command).UserName;

            return SaveNewRefresh(planIdent, itemKey, workspaceKey, userName);
        }

        public static bool SaveNewRefresh(StiCloudPlanIdent planIdent, string itemKey, string workspaceKey, string userName)
        {
            var refreshAllowed = StiCloudPlan.GetPlan(planIdent).MaxRefreshes >= StiItemRefreshes.Table.CountAll(workspaceKey);
            if (refreshAllowed)
            {
                StiItemRefreshes.Table.Save(new StiItemRefreshElement
                {
                    ItemKey = itemKey,
                    UserName = userName,
                    WorkspaceKey = workspaceKey
                });
            }

            return refreshAllowed;
        }
    }
}
#endif
