/*
 * Counts the stored responses for a form and returns that count. The form's name is handed to
 * MakeFine on success. The form key must be well formed and not empty, and the form must exist.
 * The caller's session workspace must equal the form's workspace.
 */
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiFormCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiFormCommandExecutors
    {
        internal class GetSubmissionsInfo : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiFormCommands.GetSubmissionsInfo;
                var name = default(string);

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.FormKey).IsNotCorrect(nameof(command.FormKey)))
                        return;

                    if (command.MakeWrong().IsEmptyKey(command.FormKey).IsNotSpecified(nameof(command.FormKey)))
                        return;

                    var form = StiItems.Table.Get(command.FormKey);
                    if (command.MakeWrong().IsNull(form).IsNotRecognized(StiItemScopes.Form))
                        return;

                    var workspaceKey = SessionKey.Do(command).WorkspaceKey;
                    // Access is decided only by comparing the two workspace keys. IsDenied is not
                    // called, and no permission check is made.
                    if (command.MakeWrong().IsTrue(workspaceKey != form.WorkspaceKey).AccessDenied("You can get submissions only from your workspace!"))
                        return;

                    // The name is captured before counting, but it reaches MakeFine only when the
                    // count also succeeds.
                    name = form.Name;

                    command.ResultCount = StiFormResponses.Table.CountAll(command.FormKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine(name);
            }
            #endregion
        }
    }
}
