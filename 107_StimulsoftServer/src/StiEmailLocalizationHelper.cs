/*
 * Returns the localization stored in the user settings of a workspace's primary admin. It returns
 * null when the workspace key is empty or the workspace has no primary admin.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report;


namespace Stimulsoft.Server
{
    public class StiEmailLocalizationHelper
    {
        internal static string GetLocalizationFromPrimaryAdmin(string workspaceKey)
        {
            if (StiKeyHelper.IsEmptyKey(workspaceKey))
            {
                return null;
            }

            var admin = WorkspaceKey.Do(workspaceKey).PrimaryAdmin;
            if (admin == null)
            {
                return null;
            }

            return StiUserSettings.GetLocalization(StiUserSettingsStorages.Table.Get(admin.Key));
        }
    }
}
