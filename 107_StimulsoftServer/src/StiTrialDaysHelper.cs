/*
 * Computes how many trial days remain, or whether the trial has lapsed, for a machine identified
 * by a GUID or by an address and name pair. Each method first lets the five online client names
 * through. It then fetches the machine's recorded entries from one of three tables, gathers their
 * distinct non-blank user names, and resolves them through StiUsers.Table.GetByName. The earliest
 * Created date among those users starts a DefaultTrialDays window measured against DateTime.Now.
 * Only the GUID-based methods also end the trial when a resolved user is Expired or IsExpiredDays.
 */
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    public static class StiTrialDaysHelper
    {
        /// <summary>
        /// Length of the trial window in days; this is also the value returned when a machine has
        /// no usable history.
        /// </summary>
        public const int DefaultTrialDays = 30;
        public static int GetTrialDays(string cidString)
        {
            return 0;
        }

        /// <summary>
        /// Returns DefaultTrialDays when nothing is recorded for the GUID or no entry carries a
        /// user name, but returns 0 when names exist and none resolves to a user. Example: if the
        /// earliest user was created 12.5 days ago, TotalDays truncates to 12 and the result is 30
        /// - 12 = 18; at 30 or more days the result is 0.
        /// </summary>
        public static int GetTrialDaysFromMachineGuid(string machineGuid, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) always get the full trial
            if (IsOnlineDevice(machineUserName)) return DefaultTrialDays;

            var devices = StiDeveloperMachineGuids.Table.FetchAll(machineGuid);
            if (devices == null || devices.Count == 0) return DefaultTrialDays;
            // Duplicate user names across entries collapse here, so each name is looked up once
            // per enumeration.
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return DefaultTrialDays;
            // users is a deferred query: each Any call and the OrderBy below enumerate it again
            // and repeat the GetByName lookups.
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If no users are found or any of these users is expired, return 0
            if (users == null || !users.Any() || users.Any(u => u.Expired || u.IsExpiredDays)) return 0;

            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return DefaultTrialDays;
            // Casting TotalDays to int truncates toward zero, so a user created less than a full
            // day ago gives 0 and, through the next check, the full trial; a Created date in the
            // future also gives the full trial.
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            if (days <= 0) return DefaultTrialDays;
            if (days >= DefaultTrialDays) return 0;

            return DefaultTrialDays - days;
        }

        public static int GetTrialDaysFromMachineNameAndNameAddress(string machineAddress, string machineName, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) always get the full trial
            if (IsOnlineDevice(machineUserName)) return DefaultTrialDays;

            // This method is keyed by address and name together; apart from the source table, it
            // matches the GUID variant except that expired users do not end the trial.
            var devices = StiDeveloperMachineAddresses.Table.FetchAll(machineAddress, machineName);
            if (devices == null || devices.Count == 0) return DefaultTrialDays;
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return DefaultTrialDays;
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If none of these users is found, return 0
            if (users == null || !users.Any()) return 0;

            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return DefaultTrialDays;
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            if (days <= 0) return DefaultTrialDays;
            if (days >= DefaultTrialDays) return 0;

            return DefaultTrialDays - days;
        }
        
        public static int GetTrialDaysFromDeveloperActivations(string machineAddress, string machineName, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) always get the full trial
            if (IsOnlineDevice(machineUserName)) return DefaultTrialDays;

            // Uses the server activation records for the same address and name pair; the rest of
            // the calculation follows the address-based method line for line.
            var devices = StiDeveloperServerActivations.Table.FetchAll(machineAddress, machineName);
            if (devices == null || devices.Count == 0) return DefaultTrialDays;
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return DefaultTrialDays;
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If none of these users is found, return 0
            if (users == null || !users.Any()) return 0;

            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return DefaultTrialDays;
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            if (days <= 0) return DefaultTrialDays;
            if (days >= DefaultTrialDays) return 0;

            return DefaultTrialDays - days;
        }

        /// <summary>
        /// Boolean counterpart of the GUID trial calculation, returning true once the trial is
        /// over. With no history it returns false. It returns true for unresolved names, an expired
        /// user, or an earliest user 30 or more days old; for example, 45 days gives true and 10
        /// days gives false.
        /// </summary>
        public static bool IsNotAuthorizedMoreWithMachineGuid(string machineGuid, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) are always authorized
            if (IsOnlineDevice(machineUserName)) return false;

            var devices = StiDeveloperMachineGuids.Table.FetchAll(machineGuid);
            if (devices == null || devices.Count == 0) return false;
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return false;
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If no users are found or any of these users is expired, return true
            if (users == null || !users.Any() || users.Any(u => u.Expired || u.IsExpiredDays)) return true;

            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return false;
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            // An earliest user less than a full day old counts as still authorized, matching the
            // full-trial result of the day-count method.
            if (days <= 0) return false;
            if (days >= DefaultTrialDays) return true;

            return false;
        }

        /// <summary>
        /// Makes the same decision without the expiry check, over address and name records; it
        /// returns true only when the names resolve to no users or the earliest user is
        /// DefaultTrialDays days old or more.
        /// </summary>
        public static bool IsNotAuthorizedMoreWithMachineNameAndMachineAddress(string machineAddress, string machineName, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) are always authorized
            if (IsOnlineDevice(machineUserName)) return false;

            var devices = StiDeveloperMachineAddresses.Table.FetchAll(machineAddress, machineName);
            if (devices == null || devices.Count == 0) return false;
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return false;
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If none of these users is found, return true
            if (users == null || !users.Any()) return true;

            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return false;
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            if (days <= 0) return false;
            if (days >= DefaultTrialDays) return true;

            return false;
        }

        /// <summary>
        /// Mirrors the address-based check over server activation records for the same address and
        /// name.
        /// </summary>
        public static bool IsNotAuthorizedMoreWithDeveloperActivations(string machineAddress, string machineName, string machineUserName)
        {
            //Online clients (OnlineDesigner/OnlinePublish/OnlineNavigator/WebSite/OnlineAdmin) are always authorized
            if (IsOnlineDevice(machineUserName)) return false;

            var devices = StiDeveloperServerActivations.Table.FetchAll(machineAddress, machineName);
            if (devices == null || devices.Count == 0) return false;
            var userNames = devices.Select(u => u.UserName).Distinct().Where(u => !string.IsNullOrWhiteSpace(u));
            if (userNames == null || !userNames.Any()) return false;
            var users = userNames.Where(u => !string.IsNullOrWhiteSpace(u)).Select(u => StiUsers.Table.GetByName(u, true, false)).Where(u => u != null);

            //If none of these users is found, return true
            if (users == null || !users.Any()) return true;
            var firstUser = users.OrderBy(u => u.Created).FirstOrDefault();
            if (firstUser == null) return false;
            int days = (int)(DateTime.Now - firstUser.Created).TotalDays;
            if (days <= 0) return false;
            if (days >= DefaultTrialDays) return true;

            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match against the five online client names; null or any other
        /// casing returns false.
        /// </summary>
        private static bool IsOnlineDevice(string str)
        {
            return str == "OnlineDesigner" || str == "OnlinePublish" || str == "OnlineNavigator" || str == "WebSite" || str == "OnlineAdmin";
        }
    }
}
