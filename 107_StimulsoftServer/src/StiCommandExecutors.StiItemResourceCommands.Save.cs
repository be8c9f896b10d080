/*
 * Stores a whole resource for an item in one block, either replacing it or appending to it, and
 * returns the key of the resulting version. Key checks, the item lookup and the size limit are
 * applied first. Then come the workspace and Modify permission checks. The version description is
 * kept only when it carries a custom message. As in Create and Put, an item with a state key gets
 * a new one and is saved after the content is stored.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class Save : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.Save;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect(nameof(command.ItemKey)))
                        return;

                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect(nameof(command.VersionKey)))
                        return;

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified(nameof(command.ItemKey)))
                        return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotRecognized(StiItemScopes.Item))
                        return;

                    // The size limit is checked before the workspace and permission checks. A null
                    // Resource passes this check and is handed on to InsertContent.
                    if (command.MakeWrong().IsTrue(command.Resource != null && command.Resource.Length > StiServerConfig.System.MaxSolidFileSize).Get($"You cannot save the item resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!"))
                        return;

                    if (command.IsDenied(item, context.IsCore, "You can save the item resource only in your workspace!"))
                        return;

                    if (!context.Permissions.Check(item, StiPermissions.Modify, command))
                        return;

                    // When VersionInfo is null or has an empty CustomMessage, the version gets no
                    // description at all.
                    var notice = command.VersionInfo != null && !string.IsNullOrEmpty(command.VersionInfo.CustomMessage) ? command.VersionInfo : null;

                    var version = new StiItemVersion
                    {
                        Description = notice,
                        ItemKey = command.ItemKey,
                        Key = command.VersionKey,
                        StateKey = item is IStiStateKey stateKey ? stateKey.StateKey : null,
                        WorkspaceKey = item.WorkspaceKey,
                        UserName = SessionKey.Do(command).UserDisplayName
                    };

                    // Only the Append type passes true; every other save type passes false.
                    command.ResultVersionKey = version.InsertContent(command.Resource, command.Type == StiItemResourceSaveType.Append);

                    // The state key is regenerated only after InsertContent returns, so a failed
                    // insert leaves the item unchanged.
                    if (item is IStiStateKey states)
                    {
                        states.GenerateNewStateKey();
                        StiItems.Table.Save(item);
                    }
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
