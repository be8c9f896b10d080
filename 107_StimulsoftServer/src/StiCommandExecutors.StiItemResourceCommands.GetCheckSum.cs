/*
 * Returns the checksum of an item's resource for a given version. Both keys are checked for format
 * and the item key must not be empty. The item must exist, belong to the caller's workspace and
 * grant View. The requested version must exist before the checksum is read. Each failed check
 * leaves its error on the command and skips MakeFine.
 */
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class GetCheckSum : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.GetCheckSum;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect(nameof(command.ItemKey)))
                        return;

                    // The version key is checked only for format, not for emptiness, so an empty
                    // version key is passed on to the version lookup below.
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect(nameof(command.VersionKey)))
                        return;

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified(nameof(command.ItemKey)))
                        return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotRecognized(StiItemScopes.Item))
                        return;

                    if (command.IsDenied(item, context.IsCore, "You can return the checksum of the item resource only from your workspace!"))
                        return;

                    if (!context.Permissions.Check(item, StiPermissions.View, command))
                        return;

                    // Looking up the version first means an unknown version is reported as an
                    // unrecognized Item.Version and GetCheckSum is never called for it.
                    var version = StiItemVersionExt.Get(command.ItemKey, command.VersionKey);
                    if (command.MakeWrong().IsNull(version).IsNotRecognized($"{StiItemScopes.Item}.{StiItemScopes.Version}"))
                        return;

                    command.ResultCheckSum = command.ItemKey.GetCheckSum(command.VersionKey);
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
