/*
 * Creates an empty resource of a requested length for an item and returns the key of the version
 * that holds it. The item key and length are validated first. The item is then loaded and checked
 * against the caller's workspace and the Modify permission, so every check runs before any storage
 * is touched. If the item carries a state key, a new one is generated and the item is saved again
 * after the content exists. Each failed check or exception records its error on the command and
 * returns before MakeFine.
 */
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class Create : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.Create;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect(nameof(command.ItemKey)))
                        return;

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified(nameof(command.ItemKey)))
                        return;

                    // A length of zero or less is refused before the item is even looked up.
                    if (command.MakeWrong().IsTrue(command.Length <= 0).Get("Length <= 0"))
                        return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotRecognized(StiItemScopes.Item))
                        return;

                    if (command.IsDenied(item, context.IsCore, "You can create the item resource only in your workspace!"))
                        return;

                    if (!context.Permissions.Check(item, StiPermissions.Modify, command))
                        return;

                    // The state key copied into the version is the item's key as it was before
                    // this change, because the new key is generated only after CreateContent
                    // succeeds.
                    var version = new StiItemVersion
                    {
                        Description = command.VersionInfo,
                        ItemKey = command.ItemKey,
                        Key = command.VersionKey,
                        StateKey = item is IStiStateKey stateKey ? stateKey.StateKey : null,
                        WorkspaceKey = item.WorkspaceKey,
                        UserName = SessionKey.Do(command).UserDisplayName
                    };

                    command.ResultVersionKey = version.CreateContent(command.Length);

                    // If CreateContent throws, control goes to the catch, so the state key is left
                    // as it was and the item is not saved.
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
