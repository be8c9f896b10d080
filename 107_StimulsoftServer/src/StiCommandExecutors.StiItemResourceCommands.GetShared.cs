/*
 * Serves an item's content to a caller who holds a short share key. The tiny key is resolved to
 * the full item key. The item is returned only if it exists, is not private-shared, is not
 * team-shared to a different workspace, and has the plain StiItem ident. The result is also
 * flagged as trial when the item's workspace has no active developer product.
 */
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class GetShared : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.GetShared;

                try
                {
                    // No IsDenied or permission check is made here; access depends only on the
                    // sharing checks below.
                    if (command.MakeWrong().IsEmptyKey(command.TinyKey).IsNotSpecified("ShareKey"))
                        return;

                    var itemKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.TinyKey);
                    if (command.MakeWrong().IsNull(itemKey).TinyKeyIsNotCorrect())
                        return;

                    var item = StiItems.Table.Get(itemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound(StiItemScopes.Item))
                        return;

                    // Team-shared items are denied when the caller's workspace differs from the
                    // item's workspace, including callers with no workspace.
                    if (command.MakeWrong().IsTrue(item.IsTeamShared() && item.WorkspaceKey != SessionKey.Do(command).WorkspaceKey).NoAccessToShareItem())
                        return;

                    // Private-shared items are refused on this path whatever the caller's
                    // workspace is.
                    if (command.MakeWrong().IsTrue(item.IsPrivateShared()).NoAccessToShareItem())
                        return;

                    // Any other ident, such as a report snapshot, is refused with an incorrect
                    // Item Ident error.
                    if (command.MakeWrong().IsFalse((item.Ident == StiItemIdent.StiItem)).IsNotCorrect("Item Ident"))
                        return;

                    command.ResultIsTrial = !StiDeveloperProducts.Table.ExistsActive(item.WorkspaceKey);
                    // Content is read through the resolved full key with no version, unlike the
                    // versioned reads in the other resource commands.
                    command.ResultResource = itemKey.GetContent();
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
