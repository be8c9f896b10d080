/*
 * Fills a role command with the five built-in permission sets kept by StiRoleHelper: supervisor,
 * administrator, manager, user and guest. A client can then read all the defaults in one reply.
 * The values are read inside the try, so a failure while reading them marks the command wrong
 * instead of escaping.
 */
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Default : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Default;

                try
                {
                    command.ResultSupervisorPermissions = StiRoleHelper.SupervisorPermissions;
                    command.ResultAdministratorPermissions = StiRoleHelper.AdministratorPermissions;
                    command.ResultManagerPermissions = StiRoleHelper.ManagerPermissions;
                    command.ResultUserPermissions = StiRoleHelper.UserPermissions;
                    command.ResultGuestPermissions = StiRoleHelper.GuestPermissions;
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception);
                    return;
                }

                // Reached only after all five permission sets were copied onto the command.
                command.MakeFine();
            }
        }
    }
}
