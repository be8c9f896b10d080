/*
 * Converts developer roles to localized display names and back. GetDeveloperRoleByName compares
 * its input with GetName's output for each role, so a name only maps back while the same
 * localization is active.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    internal static class StiDeveloperRoleHelper
    {
        internal static string GetName(StiDeveloperRole developerRole)
        {
            // Any role other than the three listed yields an empty string.
            return developerRole switch
            {
                StiDeveloperRole.OwnerDeveloper => $"{Loc.Get("Cloud", "TextOwner")} & {Loc.Get("Desktop", "Developer")}",
                StiDeveloperRole.Owner => Loc.Get("Cloud", "TextOwner"),
                StiDeveloperRole.Developer => Loc.Get("Desktop", "Developer"),
                _ => string.Empty
            };
        }

        internal static StiDeveloperRole GetDeveloperRoleByName(string name)
        {
            if (name == GetName(StiDeveloperRole.OwnerDeveloper))
                return StiDeveloperRole.OwnerDeveloper;
            else if (name == GetName(StiDeveloperRole.Owner))
                return StiDeveloperRole.Owner;
            else if (name == GetName(StiDeveloperRole.Developer))
                return StiDeveloperRole.Developer;

            // Any text that matches no role falls back to Developer, including null or a name from
            // another language.
            return StiDeveloperRole.Developer;
        }
    }
}
