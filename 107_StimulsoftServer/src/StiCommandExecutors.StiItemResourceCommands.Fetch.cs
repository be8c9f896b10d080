/*
 * Returns the current content of several items in one call. Every key in the list is first checked
 * for format and emptiness. Every item is then checked against the caller's workspace and the View
 * permission. Only when all of them pass is one resource built per key, pairing the item key with
 * its content. Validation stops at the first failing entry, and the error names its position in
 * the list.
 */
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static partial class StiItemResourceCommandExecutors
    {
        internal class Fetch : StiCommandExecutor
        {
            #region Properties.override
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemResourceCommands.Fetch;
                var user = default(string);

                try
                {
                    if (command.MakeWrong().IsNull(command.ItemKeys).IsNotSpecified(nameof(command.ItemKeys)))
                        return;

                    var index = 0;

                    // index tracks the position of each key so that an error points at the entry
                    // that failed; a bad third key is reported as ItemKey[2].
                    foreach (var itemKey in command.ItemKeys)
                    {
                        if (command.MakeWrong().IsNotCorrectKey(itemKey).IsNotCorrect($"ItemKey[{index}]"))
                            return;

                        if (command.MakeWrong().IsEmptyKey(itemKey).IsNotSpecified($"ItemKey[{index}]"))
                            return;
                    
                        index++;
                    }

                    // Select is lazy, so the table lookups run again each time items is
                    // enumerated: once in the check loop below and once more when the result is
                    // built.
                    var items = command.ItemKeys.Select(i => StiItems.Table.Get(i));
                    if (items != null)
                    {
                        index = 0;

                        foreach (var item in items)
                        {
                            if (command.IsDenied(item, context.IsCore, $"You can get only item in your workspace! Item[{index}]"))
                                return;

                            if (!context.Permissions.Check(item, StiPermissions.View, command))
                                return;

                            index++;
                        }
                    }

                    // An empty key list passes every check and gives an empty result list; only a
                    // null list is refused.
                    command.ResultResources = items.Select(i => new StiItemResource(i.Key, i.Key.GetContent())).ToList();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine(user);
            }

            #endregion
        }
    }
}
