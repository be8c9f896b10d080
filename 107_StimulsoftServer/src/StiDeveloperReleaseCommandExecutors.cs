/*
 * Returns the developer release list from StiDeveloperReleaseHelper.GetReleases in ResultReleases;
 * an exception marks the command wrong, and both outcomes pass false, as the other fetch executors
 * do.
 */
using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server {
    #region Commands

    #region StiDeveloperReleaseCommandExecutors
    internal static class StiDeveloperReleaseCommandExecutors {
        internal class FetchAll : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperReleaseCommands.FetchAll;
                try {
                    command.ResultReleases = StiDeveloperReleaseHelper.GetReleases();
                }
                catch (Exception e) {
                    command.MakeWrong(e, false);
                    return;
                }
                command.MakeFine(false);
            }
        }
    }
    #endregion
    #endregion
}
