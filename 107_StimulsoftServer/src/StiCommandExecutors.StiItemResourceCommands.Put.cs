/*
 * Writes a byte array into a resource that already exists, starting at a given offset. Once the
 * key, workspace and Modify permission checks pass, the current resource size is read. The write
 * must fit entirely inside that size. The bytes are then written through a version built with the
 * caller's display name and the item's current state key. Afterward the item gets a new state key
 * and is saved.
 */
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class Put : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.Put;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect(nameof(command.ItemKey)))
                        return;

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified(nameof(command.ItemKey)))
                        return;

                    if (command.MakeWrong().IsNull(command.Resource).IsNotSpecified(nameof(command.Resource)))
                        return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotRecognized(StiItemScopes.Item))
                        return;

                    if (command.IsDenied(item, context.IsCore, "You can put byte array ti the item resource only in your workspace!"))
                        return;

                    if (!context.Permissions.Check(item, StiPermissions.Modify, command))
                        return;

                    // The size is read without a version key. A null size means no resource has
                    // been created yet, for example by the Create command.
                    var size = StiItems.Resource.GetSize(command.ItemKey);
                    if (command.MakeWrong().IsNull(size).Get("You should create resource before using it."))
                        return;

                    // A write cannot grow the resource. With size 100 and offset 90, a 10-byte
                    // array ends exactly at 100 and passes, while an 11-byte array is refused as
                    // out of range.
                    if (command.MakeWrong().IsTrue(command.Offset + command.Resource.Length > size.Value).Get("Out of range!"))
                        return;

                    if (command.MakeWrong().IsNull(command.Resource).IsNotSpecified(nameof(command.Resource)))
                        return;

                    // Unlike Create and Save, no Description is set on this version.
                    var version = new StiItemVersion
                    {
                        Key = command.VersionKey,
                        ItemKey = command.ItemKey,
                        StateKey = item is IStiStateKey stateKey ? stateKey.StateKey : null,
                        WorkspaceKey = item.WorkspaceKey,
                        UserName = SessionKey.Do(command).UserDisplayName
                    };

                    version.PutContent(command.Resource, command.Offset);

                    // The state key changes only after PutContent returns, so a write that throws
                    // leaves it unchanged.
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
