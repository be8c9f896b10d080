/*
 * Decides whether a session may reach an item or user of a workspace. Access passes when the check
 * is core, the target is null, the item is shared to the session, the session's workspace matches
 * the target's, or the session is a supervisor. The command overloads record a refusal on the
 * command and return true; the session-key overloads return a StiTaskResult instead. The list
 * overloads stop at the first refused item.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Security.Principal;

namespace Stimulsoft.Server
{
    internal static class StiWorkspaceExt
    {
        internal static bool IsDenied(this StiCommand command, StiItem item, bool isCore, string message)
        {
            // The conditions are tried in order and stop at the first true one, so a core check or
            // a null item never reads the session. A refusal stores a notice carrying the caller's
            // message and sets ResultSuccess to false.
            if (isCore || item == null || IsSharedAccess(command, item) || SessionKey.Do(command).WorkspaceKey == item.WorkspaceKey || SessionKey.Do(command).IsSupervisor)
                return false;

            command.ResultNotice = StiNotice.Create(StiNoticeIdent.NET0097, message);
            command.ResultSuccess = false;
            return true;
        }

        internal static bool IsDenied(this StiCommand command, List<StiItem> items, bool isCore, string message)
        {
            // A null list passes, and so does an empty one, since the loop finds nothing to
            // refuse.
            if (items == null)
                return false;

            foreach (var item in items)
            {
                if (IsDenied(command, item, isCore, message))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The same check called on the item (or items) with the command.
        /// </summary>
        internal static bool IsDenied(this StiItem item, StiCommand command, bool isCore, string message) => IsDenied(command, item, isCore, message);

        internal static bool IsDenied(this List<StiItem> items, StiCommand command, bool isCore, string message) => IsDenied(command, items, isCore, message);

        internal static StiTaskResult IsDenied(string sessionKey, StiItem item, bool isCore, string message)
        {
            if (isCore || item == null || IsSharedAccess(sessionKey, item) || SessionKey.Do(sessionKey).WorkspaceKey == item.WorkspaceKey || SessionKey.Do(sessionKey).IsSupervisor)
                return StiTaskResult.MakeFine();

            return StiTaskResult.MakeWrong(StiNotice.Create(StiNoticeIdent.NET0097, message));
        }

        internal static StiTaskResult IsDenied(string sessionKey, List<StiItem> items, bool isCore, string message)
        {
            if (items == null)
                return StiTaskResult.MakeFine();

            foreach (var item in items)
            {
                var result = IsDenied(sessionKey, item, isCore, message);
                if (!result.ResultSuccess)
                    return result;
            }
            return StiTaskResult.MakeFine();
        }

        /// <summary>
        /// Users are checked only against the core flag, workspace and supervisor rights; unlike
        /// items, they have no shared-access case.
        /// </summary>
        internal static bool IsDenied(this StiCommand command, StiUser user, bool isCore, string message)
        {
            if (isCore || user == null || SessionKey.Do(command).WorkspaceKey == user.WorkspaceKey || SessionKey.Do(command).IsSupervisor)
                return false;

            command.ResultNotice = StiNotice.Create(StiNoticeIdent.NET0097, message);
            command.ResultSuccess = false;
            return true;
        }

        /// <summary>
        /// A public share admits only guest sessions, a registered share only non-guest sessions,
        /// and a team share only sessions in the item's own workspace. Example: a non-guest session
        /// and an item with only a public share give false here, so IsDenied then falls to the
        /// workspace and supervisor checks.
        /// </summary>
        private static bool IsSharedAccess(StiCommand command, StiItem item)
        {
            bool isCurrentUserGuest = SessionKey.Do(command).IsGuest;

            if (item.IsPublicShared() && isCurrentUserGuest)
                return true;

            if (item.IsTeamShared() && item.WorkspaceKey == SessionKey.Do(command).WorkspaceKey)
                return true;

            if (item.IsRegisteredShared() && !isCurrentUserGuest)
                return true;

            return false;
        }

        private static bool IsSharedAccess(string sessionKey, StiItem item)
        {
            bool isCurrentUserGuest = SessionKey.Do(sessionKey).IsGuest;

            if (item.IsPublicShared() && isCurrentUserGuest)
                return true;

            if (item.IsTeamShared() && item.WorkspaceKey == SessionKey.Do(sessionKey).WorkspaceKey)
                return true;

            if (item.IsRegisteredShared() && !isCurrentUserGuest)
                return true;

            return false;
        }
    }
}
