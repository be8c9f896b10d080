/*
 * Runs the item commands of the server: each nested executor takes its typed command from the
 * context, checks keys and arguments, loads items from StiItems.Table, then checks workspace scope
 * with IsDenied and rights with context.Permissions before doing any work. Reads write their
 * results onto the command. Changes save items, log them with AddLog and send item signals to the
 * workspace through StiSignalWorker. Clean recycle bin, restore and transfer copy the command and
 * hand it to a StiItemWorker inside StiTaskCenter.Run, and delete runs its worker under a task
 * manifest. Exceptions end in MakeWrong, and success ends in MakeFine, often with an item name for
 * the notice. GetWorkspaceKey chooses the workspace for save, favorite and share changes.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;
using Stimulsoft.Server.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace Stimulsoft.Server
{
    internal static partial class StiItemCommandExecutors
    {
        #region Helpers

        /// <summary>
        /// Picks the workspace that a multi-item change belongs to. The session's workspace key
        /// wins when it is not empty. Otherwise the first item whose own workspace key is not empty
        /// is used. Example: an empty session key with items whose keys are empty, "A" and "B"
        /// returns "A". When no key is found the method returns null, and callers then send their
        /// signals with a null workspace key.
        /// </summary>
        internal static string GetWorkspaceKey(StiCommand command, List<StiItem> items)
        {
            // The session is looked up from the command, so the command's session decides first,
            // before any item is read.
            string comWorkspaceKey = SessionKey.Do(command).WorkspaceKey;
            if (!StiKeyHelper.IsEmptyKey(comWorkspaceKey))
                return comWorkspaceKey;

            // Items are scanned in list order, so the first item with a key decides even if later
            // items name another workspace.
            foreach (var item in items)
            {
                if (!StiKeyHelper.IsEmptyKey(item.WorkspaceKey))
                    return item.WorkspaceKey;
            }

            return null;
        }

        #endregion

        #region Classes

        /// <summary>
        /// Empties the recycle bin of the session's workspace as a background task. It checks
        /// Delete rights on every deleted item first, so one protected item blocks the whole clean.
        /// </summary>
        internal class CleanRecycleBin : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.CleanRecycleBin;

                try
                {
                    // The deleted items of the session workspace are fetched and wrapped in a
                    // parallel query, so the permission check on the next line runs across them in
                    // parallel.
                    var items = StiItems.Table.FetchAllDeleted(SessionKey.Do(command).WorkspaceKey, true).AsParallel();

                    // Any single item without Delete permission stops the command before a task is
                    // started. An empty recycle bin passes this check, and the worker is still
                    // run.
                    if (items.Any(item => !context.Permissions.Check(item, StiPermissions.Delete, command)))
                        return;

                    // An explicit UserKey on the command is kept, and only an empty one falls back
                    // to the session user. The task key is made or reused and also copied to
                    // ResultTaskKey, so the caller can follow the task by the same key the worker
                    // uses.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // The worker gets a copy that already holds the filled-in user, task and
                    // notification keys. Its outcome is written back onto the original command
                    // inside the lambda through Make.
                    var cleanCommand = command.Clone() as StiItemCommands.CleanRecycleBin;

                    StiTaskCenter.Run(context, () =>
                    {
                        var result = new StiItemWorker.RecycleBinClean(cleanCommand).Run(context);
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    }
                    );

                    // Only an explicit false result from the worker skips the final MakeFine, so
                    // the worker's failure notice is what the caller sees.
                    if (command.ResultSuccess == false) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Deletes the given items together with their children through the delete worker, under a
        /// thread task manifest, and marks the command as running while it works.
        /// </summary>
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Delete;

                try
                {
                    // ItemKeys must be present and not empty, and every key must be well formed.
                    // Any stops at the first bad key, which the chain reports under "ItemKeys".
                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    // Each key is expanded into that item and its children. The query is deferred,
                    // so each later ToList or Any enumerates it again and calls FetchAllWithChilds
                    // once more.
                    var items = command.ItemKeys.AsParallel().SelectMany(itemKey => StiItems.Table.FetchAllWithChilds(itemKey, true, true, true));

                    // The workspace check runs on the whole expanded set, including children, so a
                    // child outside the caller's workspace blocks the whole command.
                    if (items.ToList().IsDenied(command, context.IsCore, "You can delete items only in your workspace!")) return;

                    // With AllowSkipUndeletable set, items without Delete permission are filtered
                    // out and the rest are deleted. Without it, one item lacking Delete permission
                    // aborts the command before anything is removed.
                    if (command.AllowSkipUndeletable)
                    {
                        items = items.AsParallel().Where(item => context.Permissions.Check(item, StiPermissions.Delete, command));
                        command.MakeFine(true);
                    }
                    else
                    {
                        if (items.Any(item => !context.Permissions.Check(item, StiPermissions.Delete, command))) return;
                    }

                    // As in the other task commands, the user, task and notification keys are
                    // filled in here so the manifest and the worker see the same values the caller
                    // gets back.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // A manifest is built from the filled-in command and registered as a thread
                    // task. The worker is then run directly in this method, between MakeRunning
                    // and MakeFinished.
                    StiTaskManifest manifest = new StiTaskManifest(command);
                    manifest.NewThreadTask();

                    try
                    {
                        command.MakeRunning();

                        // The filtered query is turned into a list here, and this is the point
                        // where the permission filter of the skip branch runs.
                        var worker = new StiItemWorker.Delete(command, items.ToList());
                        var result = worker.Run(context);
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    }
                    catch (Exception ex)
                    {
                        // A worker exception is recorded on the command but not thrown again, so
                        // MakeFinished on the next step still closes the running state.
                        command.MakeWrong(ex, true);
                    }

                    command.MakeFinished();

                    // A worker that reported an explicit failure keeps its notice; only other
                    // outcomes reach the final MakeFine.
                    if (command.ResultSuccess == false) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Lists items for the session user. In list view it shows the children of ItemKey, or of
        /// the user's root folder when no key is given, optionally filtered by text. Other view
        /// modes use a grouped query. After that it filters by ident and View permission, sorts,
        /// and cuts the result to the Index and Count window.
        /// </summary>
        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.FetchAll;
                string itemName = null;

                try
                {
                    // ItemKey may be empty, which means the user's root folder, but if it is given
                    // it must be well formed.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;

                    // Only supervisors may name another workspace. For a supervisor, a given
                    // workspace key must also be a correct key.
                    var isSupervisor = SessionKey.Do(command).IsSupervisor;

                    if (command.MakeWrong().IsTrue(!isSupervisor && StiKeyHelper.IsKey(command.WorkspaceKey)).AccessDenied("You can fetch items from other workspace only as supervisor!")) return;
                    if (command.MakeWrong().IsTrue(isSupervisor && !StiKeyHelper.IsCorrectKey(command.WorkspaceKey)).IsNotCorrect("WorkspaceKey")) return;

                    // The command's workspace is used only for a supervisor who named one; every
                    // other case uses the session workspace.
                    string workspaceKey = isSupervisor && StiKeyHelper.IsKey(command.WorkspaceKey) ? command.WorkspaceKey : SessionKey.Do(command).WorkspaceKey;
                    string rootFolderKey = SessionKey.Do(command).User.RootFolderKey;

                    // The item is loaded only when a key was given, and deleted items are included
                    // only when AllowDeleted is set. A missing item is not an error yet; the list
                    // branch reports it.
                    StiItem item = StiKeyHelper.IsEmptyKey(command.ItemKey) ? null : StiItems.Table.Get(command.ItemKey, command.AllowDeleted);
                    // An item from another workspace is refused unless the caller is a supervisor
                    // or the call runs in the core context.
                    if (command.MakeWrong().IsTrue(item != null && workspaceKey != item.WorkspaceKey && !isSupervisor && !context.IsCore).AccessDenied("You can fetch items only from your workspace!")) return;

                    // Negative Index or Count are rejected, and null means no paging on that side.
                    if (command.MakeWrong().IsTrue(command.Index != null && command.Index < 0).IsNotCorrect("Index less zero")) return;
                    if (command.MakeWrong().IsTrue(command.Count != null && command.Count < 0).IsNotCorrect("Count less zero")) return;

                    List<StiItem> items = null;
                    // Options may be null. The view mode then defaults to List, and no ident
                    // filter is applied.
                    StiItemsViewMode viewMode = command.Options?.ViewMode ?? StiItemsViewMode.List;
                    StiItemIdent? filterIdent = command.Options?.FilterIdent;

                    // Only list view uses ItemKey and the text filter. The grouped view modes
                    // always start at the root folder and pass the session user key.
                    if (viewMode == StiItemsViewMode.List)
                    {
                        string filterText = command.Options?.FilterText;

                        if (!StiKeyHelper.IsEmptyKey(command.ItemKey))
                        {
                            // In list view a given key must resolve to an item, and the workspace
                            // check is repeated through IsDenied.
                            if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                            if (item.IsDenied(command, context.IsCore, "You can fetch child items only for the item in your workspace!")) return;

                            // The name of the listed folder is kept for the success notice. It
                            // stays null when the root is listed.
                            itemName = item.Name;

                            // The requested item must lie under the session user's root folder, or
                            // the call is refused as not authorized for "RootFolderItemKey".
                            if (command.MakeWrong().IsFalse(StiItems.Table.IsRootOf(rootFolderKey, command.ItemKey)).Get(StiNotice.IsNotAuthorized("RootFolderItemKey"))) return;

                            items = StiItems.Table.FetchAll(command.ItemKey, workspaceKey, filterText, false, command.AllowDeleted);
                        }
                        else
                            items = StiItems.Table.FetchAll(rootFolderKey, workspaceKey, filterText, false, command.AllowDeleted);
                    }
                    else
                        items = StiItems.Table.FetchAllGroupedByViewMode(rootFolderKey, workspaceKey, viewMode, SessionKey.Do(command).UserKey);

                    // The ident filter runs before the permission filter, so items it drops are
                    // never checked.
                    if (filterIdent != null)
                        items = items.Where(filteredItem => AllowFilterItem(filteredItem, filterIdent.Value)).ToList();

                    var resultItems = new List<StiItem>();

                    // Only children the session may view are kept. This check is passed the
                    // session key rather than the command, and only its ResultSuccess is used.
                    foreach (var childItem in items)
                    {
                        if (context.Permissions.Check(childItem, StiPermissions.View, command.SessionKey).ResultSuccess)
                            resultItems.Add(childItem);
                    }
                    items = resultItems;

                    // Sorting defaults to modification date, descending, when the options do not
                    // say otherwise.
                    StiSortType sortType = (command.Options?.SortType != null) ? ((StiSortType)command.Options.SortType) : StiSortType.ModificationDate;
                    StiSortDirection sortDirection = (command.Options?.SortDirection != null) ? ((StiSortDirection)command.Options.SortDirection) : StiSortDirection.Descending;

                    var sortHelper = new StiItemSortHelper(sortType, sortDirection);
                    items.Sort(sortHelper);

                    // Index and Count are already non-negative or null because of the earlier
                    // checks, so these clamps keep the values as they are.
                    int? startIndex = command.Index < 0 ? 0 : command.Index;
                    int? endIndex = command.Count < 0 ? 0 : command.Count;

                    // The first Index entries are removed one by one from the front. Example: with
                    // 10 sorted items, Index 3 and Count 4, three items are removed, leaving 7.
                    // The next loop then trims the end down to 4, so the result is the 4th to 7th
                    // sorted items.
                    while (startIndex != null && startIndex > 0 && items.Count > 0)
                    {
                        items.RemoveAt(0);
                        startIndex--;
                    }

                    // The list is trimmed from the end down to Count. Count 0 yields an empty
                    // result, and a null Count leaves everything after Index.
                    while (endIndex != null && items.Count > endIndex)
                    {
                        items.RemoveAt(items.Count - 1);
                    }

                    command.ResultItems = items;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                // The notice carries the listed folder's name only when a specific item was
                // listed; otherwise itemName is null.
                command.MakeFine(itemName, true);
            }

            /// <summary>
            /// Decides whether an item passes the ident filter. Folders pass by folder type: User
            /// folders always pass, Document folders pass for the template or folder ident, Data
            /// folders for the file or folder ident, and Image folders for a data ident or the
            /// folder ident. Any other folder type is dropped.
            /// </summary>
            private bool AllowFilterItem(StiItem item, StiItemIdent ident)
            {
                if (item is StiFolderItem folderItem)
                {
                    switch (folderItem.Type)
                    {
                        case StiFolderType.User:
                            return true;

                        case StiFolderType.Document:
                            return ident == StiItemIdent.ReportTemplateItem || ident == StiItemIdent.FolderItem;

                        case StiFolderType.Data:
                            return ident == StiItemIdent.FileItem || ident == StiItemIdent.FolderItem;

                        case StiFolderType.Image:
                            return IsData(ident) || ident == StiItemIdent.FolderItem;

                        default:
                            return false;
                    }
                }
                else if(ident == StiItemIdent.Data)
                {
                    return IsData(item.Ident) || (item is StiFileItem fileItem && fileItem.IsDataSource);
                }

                // Every other case needs an exact ident match.
                return item.Ident == ident;
            }

            /// <summary>
            /// The data idents are the four database kinds, cloud storage and the Data ident
            /// itself.
            /// </summary>
            private bool IsData(StiItemIdent ident)
            {
                return
                    ident == StiItemIdent.SqlDatabase ||
                    ident == StiItemIdent.OleDatabase ||
                    ident == StiItemIdent.OdbcDatabase ||
                    ident == StiItemIdent.NoSqlDatabase ||
                    ident == StiItemIdent.CloudStorageItem ||
                    ident == StiItemIdent.Data;
            }
        }

        /// <summary>
        /// Returns the change log of one item. Reading it requires Modify permission on the item,
        /// not just View, and deleted items are found only with AllowDeleted.
        /// </summary>
        internal class FetchLog : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.FetchLog;

                try
                {
                    // The key must be both well formed and not empty; the two checks report "not
                    // correct" and "not specified" separately.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey, command.AllowDeleted);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    if (item.IsDenied(command, context.IsCore, "You can fetch log only for the item in your workspace!")) return;
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    // Log entries are fetched by the item key that was checked above.
                    command.ResultLog = StiItemLogs.Table.FetchAll(command.ItemKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Reports which items and users use the given item, taken from the used-item index of the
        /// item's own workspace. Like the log, it requires Modify permission.
        /// </summary>
        internal class FetchUsing : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.FetchUsing;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    // Unlike FetchLog, this lookup does not pass AllowDeleted.
                    StiItem item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    if (item.IsDenied(command, context.IsCore, "You can fetch using only for the item in your workspace!")) return;
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    // The used-by result holds a mix of objects. It is split by runtime type into
                    // items and users, and entries of any other type are dropped.
                    var usings = StiUsedItemExt.Get(item.WorkspaceKey).UsedBy(item.Key, false);

                    // When the index returns null, both result lists are left unset and the
                    // command still succeeds.
                    if (usings != null)
                    {
                        command.ResultItems = usings
                            .Where(e => e is StiItem)
                            .Cast<StiItem>()
                            .ToList();

                        command.ResultUsers = usings
                            .Where(e => e is StiUser)
                            .Cast<StiUser>()
                            .ToList();
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the stored versions of one item, with the same key, workspace and Modify checks
        /// as the log command.
        /// </summary>
        internal class FetchVersions : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.FetchVersions;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey, command.AllowDeleted);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    if (item.IsDenied(command, context.IsCore, "You can fetch versions only for the item in your workspace!")) return;
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    command.ResultVersions = StiItemVersions.Table.FetchAll(command.ItemKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns one item and the key of its latest version. A key that is not well formed is
        /// treated as a tiny key and resolved to the full key first.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Get;
                string itemName = null;

                try
                {
                    // If the tiny-key lookup does not give a correct key, the method returns
                    // without further work and without MakeFine.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey"))
                    {
                        command.ItemKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.ItemKey);
                        if (!StiKeyHelper.IsCorrectKey(command.ItemKey)) return;
                    }

                    // An empty key is rejected after the tiny-key step, so an empty input is
                    // reported as "not specified".
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    // A missing item is not an error here. The workspace and View checks apply
                    // only to a found item.
                    StiItem item = StiItems.Table.Get(command.ItemKey, command.AllowDeleted);

                    if (item != null)
                    {
                        if (item.IsDenied(command, context.IsCore, "You can get only item in your workspace!")) return;
                        if (!context.Permissions.Check(item, StiPermissions.View, command)) return;
                    }

                    // For a missing item, the not-found notice text becomes the name passed to
                    // MakeFine, and ResultItem stays null.
                    itemName = item == null ? StiNotice.WithSpecifiedKeyIsNotFound("Item").ToString() : item.Name;

                    // The latest version is looked up by key even when the item was not found.
                    // ResultLastVersionKey is null when there is no version.
                    var lastVersion = StiItemVersionExt.Get(command.ItemKey, null);

                    command.ResultItem = item;
                    command.ResultLastVersionKey = lastVersion?.Key;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// For an item that has attached items, returns each attached key together with that item's
        /// latest stored content. It uses the same tiny-key fallback and View checks as Get.
        /// </summary>
        internal class GetAttachedItemResources : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetAttachedItemResources;
                string itemName = null;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey"))
                    {
                        command.ItemKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.ItemKey);
                        if (!StiKeyHelper.IsCorrectKey(command.ItemKey)) return;
                    }

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (item != null)
                    {
                        if (item.IsDenied(command, context.IsCore, "You can get only item in your workspace!")) return;
                        if (!context.Permissions.Check(item, StiPermissions.View, command)) return;
                    }

                    itemName = item == null ? StiNotice.WithSpecifiedKeyIsNotFound("Item").ToString() : item.Name;

                    // Only items that implement IStiAttachedItems and have a non-null list give
                    // resources. Entries that are not keys are skipped, and ResultResources stays
                    // unset for other items.
                    if (item is IStiAttachedItems attachedItem && attachedItem.AttachedItems != null)
                    {
                        command.ResultResources = attachedItem?.AttachedItems
                            .Where(i => StiKeyHelper.IsKey(i))
                            .Select(i => new StiItemResource(i, StiItemVersionExt.GetContent(i)))
                            .Where(i => i != null)
                            .ToList();
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// Resolves an item's attached keys into item objects. Keys that are not keys or that no
        /// longer resolve are left out, and the checks are the same as in GetAttachedItemResources.
        /// </summary>
        internal class GetAttachedItems : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetAttachedItems;
                string itemName = null;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey"))
                    {
                        command.ItemKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.ItemKey);
                        if (!StiKeyHelper.IsCorrectKey(command.ItemKey)) return;
                    }

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (item != null)
                    {
                        if (item.IsDenied(command, context.IsCore, "You can get only item in your workspace!")) return;
                        if (!context.Permissions.Check(item, StiPermissions.View, command)) return;
                    }

                    itemName = item == null ? StiNotice.WithSpecifiedKeyIsNotFound("Item").ToString() : item.Name;

                    if (item is IStiAttachedItems attachedItem && attachedItem.AttachedItems != null)
                    {
                        // Each attached key is loaded on its own, so the result keeps the order of
                        // the attached list minus the entries that were skipped.
                        command.ResultItems = attachedItem?.AttachedItems
                            .Where(i => StiKeyHelper.IsKey(i))
                            .Select(i => StiItems.Table.Get(i))
                            .Where(i => i != null)
                            .ToList();
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// Finds items by name in a folder of the session workspace and keeps only those the caller
        /// may view. The requested name is used for the notice even on success.
        /// </summary>
        internal class GetByName : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetByName;
                string itemName = command.ItemName;

                try
                {
                    // A null, empty or whitespace name is rejected.
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.ItemName)).IsNotSpecified("ItemName")) return;

                    // The folder is loaded and scope-checked only when FolderKey is a key.
                    // Otherwise the lookup runs with the empty folder key inside the session
                    // workspace.
                    var needCheckWsKey = !StiKeyHelper.IsKey(command.FolderKey);

                    var folder = !needCheckWsKey ? StiItems.Table.Get(command.FolderKey) : null;

                    if (!needCheckWsKey && folder.IsDenied(command, context.IsCore, "You can get only item in your workspace!")) return;

                    string workspaceKey = SessionKey.Do(command.SessionKey).WorkspaceKey;

                    // The name search honours the command's AllowDeleted and CaseSensitive flags.
                    var items = StiItems.Table.GetByName(command.FolderKey, workspaceKey, command.ItemName, command.AllowDeleted, command.CaseSensitive);

                    // A null result passes through as null. Otherwise only items with View
                    // permission remain.
                    if (items != null)
                        items = items.Where(item => context.Permissions.Check(item, StiPermissions.View, command)).ToList();

                    command.ResultItems = items;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// Returns the stored image of an item, with the same tiny-key fallback and View checks as
        /// Get.
        /// </summary>
        internal class GetImage : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetImage;
                string itemName = null;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey"))
                    {
                        command.ItemKey = StiTinyKeys.Table.GetFullKeyByTinyKey(command.ItemKey);
                        if (!StiKeyHelper.IsCorrectKey(command.ItemKey)) return;
                    }

                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (item != null)
                    {
                        if (item.IsDenied(command, context.IsCore, "You can get only image of the item in your workspace!")) return;
                        if (!context.Permissions.Check(item, StiPermissions.View, command)) return;
                    }

                    itemName = item == null ? StiNotice.WithSpecifiedKeyIsNotFound("Item").ToString() : item.Name;

                    // The image is read by key even when no item was found, in which case the
                    // notice carries the not-found text.
                    command.ResultImage = StiItemImages.Resource.Get(command.ItemKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// Returns the share level, the expiry and the share URL of a shareable item. The item must
        /// exist and implement IStiSharedItem.
        /// </summary>
        internal class GetShareInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.GetShareInfo;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;

                    var sharedItem = item as IStiSharedItem;
                    if (command.MakeWrong().IsNull(sharedItem).SpecifiedItemIsNot("IStiSharedItem")) return;

                    command.ResultShareLevel = sharedItem.ShareLevel;
                    command.ResultShareExpires = sharedItem.ShareExpires;
                    // The URL comes from the tiny-key service for this item key, as a reports-item
                    // document.
                    command.ResultUrl = TinyKey.GetShareUrl(item.Key, StiTinyKeyDocType.ReportsItem);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Works out whether each report template holds a report, a dashboard, a form, a page or a
        /// screen, by loading it and looking at its enabled pages. Only changed values are saved,
        /// and update signals are sent for the visible ones.
        /// </summary>
        internal class IdentifyContentType : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.IdentifyContentType;

                try
                {
                    // Keys are required and must all be well formed before any item is loaded.
                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    List<StiItem> items = new List<StiItem>();

                    // Each key must resolve to a report template that the caller may view. The
                    // first failure ends the command before any template is changed.
                    foreach (var itemKey in command.ItemKeys)
                    {
                        StiItem item = StiItems.Table.Get(itemKey);

                        if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                        if (command.MakeWrong().IsFalse(item is StiReportTemplateItem).SpecifiedItemIsNot("StiReportTemplateItem")) return;
                        if (!context.Permissions.Check(item, StiPermissions.View, command)) return;

                        items.Add(item);
                    }

                    // The workspace check runs once on the full list, after the per-item checks.
                    if (items.IsDenied(command, context.IsCore, "You can indentify content type of the item resource only from your workspace!")) return;

                    string userKey = SessionKey.Do(command).UserKey;
                    string workspaceKey = SessionKey.Do(command).WorkspaceKey;

                    List<StiItem> changedItems = new List<StiItem>();

                    foreach (var item in items)
                    {
                        // Only templates whose stored content is under 1000000 bytes are loaded.
                        // Larger ones keep their current content type.
                        if (item is StiReportTemplateItem reportTemplateItem && StiItemVersionExt.GetSize(item.Key) < 1000000)
                        {
                            var report = new StiReport();

                            try
                            {
                                // Content that is null or empty leaves the report with its default
                                // pages.
                                var content = StiItemVersionExt.GetContent(item.Key);
                                if (content != null && content.Length > 0)
                                    report.Load(content);

                                var contentType = StiItemContentType.Report;

                                // Disabled pages are ignored when deciding the kind.
                                var pages = report.Pages.ToList().Where(p => p.Enabled);

                                // The tests run in this order and the first match wins. All
                                // returns true on an empty sequence, so a template with no enabled
                                // pages is classed as Dashboard. A mix that none of the four tests
                                // matches stays Report.
                                if (pages.All(p => p.IsDashboard))
                                    contentType = StiItemContentType.Dashboard;

                                else if (pages.All(p => p.IsForm))
                                    contentType = StiItemContentType.Form;

                                else if (pages.All(p => p.IsPage))
                                    contentType = StiItemContentType.Page;

                                else if (pages.All(p => p.IsScreen))
                                    contentType = StiItemContentType.Screen;

                                // The template is saved only when the type differs, and only
                                // visible templates go into the update signal.
                                if (contentType != reportTemplateItem.ContentType)
                                {
                                    reportTemplateItem.ContentType = contentType;
                                    StiItems.Table.Save(reportTemplateItem);

                                    if (item.Visible)
                                        changedItems.Add(item);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while loading or saving one template ends the command
                                // with the exception message. Templates saved earlier in the loop
                                // stay saved, and no signal is sent for them.
                                command.MakeWrong(ex.Message, true);
                                return;
                            }

                            finally
                            {
                                // The report is disposed in the finally block on both the success
                                // and the failure path.
                                report.Dispose();
                            }
                        }
                    }

                    // The signal list is sent even when it is empty.
                    var signals = new List<StiSignal>();

                    if (changedItems.Count > 0)
                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = changedItems });

                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    StiSignalWorker.SendToWorkspace(workspaceKey, signals);

                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Moves items into a destination folder. The default destination is the user's root
        /// folder, and a destination that is not a folder stands for its own parent folder. All
        /// items are checked before any is moved, and the item views are updated with delete, new
        /// and update signals.
        /// </summary>
        internal class Move : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Move;

                try
                {
                    // A null ToItemKey falls back to the session user's root folder.
                    // GetUserRootFolderKey returns null when there is no user.
                    string folderItemKey = command.ToItemKey ?? GetUserRootFolderKey(command);

                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    // A destination key that does not resolve is reported as not found. An empty
                    // key leaves destItem null.
                    StiItem destItem = StiKeyHelper.IsEmptyKey(folderItemKey) ? null : StiItems.Table.Get(folderItemKey);
                    if (command.MakeWrong().IsTrue(!StiKeyHelper.IsEmptyKey(folderItemKey) && destItem == null).WithSpecifiedKeyIsNotFound("DestinationItem")) return;
                    if (destItem.IsDenied(command, context.IsCore, "You can move item only to the destination item in your workspace!")) return;

                    Hashtable items = new Hashtable();
                    string sourceWorkspaceKey = null;

                    // Example: dropping items on a report that lives in folder F resolves
                    // folderItemKey to F, so the items land beside that report.
                    if (destItem != null)
                    {
                        if (destItem is StiFolderItem)
                            folderItemKey = destItem.Key;
                        else
                            folderItemKey = destItem.FolderKey;
                    }
                    string destWorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    bool isSupervisor = SessionKey.Do(command).IsSupervisor;

                    // This first pass only checks and collects, so a failure on any key leaves
                    // every item unmoved.
                    foreach (string itemKey in command.ItemKeys)
                    {
                        // The check compares against the resolved folder key, so moving a folder
                        // into itself is refused.
                        if (command.MakeWrong().IsTrue(itemKey == folderItemKey).KeyAndToKeyIsEqual()) return;

                        StiItem item = StiItems.Table.Get(itemKey);
                        if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                        if (command.MakeWrong().IsFalse(item.IsMoveable).ItemCantBeMovedToSpecifiedPlace()) return;
                        // Non-supervisors may only move items of the session workspace.
                        if (command.MakeWrong().IsTrue(destWorkspaceKey != item.WorkspaceKey && !isSupervisor).AccessDenied("You can move only item only in your workspace!")) return;

                        // The source workspace ends up as the workspace of the last checked item,
                        // and signals are later sent there.
                        sourceWorkspaceKey = item.WorkspaceKey;
                        if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                        // An item may not leave its workspace through a move, and it may not be
                        // moved into the destination when IsChildItemOfParentItem holds for the
                        // pair.
                        if (command.MakeWrong().IsTrue(destItem != null && item.WorkspaceKey != destItem.WorkspaceKey).ItemCantBeMovedToSpecifiedPlace()) return;
                        if (command.MakeWrong().IsTrue(destItem != null && StiItems.Table.IsChildItemOfParentItem(destItem, item)).ItemCantBeMovedToSpecifiedPlace()) return;

                        // Items are stored by key so the second pass can reuse the loaded objects.
                        items[itemKey] = item;
                    }

                    // With no items checked, the session workspace is used for the signal target.
                    if (StiKeyHelper.IsEmptyKey(sourceWorkspaceKey)) sourceWorkspaceKey = SessionKey.Do(command).WorkspaceKey;

                    var userKey = SessionKey.Do(command).UserKey;
                    var processedFolders = new Hashtable();
                    var newItems = new List<StiItem>();
                    var deletedItemKeys = new List<string>();
                    var updatedItems = new List<StiItem>();

                    // The second pass saves each item under the resolved folder and logs the move.
                    foreach (string itemKey in command.ItemKeys)
                    {
                        if (items[itemKey] is StiItem item)
                        {
                            // A visible item is announced as deleted from its old place and as new
                            // in its new place, so views refresh both spots.
                            if (item.Visible)
                                deletedItemKeys.Add(item.Key);

                            item.FolderKey = folderItemKey;
                            StiItems.Table.Save(item);
                            item.AddLog(command);

                            if (item.Visible)
                            {
                                updatedItems.Add(item);

                                if (!StiKeyHelper.IsEmptyKey(item.FolderKey))
                                {
                                    // The destination folder gets one update signal, however many
                                    // items moved into it; processedFolders prevents repeats.
                                    if (StiItems.Table.Get(item.FolderKey) is StiFolderItem folderItem && folderItem.Visible && processedFolders[folderItem.Key] == null)
                                    {
                                        processedFolders[folderItem.Key] = folderItem.Key;
                                        newItems.Add(folderItem);
                                    }
                                }
                            }
                        }
                    }

                    // Signals are added in the order delete, new, then folder update.
                    var signals = new List<StiSignal>();

                    if (deletedItemKeys.Count > 0)
                        signals.Add(new StiItemSignals.Delete { UserKey = userKey, OwnerUserKey = userKey, MovedToRecycleBin = false, ItemKeys = deletedItemKeys });

                    if (updatedItems.Count > 0)
                        signals.Add(new StiItemSignals.New { UserKey = userKey, OwnerUserKey = userKey, Items = updatedItems });

                    if (newItems.Count > 0)
                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = newItems });

                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    // Nothing is sent when no visible item was moved.
                    if (signals.Count > 0)
                    {
                        StiSignalWorker.SendToWorkspace(sourceWorkspaceKey, signals);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Returns the session user's root folder key, or null when the session has no user key
            /// or the user record cannot be found.
            /// </summary>
            private string GetUserRootFolderKey(StiCommand command)
            {
                string userKey = SessionKey.Do(command).UserKey;

                if (StiKeyHelper.IsEmptyKey(userKey)) return null;

                var user = StiUsers.Table.GetByKey(userKey, true);
                if (user == null) return null;

                return user.RootFolderKey;
            }
        }

        /// <summary>
        /// Issues a new short share key for a shareable item and returns the new share URL. The
        /// caller needs Modify permission.
        /// </summary>
        internal class RefreshShareUrl : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.RefreshShareUrl;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    if (item.IsDenied(command, context.IsCore, "You can refresh share url only for the item in your workspace!")) return;
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    var sharedItem = item as IStiSharedItem;
                    if (command.MakeWrong().IsNull(sharedItem).SpecifiedItemIsNot("IStiSharedItem")) return;

                    // The tiny-key service replaces the item's short key and builds the URL from
                    // it.
                    command.ResultUrl = TinyKey.RefreshShortKeyAndGetShareUrl(item.Key, StiTinyKeyDocType.ReportsItem);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Refuses every refresh request with an access-denied notice and does no other work.
        /// </summary>
        internal class TakeRefresh : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.TakeRefresh;

                command.MakeWrong(StiNotice.AccessDenied(), true);
            }
        }
        
        /// <summary>
        /// Restores deleted items together with their children as a background task. The caller
        /// needs Modify permission on every item in the expanded set.
        /// </summary>
        internal class Restore : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Restore;

                try
                {
                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    // The expansion is turned into a list once, so the checks and the worker all
                    // see the same items.
                    var items = command.ItemKeys.AsParallel()
                        .SelectMany(itemKey => StiItems.Table.FetchAllWithChilds(itemKey, true, true, true))
                        .ToList();

                    // One item outside the workspace or lacking Modify permission blocks the whole
                    // restore.
                    if (items.IsDenied(command, context.IsCore, "You can restore items only in your workspace!")) return;
                    if (items.AsParallel().Any(item => !context.Permissions.Check(item, StiPermissions.Modify, command))) return;

                    // The keys are filled in before cloning so the worker and the caller share the
                    // same task and notification keys.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    var restoreCommand = command.Clone() as StiItemCommands.Restore;

                    StiTaskCenter.Run(context, () =>
                    {
                        // The worker gets the cloned command and the list checked above, and its
                        // result is copied back onto the original command.
                        var result = new StiItemWorker.Restore(restoreCommand, items).Run(context);
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });

                    if (command.ResultSuccess == false) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Creates or replaces items from the command. A first pass checks every item, and a second
        /// pass saves them and applies extra steps for state keys, schedulers, data sources and
        /// cloud files. The names of all saved items go into the success notice.
        /// </summary>
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Save;
                // The item names collected in the first loop form the success notice.
                var commandItemNames = new StringBuilder();

                try
                {
                    // The map links each incoming item object to its stored version, so the second
                    // pass can tell replacements from new items.
                    var commandItemToCurrentItem = new Hashtable();

                    // At least one item is required.
                    if (command.MakeWrong().IsTrue(command.Items == null || command.Items.Count == 0).IsNotSpecified("Items")) return;

                    string userKey = SessionKey.Do(command).UserKey;
                    bool isSupervisor = SessionKey.Do(command).IsSupervisor;
                    var rootFolderItemKey = SessionKey.Do(command).User?.RootFolderKey;
                    // Supervisors and the core context may save into the workspace found by
                    // GetWorkspaceKey (session first, then the items' own keys). Everyone else
                    // always saves into the session workspace.
                    string WorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    string workspaceKey = isSupervisor || context.IsCore ? GetWorkspaceKey(command, command.Items) : WorkspaceKey;

                    foreach (var item in command.Items)
                    {
                        // Every incoming item is forced into the chosen workspace. This runs after
                        // GetWorkspaceKey has read the items' original keys.
                        item.WorkspaceKey = workspaceKey;

                        if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(item.Name)).IsNotCorrect("Name")) return;
                        if (command.MakeWrong().IsNotCorrectKey(item.Key).IsNotCorrect("Item.Key")) return;

                        // An empty key gets a generated one, and the item is treated as new
                        // without a lookup. A given key that is not in the table is also treated
                        // as new.
                        bool isEmptyKey = StiKeyHelper.IsEmptyKey(item.Key);
                        item.Key = StiKeyHelper.GetOrGeneratedKey(item.Key);
                        var currentItem = isEmptyKey ? null : StiItems.Table.Get(item.Key);

                        // A given FolderKey must resolve to an existing item.
                        bool checkWsKey = StiKeyHelper.IsKey(item.FolderKey);
                        var folder = checkWsKey ? StiItems.Table.Get(item.FolderKey) : null;
                        if (command.MakeWrong().IsTrue(checkWsKey && folder == null).Get("A Folder Item with specified FolderKey does not found!")) return;

                        // Replacing an item needs Modify permission on the stored version, and
                        // creating one needs Create permission on the incoming item.
                        if (currentItem != null && !context.Permissions.Check(currentItem, StiPermissions.Modify, command)) return;
                        if (currentItem == null && !context.Permissions.Check(item, StiPermissions.Create, command)) return;

                        if (currentItem != null)
                        {
                            commandItemToCurrentItem[item] = currentItem;

                            // For an existing item the folder is scope-checked only when the
                            // folder changes. For a new item it is checked whenever a folder key
                            // is given.
                            if (currentItem.IsDenied(command, context.IsCore, "You can change items only in your workspace!")) return;
                            if (currentItem.FolderKey != item.FolderKey && checkWsKey && folder.IsDenied(command, context.IsCore, "You can use folder item only in your workspace!")) return;
                        }
                        if (currentItem == null && checkWsKey && folder.IsDenied(command, context.IsCore, "You can use folder item only in your workspace!")) return;

                        // Scheduler items must carry a scheduler, and the workspace plan must
                        // allow schedulers.
                        if (item is StiSchedulerItem schedulerItem)
                        {
                            if (command.MakeWrong().IsTrue(schedulerItem.Scheduler == null).IsNotSpecified("Scheduler")) return;

                            var plan = StiPlanHelper.GetPlan(schedulerItem.WorkspaceKey);
                            if (command.MakeWrong().IsFalse(plan.AllowSchedulers).AccessDenied("Schedulers is not allowed")) return;
                        }

                        if (item is StiDataSourceItem dataSourceItem)
                        {
                            if (command.MakeWrong().IsTrue(dataSourceItem.DataSource == null).IsNotSpecified("DataSource")) return;
                        }

                        if (item is StiCloudStorageItem cloudStorageItem)
                        {
                            if (command.MakeWrong().IsTrue(cloudStorageItem.CloudStorage == null).IsNotSpecified("CloudStorage")) return;
                        }

                        // Names are joined with a comma and a space, for example "A, B, C".
                        if (commandItemNames.Length == 0)
                            commandItemNames = commandItemNames.Append(item.Name);
                        else
                            commandItemNames = commandItemNames.AppendFormat(", {0}", item.Name);
                    }

                    // A null or empty workspace is rejected after all checks but before anything
                    // is saved.
                    if (command.MakeWrong().IsEmptyKey(workspaceKey).WithSpecifiedKeyIsNotFound("WorkspaceKey")) return;

                    var signals = new List<StiSignal>();

                    // The second pass saves each item and builds the signals. It reuses the stored
                    // versions found in the first pass.
                    foreach (var item in command.Items)
                    {
                        var currentItem = commandItemToCurrentItem[item] as StiItem;

                        // Items without a folder are placed under the user's root folder, except
                        // the root folder itself.
                        if (item.Key != rootFolderItemKey && StiKeyHelper.IsEmptyKey(item.FolderKey))
                            item.FolderKey = rootFolderItemKey;

                        // The original creation time of a replaced item is kept, and new items get
                        // the current UTC time.
                        item.Created = currentItem == null ? DateTime.UtcNow : currentItem.Created;
                        item.Modified = DateTime.UtcNow;

                        #region New item properties

                        // New report templates and snapshots always start with caching off.
                        if (currentItem == null)
                        {
                            if (item is StiReportTemplateItem reportTemplateItem)
                            {
                                reportTemplateItem.CacheMode = StiReportCacheMode.Off;
                            }

                            if (item is StiReportSnapshotItem reportSnapshotItem)
                            {
                                reportSnapshotItem.CacheMode = StiReportCacheMode.Off;
                            }
                        }

                        #endregion

                        #region Generate new state key

                        string newStateKey = null;

                        // For a replaced item, the stored state key is renewed and copied onto the
                        // incoming item. A new item gets a state key only if it brings none.
                        // newStateKey goes into the empty version written below.
                        if (item is IStiStateKey stateKeyItem)
                        {
                            var currentStateKeyItem = currentItem as IStiStateKey;
                            if (currentStateKeyItem != null)
                            {
                                currentStateKeyItem.GenerateNewStateKey();
                                stateKeyItem.StateKey = currentStateKeyItem.StateKey;
                            }

                            if (currentItem == null && stateKeyItem.StateKey == null)
                            {
                                stateKeyItem.GenerateNewStateKey();
                            }

                            newStateKey = currentStateKeyItem == null ? stateKeyItem.StateKey : currentStateKeyItem.StateKey;
                        }

                        #endregion

                        #region If scheduler is in process - queue new task

                        // Saving a scheduler resets the time-range iteration counter and carries
                        // over the stored run times and error details, so the client cannot
                        // overwrite them.
                        if (item is StiSchedulerItem && (item as StiSchedulerItem).Scheduler != null)
                        {
                            var timeRangeScheduler = (item as StiSchedulerItem).Scheduler as StiTimeRangeScheduler;
                            if (timeRangeScheduler != null) timeRangeScheduler.Iteration = 0;

                            var newSchedulerItem = item as StiSchedulerItem;
                            var schedulerItem = currentItem as StiSchedulerItem;
                            if (schedulerItem != null && newSchedulerItem != null)
                            {
                                newSchedulerItem.Scheduler.LastTime = schedulerItem.Scheduler.LastTime;
                                newSchedulerItem.Scheduler.NextTime = schedulerItem.Scheduler.NextTime;
                                newSchedulerItem.Scheduler.ErrorNotice = schedulerItem.Scheduler.ErrorNotice;
                                newSchedulerItem.Scheduler.ErrorTime = schedulerItem.Scheduler.ErrorTime;
                            }

                            if (newSchedulerItem.Scheduler != null)
                            {
                                // If the scheduler is in process, its queued tasks are removed and
                                // a new run is queued with the new state key. This happens before
                                // the item itself is saved below.
                                if (newSchedulerItem.Scheduler.GetStatus() == StiSchedulerStatus.WorkInProcess)
                                {
                                    StiTaskManifestExt.RemoveAllSchedulerQueueTask(item.Key);
                                    StiTaskManifestExt.NewQueueTask(new StiSchedulerTasks.Run { StateKey = newSchedulerItem.StateKey, SchedulerItemKey = item.Key, Type = StiSchedulerJobType.Schedule });
                                }
                            }
                        }

                        #endregion

                        #region Data source - refresh data tables

                        // Saving a data source gives each of its data tables a new state key. An
                        // update signal is sent for all of its data element children.
                        if (item is StiDataSourceItem dbItem)
                        {
                            var dataElements = StiItems.Table.FetchAll(dbItem.Key, dbItem.WorkspaceKey).Where(e => e is StiDataElementItem).ToList();
                            var dataTables = dataElements.Where(e => e is StiDataTableItem).ToList();

                            dataTables.ForEach(dataTable =>
                            {
                                (dataTable as StiDataTableItem).GenerateNewStateKey();
                                StiItems.Table.Save(dataTable);
                            });

                            if (dataElements.Count > 0)
                                signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = dataElements.Cast<StiItem>().ToList() });
                        }

                        #endregion

                        #region New cloud file

                        // A new cloud file starts with a download progress of 0.5, and a replaced
                        // one keeps the value it was sent with.
                        if (item is StiCloudFileItem cloudFile)
                        {
                            if (currentItem == null)
                                cloudFile.DownloadProgress = 0.5f;
                        }

                        #endregion

                        // The item is saved and logged. When SaveEmptyResources is set, an empty
                        // version with the new state key is also stored for it.
                        StiItems.Table.Save(item);
                        item.AddLog(command);

                        if (command.SaveEmptyResources)
                        {
                            StiItemVersionExt.InsertContent(
                                new StiItemVersion
                                {
                                    Description = StiNotice.VersionNewItemCreation(),
                                    ItemKey = item.Key,
                                    StateKey = newStateKey,
                                    WorkspaceKey = workspaceKey,
                                    UserName = UserKey.Do(userKey).UserDisplayName
                                },
                                new byte[] { }
                                );
                        }
                    }

                    // Visible items that replaced a stored version are announced as updated, and
                    // visible new items as new.
                    var updatedItems = command.Items.Where(e =>
                    {
                        return e.Visible && (commandItemToCurrentItem[e] as StiItem) != null;
                    }).ToList();

                    if (updatedItems.Count > 0)
                    {
                        // FolderKey values equal to the root folder are set to null on the objects
                        // in the signals. This happens after saving, so stored items keep the root
                        // key, but ResultItems shows null for them.
                        if (StiKeyHelper.IsKey(rootFolderItemKey))
                            updatedItems.ForEach(i => { i.FolderKey = i.FolderKey == rootFolderItemKey ? null : i.FolderKey; });

                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = updatedItems });
                    }

                    var newItems = command.Items.Where(e => e.Visible && (commandItemToCurrentItem[e] as StiItem) == null).ToList();

                    if (newItems.Count > 0)
                    {
                        if (StiKeyHelper.IsKey(rootFolderItemKey))
                            newItems.ForEach(i => { i.FolderKey = i.FolderKey == rootFolderItemKey ? null : i.FolderKey; });

                        signals.Add(new StiItemSignals.New { UserKey = userKey, OwnerUserKey = userKey, Items = newItems });
                    }

                    #region New update signals for containers

                    var containers = new List<StiItem>();

                    // Each distinct folder of the saved items gets one update signal if it is
                    // visible and is a folder. Items at the root already have a null folder here,
                    // so the root folder gets no signal.
                    foreach (var folderItems in command.Items.Where(e => e.FolderKey != null).GroupBy(e => e.FolderKey))
                    {
                        if (!StiKeyHelper.IsKey(rootFolderItemKey) || rootFolderItemKey != folderItems.Key)
                        {
                            var container = StiItems.Table.Get(folderItems.Key);
                            if (container != null && container.Visible && container.IsFolder)
                                containers.Add(container);
                        }
                    }

                    if (containers.Count > 0)
                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = containers });

                    #endregion

                    // The same signal list is returned to the caller when AllowSignalsReturn is
                    // set, and it is then sent to the chosen workspace.
                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    StiSignalWorker.SendToWorkspace(workspaceKey, signals);

                    command.ResultItems = command.Items;

                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(commandItemNames.ToString(), true);
            }
        }

        /// <summary>
        /// Stores an image for an item. The image must not be empty, and the caller needs Modify
        /// permission in the item's workspace. An update signal is sent for visible items.
        /// </summary>
        internal class SaveImage : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.SaveImage;

                try
                {
                    if (command.MakeWrong().IsTrue(command.Image == null || command.Image.Length == 0).IsNotSpecified("Image")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    // The permission check runs before the workspace check here, unlike most
                    // executors in this set.
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;
                    if (item.IsDenied(command, context.IsCore, "You can save the image only for the items in your workspace!")) return;

                    string userKey = SessionKey.Do(command).UserKey;

                    // The image is stored under the command's key and the item is logged. The
                    // signal goes to the session workspace.
                    StiItemImages.Resource.Save(command.ItemKey, command.Image);
                    item.AddLog(command);

                    var signals = new List<StiSignal>();

                    if (item.Visible)
                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = item.ToItems() });

                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    StiSignalWorker.SendToWorkspace(SessionKey.Do(command).WorkspaceKey, signals);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                }
            }
        }

        /// <summary>
        /// Emails the given items as attachments. It needs attachment keys, a subject and at least
        /// one recipient, and the caller must be allowed to view every attachment.
        /// </summary>
        internal class SendByEmail : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.SendByEmail;

                try
                {
                    if (command.MakeWrong().IsTrue(command.AttachedItemKeys == null || command.AttachedItemKeys.Count == 0).IsNotSpecified("AttachedItemKeys")) return;
                    if (command.AttachedItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("AttachedItemKeys"))) return;

                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.Subject)).IsNotSpecified("Subject")) return;
                    if (command.MakeWrong().IsTrue(command.To == null || command.To.Count == 0).IsNotSpecified("To")) return;

                    string userKey = SessionKey.Do(command).UserKey;

                    // The attachment keys are resolved to items before the workspace and View
                    // checks run.
                    var attachments = ItemKeys.Do(command.AttachedItemKeys).Items();
                    if (attachments.IsDenied(command, context.IsCore, "You can attach to Email message only the items in your workspace!")) return;
                    if (attachments.AsParallel().Any(item => !context.Permissions.Check(item, StiPermissions.View, command))) return;

                    // The message is built from recipients, subject, text, attachments, sender and
                    // delivery option. Sending gets the session key, the core flag and the
                    // permission service.
                    var result = StiEmailWorker.SendEmail(
                        StiItemEmailCreator.CreateEmail(command.To.ToArray(), command.Subject, command.Message, attachments, userKey, command.Delivery),
                        command.SessionKey,
                        context.IsCore,
                        context.Permissions);

                    // The send result becomes the command result. MakeFine runs only when that
                    // result is not an explicit false.
                    command.Make(result.ResultSuccess, result.ResultNotice);

                    if (command.ResultSuccess == false) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Adds the session user to, or removes them from, each item's favorites. Every listed item
        /// must exist and allow Modify.
        /// </summary>
        internal class SetFavorite : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.SetFavorite;

                try
                {
                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    var items = new List<StiItem>();

                    foreach (string itemKey in command.ItemKeys)
                    {
                        StiItem item = StiItems.Table.Get(itemKey);
                        if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                        items.Add(item);
                    }

                    if (items.IsDenied(command, context.IsCore, "You can set favorite only for items in your workspace!")) return;
                    if (items.Any(item => !context.Permissions.Check(item, StiPermissions.Modify, command))) return;

                    string userKey = SessionKey.Do(command).UserKey;
                    // The signal target comes from GetWorkspaceKey, so the session workspace wins
                    // over the items' own workspaces.
                    string itemWorkspaceKey = GetWorkspaceKey(command, items);

                    var itemsToUpdate = new List<StiItem>();

                    foreach (StiItem item in items)
                    {
                        // Adding creates the list or appends the user when absent, with keys
                        // compared through IsEqualKeys. Removing rebuilds the list without the
                        // user; example: favorites [u1, u2] with user u2 become [u1].
                        if (command.IsFavorite)
                        {
                            if (item.Favorites == null)
                            {
                                item.Favorites = new List<string> { userKey };
                            }
                            else if (!item.Favorites.Any(key => StiKeyHelper.IsEqualKeys(key, userKey)))
                            {
                                item.Favorites.Add(userKey);
                            }
                        }
                        else if (item.Favorites != null)
                        {
                            if (item.Favorites.Any(key => StiKeyHelper.IsEqualKeys(key, userKey)))
                            {
                                item.Favorites = item.Favorites.Where(key => !StiKeyHelper.IsEqualKeys(key, userKey)).ToList();
                            }
                        }

                        // Each item is saved and logged even when its favorites did not change.
                        StiItems.Table.Save(item);
                        item.AddLog(command);

                        if (item.Visible)
                            itemsToUpdate.Add(item);
                    }

                    var signals = new List<StiSignal>();

                    if (itemsToUpdate.Count > 0)
                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = itemsToUpdate });

                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    StiSignalWorker.SendToWorkspace(itemWorkspaceKey, signals);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Sets the same share level and expiry on every listed item. Each item must exist, be
        /// shareable and allow Modify, or the command stops before any item is changed.
        /// </summary>
        internal class SetShareInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.SetShareInfo;

                try
                {
                    if (command.MakeWrong().IsTrue(command.ItemKeys == null || command.ItemKeys.Count == 0).IsNotSpecified("ItemKeys")) return;
                    if (command.ItemKeys.Any(key => command.MakeWrong().IsNotCorrectKey(key).IsNotCorrect("ItemKeys"))) return;

                    var items = new List<StiItem>();

                    foreach (string itemKey in command.ItemKeys)
                    {
                        StiItem item = StiItems.Table.Get(itemKey);
                        if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                        if (command.MakeWrong().IsFalse(item is IStiSharedItem).SpecifiedItemIsNot("IStiSharedItem")) return;
                        if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                        items.Add(item);
                    }

                    if (items.IsDenied(command, context.IsCore, "You can set share only for items in your workspace!")) return;

                    string userKey = SessionKey.Do(command).UserKey;
                    string itemWorkspaceKey = GetWorkspaceKey(command, items);

                    var itemsToUpdate = new List<StiItem>();

                    foreach (StiItem item in items)
                    {
                        // Every item passed the shareable check above, so each item in the list is
                        // updated, saved and logged.
                        if (item is IStiSharedItem sharedItem)
                        {
                            sharedItem.ShareLevel = command.ShareLevel;
                            sharedItem.ShareExpires = command.ShareExpires;

                            StiItems.Table.Save(item);
                            item.AddLog(command);

                            if (item.Visible)
                                itemsToUpdate.Add(item);
                        }
                    }

                    var signals = new List<StiSignal>();

                    if (itemsToUpdate.Count > 0)
                        signals.Add(new StiItemSignals.Update { Items = itemsToUpdate, UserKey = userKey, OwnerUserKey = userKey });

                    if (command.AllowSignalsReturn)
                        command.ResultSignals = signals;

                    StiSignalWorker.SendToWorkspace(itemWorkspaceKey, signals);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Starts a background transfer from a source item to a target item under a destination
        /// item. It checks key formats and workspace scope, then hands a copy of the command to the
        /// transfer worker.
        /// </summary>
        internal class Transfer : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Transfer;

                try
                {
                    // Each key may be empty but must be well formed if given. An empty user key
                    // falls back to the session user.
                    if (command.MakeWrong().IsNotCorrectKey(command.FromItemKey).IsNotCorrect("FolderItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ToItemKey).IsNotCorrect("ToItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;

                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // Each of the three items is null when its key is empty. Outside the core
                    // context the caller needs Modify on the destination and the target, and View
                    // on the source.
                    var destItem = StiKeyHelper.IsEmptyKey(command.DestinationItemKey) ? null : StiItems.Table.Get(command.DestinationItemKey);
                    if (destItem.IsDenied(command, context.IsCore, "You can transfer item only to the destination item in your workspace!")) return;
                    if (!context.IsCore && !context.Permissions.Check(destItem, StiPermissions.Modify, command)) return;

                    var item = StiKeyHelper.IsEmptyKey(command.FromItemKey) ? null : StiItems.Table.Get(command.FromItemKey);
                    if (item.IsDenied(command, context.IsCore, "You can transfer only item in your workspace!")) return;
                    if (!context.IsCore && !context.Permissions.Check(item, StiPermissions.View, command)) return;

                    var toItem = StiKeyHelper.IsEmptyKey(command.ToItemKey) ? null : StiItems.Table.Get(command.ToItemKey);
                    if (toItem.IsDenied(command, context.IsCore, "You can transfer item only to the item in your workspace!")) return;
                    if (!context.IsCore && !context.Permissions.Check(toItem, StiPermissions.Modify, command)) return;

                    // The worker gets the cloned command, and its result is written back to the
                    // original command.
                    var transferCommand = command.Clone() as StiItemCommands.Transfer;

                    StiTaskCenter.Run(context, () =>
                    {
                        var result = new StiItemWorker.Transfer(transferCommand).Run(context);
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });

                    if (command.ResultSuccess == false) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Applies a partial update to one item, where a null field means no change. It renews the
        /// state key, saves and logs the item, and signals the item and its folder when the item is
        /// visible.
        /// </summary>
        internal class Update : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiItemCommands.Update;
                string itemName = null;

                try
                {
                    // FolderItemKey may be empty but must be well formed, while ItemKey is
                    // required.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.FolderItemKey).IsNotCorrect("FolderItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem currentItem = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(currentItem).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (currentItem.IsDenied(command, context.IsCore, "You can update only the item in your workspace!")) return;
                    if (!context.Permissions.Check(currentItem, StiPermissions.Modify, command)) return;

                    // Attached items can be set only on report templates.
                    if (command.MakeWrong().IsTrue(command.AttachedItems != null && !(currentItem is StiReportTemplateItem)).SpecifiedItemIsNot("ReportTemplateItem")) return;

                    // Scheduler items can be updated only when the workspace plan allows
                    // schedulers.
                    if (currentItem is StiSchedulerItem)
                    {
                        var plan = StiPlanHelper.GetPlan(currentItem.WorkspaceKey);
                        if (command.MakeWrong().IsFalse(plan.AllowSchedulers).AccessDenied("Schedulers is not allowed")) return;
                    }

                    // A non-null FolderItemKey that is a key must resolve, and it is scope-checked
                    // when it changes. A non-key value skips both checks and is written as it is.
                    if (command.FolderItemKey != null)
                    {
                        bool checkWsKey = StiKeyHelper.IsKey(command.FolderItemKey);
                        var folder = checkWsKey ? StiItems.Table.Get(command.FolderItemKey) : null;
                        if (command.MakeWrong().IsTrue(checkWsKey && folder == null).Get("A Folder Item with specified FolderKey does not found!")) return;
                        if (currentItem.FolderKey != command.FolderItemKey && checkWsKey && folder.IsDenied(command, context.IsCore, "You can use folder item only in your workspace!")) return;

                        currentItem.FolderKey = command.FolderItemKey;
                    }

                    // A rename gives a notice of the form from "Old" to "New"; otherwise the
                    // current name is used.
                    if (command.Name != null)
                    {
                        itemName = $"from \"{currentItem.Name}\" to \"{command.Name}\"";
                        currentItem.Name = command.Name;
                    }
                    else
                        itemName = currentItem.Name;

                    if (command.Description != null)
                        currentItem.Description = command.Description;

                    // DateTime.MinValue clears the expiry: it is first assigned and then reset to
                    // null. Any other value becomes the new expiry.
                    if (command.Expires != null)
                        currentItem.Expires = command.Expires;

                    if (command.Expires != null && command.Expires == DateTime.MinValue)
                        currentItem.Expires = null;

                    // Visible is applied before the signal check below, so hiding an item also
                    // stops its signals.
                    if (command.Visible != null)
                        currentItem.Visible = command.Visible.Value;

                    if (command.AttachedItems != null)
                    {
                        if (currentItem is IStiAttachedItems attachedItem)
                        {
                            attachedItem.AttachedItems = command.AttachedItems;
                        }
                    }

                    // Items with a state key get a new one on every update, whether or not content
                    // changed.
                    if (currentItem is IStiStateKey stateKeyItem)
                    {
                        stateKeyItem.GenerateNewStateKey();
                    }

                    currentItem.Modified = DateTime.UtcNow;
                    StiItems.Table.Save(currentItem);
                    currentItem.AddLog(command);

                    // Visible items get an update signal, and so does their containing folder when
                    // it exists, is visible and is a folder. Both go to the item's own workspace.
                    if (currentItem.Visible)
                    {
                        string userKey = SessionKey.Do(command).UserKey;
                        var signals = new List<StiSignal>();

                        signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = currentItem.ToItems() });

                        if (!StiKeyHelper.IsEmptyKey(currentItem.FolderKey))
                        {
                            var item = StiItems.Table.Get(currentItem.FolderKey);
                            if (item != null && item.Visible && item.IsFolder)
                                signals.Add(new StiItemSignals.Update { UserKey = userKey, OwnerUserKey = userKey, Items = item.ToItems() });
                        }

                        StiSignalWorker.SendToWorkspace(currentItem.WorkspaceKey, signals);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(itemName, true);
            }
        }

        #endregion
    }
}
