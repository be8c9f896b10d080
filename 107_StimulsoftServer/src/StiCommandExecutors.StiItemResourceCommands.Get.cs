/*
 * Returns the bytes of an item's resource for a given version. Key checks, the item lookup, and
 * the workspace and View permission checks come first. After them, one of three paths is taken.
 * Report snapshot items are read through the snapshot worker. A request with neither offset nor
 * length gets the whole content in one block. Any other request gets a clamped byte range.
 */
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class Get : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.Get;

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

                    if (command.IsDenied(item, context.IsCore, "You can return the item resource only from your workspace!"))
                        return;

                    if (!context.Permissions.Check(item, StiPermissions.View, command))
                        return;

                    // Snapshot items go straight to the worker and so skip the size limit that
                    // both block helpers apply.
                    if (item.Ident == StiItemIdent.ReportSnapshotItem)
                        command.ResultResource = new StiReportSnapshotWorker().GetArray(item, command.VersionKey);

                    else if (command.Offset == null && command.Length == null)
                    {
                        if (!GetSolidBlock(command))
                            return;
                    }
                    else
                    {
                        if (!GetPartialBlock(command))
                            return;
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

            #region Methods
            /// <summary>
            /// Reads the whole content only when its size is within the configured solid-block
            /// limit. With a limit of 100, a 150-byte resource records an error and returns false.
            /// When the size is null, the helper returns true without setting a result, so the
            /// command still ends as fine.
            /// </summary>
            private static bool GetSolidBlock(StiItemResourceCommands.Get command)
            {
                var size = command.ItemKey.GetSize(command.VersionKey);
                if (size == null)
                    return true;

                if (command.MakeWrong().IsTrue(size > StiServerConfig.System.MaxSolidFileSize).Get($"You cannot get the file resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!"))
                    return false;

                command.ResultResource = command.ItemKey.GetContent(command.VersionKey, null, null);
                return true;
            }

            /// <summary>
            /// Builds the range step by step. Offset defaults to 0 and is raised to 0 if it is
            /// negative. Length defaults to the full size and is clamped to between 0 and the size,
            /// then checked against the limit, then cut so that the range stops at the end of the
            /// resource. For example, with size 100, offset 80, no length and a limit of 500,
            /// length becomes 100, passes the limit, and is cut to 20, which reads bytes 80 to 99.
            /// </summary>
            private static bool GetPartialBlock(StiItemResourceCommands.Get command)
            {
                var size = command.ItemKey.GetSize(command.VersionKey);
                if (size == null)
                    return true;

                var offset = command.Offset ?? 0;
                offset = Math.Max(0, offset);

                var length = command.Length ?? size.Value;
                length = Math.Max(0, length);
                length = Math.Min(size.Value, length);

                if (command.MakeWrong().IsTrue(length > StiServerConfig.System.MaxSolidFileSize).Get($"You cannot get the item resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!"))
                    return false;

                if (offset + length > size.Value)
                    length = size.Value - offset;

                command.ResultResource = command.ItemKey.GetContent(command.VersionKey, offset, length);
                return true;
            }
            #endregion
        }
    }
}
