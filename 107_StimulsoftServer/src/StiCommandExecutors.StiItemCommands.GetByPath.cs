using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static partial class StiItemCommandExecutors
    {
        /// <summary>
        /// Finds the items at a path of names ("Reports/Orders") in the session's workspace, as the client's
        /// GetByPath asks: each name is looked up as GetByName does, in the folders that the names before it found.
        /// </summary>
        internal class GetByPath : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetByPath;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.ItemPath)).IsNotSpecified("ItemPath")) return;

                    var workspaceKey = SessionKey.Do(command.SessionKey).WorkspaceKey;
                    var names = command.ItemPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    var folderKeys = new List<string> { null };
                    var items = new List<StiItem>();

                    foreach (var name in names)
                    {
                        items = folderKeys.SelectMany(key => StiItems.Table.GetByName(key, workspaceKey, name, command.AllowDeleted, command.CaseSensitive))
                            .Where(item => context.Permissions.Check(item, StiPermissions.View, command)).ToList();
                        folderKeys = items.OfType<StiFolderItem>().Select(item => item.Key).ToList();
                    }

                    command.ResultItems = items;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(command.ItemPath, true);
            }
        }
    }
}
