/*
 * Returns the permissions reported by the current resource adapter. No key, workspace or
 * permission checks are made, so the only way this command is marked wrong is an exception while
 * getting the adapter or its permissions.
 */
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class GetPermissions : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.GetPermissions;

                try
                {
                    command.ResultPermissions = StiResourceAdapter.GetAdapter().Permissions;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
            #endregion
        }
    }
}
