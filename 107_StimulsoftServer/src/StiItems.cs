/*
 * Stores, queries, deletes and restores server items in the "Items" table, through lazily created
 * shared instances of a resource class and a table class. Most reads filter on workspace, parent
 * folder, visibility and the Deleted flag in the query, then drop expired items in memory and
 * compute HasItems for folders. Deleting resolves keys into items, optionally adds all
 * descendants, requires a single workspace and rejects items still used from outside the batch. It
 * then either flags items as Deleted (recycle bin) or removes the row and every store keyed by the
 * item key. Restoring clears the flag and walks up the folder chain so no restored item stays
 * under a deleted folder, and maintenance methods purge expired items and orphaned dependent data.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    internal class StiItems
    {
        #region Fields
        /// <summary>
        /// Created on first read of Resource and reused by every caller afterwards.
        /// </summary>
        private static ResourceClass resource;

        /// <summary>
        /// Created on first read of Table and reused by every caller afterwards; the instance
        /// methods below also call back into it through Table and StiItems.Table.
        /// </summary>
        private static TableClass table;
        #endregion

        #region Properties
        public static ResourceClass Resource
        {
            get
            {
                return resource ?? (resource = new ResourceClass());
            }
        }

        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }
        #endregion
        
        #region Classes

        /// <summary>
        /// Resource store whose entries live under the "items" partition key.
        /// </summary>
        internal class ResourceClass : StiResource
        {
            #region Properties.Override
            public override string PartitionKey
            {
                get
                {
                    return "items";
                }
            }
            #endregion
        }

        /// <summary>
        /// Table of StiItem rows named "Items"; every query here starts from PriviVel.SelectQuery
        /// or PriviVel.DeleteQuery against this table.
        /// </summary>
        internal class TableClass : StiTable<StiItem>, IStiJsonTable, IStiReduceJson
        {
            #region Properties.Override
            public override string Name
            {
                get
                {
                    return "Items";
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Returns null for a missing key, and also for a deleted or expired item, because the
            /// one-argument Get hides both.
            /// </summary>
            internal string GetWorkspaceKey(string itemKey)
            {
                var item = Table.Get(itemKey);
                if (item == null) return null;

                return item.WorkspaceKey;
            }

            /// <summary>
            /// Permanent removal of the item and its descendants: used items are skipped instead of
            /// failing the call, and nothing goes to the recycle bin.
            /// </summary>
            public void Kill(string key)
            {
                Delete(new List<string> { key }, true, false, true);
            }

            /// <summary>
            /// Strict removal with children: fails if the item is used from outside the batch. A
            /// first call only flags items as Deleted, and a call on an already Deleted item
            /// removes it for good.
            /// </summary>
            public override void Delete(string key)
            {
                Delete(new List<string> { key }, false, true, true);
            }

            /// <summary>
            /// In test mode removal runs synchronously, so its effects are visible when this
            /// returns. Otherwise it is queued on the thread pool and the caller neither waits for
            /// it nor sees its exceptions.
            /// </summary>
            internal void DeleteInternal(StiItem item)
            {
                if (StiTestMode.IsEnabled)
                {
                    DeleteInternal2(item);
                }
                else
                {
                    Task.Run(() =>
                    {
                        DeleteInternal2(item);
                    });
                }
            }

            /// <summary>
            /// Removes the table row first, then each dependent store keyed by the item key. If a
            /// later step throws, the earlier removals stand, and the leftovers are the kind of
            /// orphans DeleteLosts looks for.
            /// </summary>
            private void DeleteInternal2(StiItem item)
            {
                PriviVel.DeleteQuery(this).Where("Key", item.Key).Execute();

                // delete from resources
                StiItemImages.Resource.Delete(item.Key);

                // delete from data
                StiItemVersions.Table.DeleteAll(item.Key);
                StiItemLogs.Table.DeleteAll(item.Key);
                StiReportHotPages.Table.DeleteAllByReportSnapshotItemKey(item.Key);

                // delete from resources
                StiReportBigThumbnails.Resource.Delete(item.Key);
                StiReportSmallThumbnails.Resource.Delete(item.Key);
                StiReportVeryBigThumbnails.Resource.Delete(item.Key);
            }

            /// <summary>
            /// Removes dependent data whose owning item row no longer exists. It compares each
            /// store's keys with the table's keys, while versions and hot pages use their own
            /// DeleteLosts.
            /// </summary>
            public void DeleteLosts()
            {
                // Without the table there is no key list to compare against, so nothing is
                // removed.
                if (!TableExists()) return;

                // The unfiltered FetchAll includes deleted, invisible and expired rows, so
                // recycle-bin items keep their images, logs and thumbnails.
                var exists = FetchAll().Select(e => e.Key);

                // process item images
                StiItemImages.Resource.FetchAll().Except(exists).ToList().ForEach(key => StiItemImages.Resource.Delete(key));

                // process item versions
                StiItemVersions.Table.DeleteLosts();

                // process item logs
                var itemKeys = StiItemLogs.Table.FetchAll().GroupBy(l => l.ItemKey).Select(i => i.Key);
                // Logs are grouped by ItemKey to get distinct owners; for logs of keys A, A, B
                // with only A in the table, DeleteAll runs once, for B.
                itemKeys.Except(exists).ToList().ForEach(key => StiItemLogs.Table.DeleteAll(key));

                // process hot pages
                StiReportHotPages.Table.DeleteLosts();

                // process thumbnails
                StiReportBigThumbnails.Resource.FetchAll().Except(exists).ToList().ForEach(key => StiReportBigThumbnails.Resource.Delete(key));
                StiReportSmallThumbnails.Resource.FetchAll().Except(exists).ToList().ForEach(key => StiReportSmallThumbnails.Resource.Delete(key));
                StiReportVeryBigThumbnails.Resource.FetchAll().Except(exists).ToList().ForEach(key => StiReportVeryBigThumbnails.Resource.Delete(key));
            }

            /// <summary>
            /// Removes every item of the workspace (invisible, deleted and expired ones too)
            /// through DeleteInternal, without usage checks or result bookkeeping; an empty
            /// workspace key makes FetchAllInWorkspace throw.
            /// </summary>
            internal void KillAll(string workspaceKey)
            {
                var items = this.FetchAllInWorkspace(workspaceKey, true, true, true);
                items.ForEach(DeleteInternal);
            }

            /// <summary>
            /// With includeChilds each key expands to itself plus all descendants, including
            /// invisible and deleted ones. Otherwise keys whose Get returns null are dropped.
            /// Expansion is done here, so includeChilds is passed on as false, and AsParallel gives
            /// no guarantee that item order follows itemKeys.
            /// </summary>
            internal StiDeleteItemResult Delete(List<string> itemKeys, bool allowSkipUndeletable, bool allowMoveToRecycleBin, bool includeChilds, StiProgressDelegate progress = null)
            {
                var items = includeChilds
                    ? itemKeys.AsParallel().SelectMany(itemKey => FetchAllWithChilds(itemKey, true, true, true)).ToList()
                    : itemKeys.AsParallel().Select(itemKey => Get(itemKey, true, true)).Where(item => item != null).ToList();

                return Delete(items, allowSkipUndeletable, allowMoveToRecycleBin, false, progress);
            }

            /// <summary>
            /// Core delete. It validates the batch, fails as a whole if any item is used, then
            /// flags or removes each item, reports progress and builds the lists the caller uses to
            /// refresh views.
            /// </summary>
            internal StiDeleteItemResult Delete(List<StiItem> items, bool allowSkipUndeletable, bool allowMoveToRecycleBin, bool includeChilds, StiProgressDelegate progress = null)
            {
                if (items == null || items.Count == 0)
                    return StiDeleteItemResult.MakeWrong(StiNotice.IsNotSpecified("ItemKeys"));

                // Each item is refetched by key here, so the result holds fresh instances, not the
                // objects passed in.
                if (includeChilds) //should be with childs!
                {
                    items = items.AsParallel().SelectMany(item => FetchAllWithChilds(item.Key, true, true, true)).ToList();
                }

                // check alloved contains items in one workspace
                var itemsByWorkspace = items.GroupBy(e => e.WorkspaceKey);

                // Every item must share one WorkspaceKey; a mixed batch fails before anything is
                // changed.
                if (itemsByWorkspace.Count() > 1)
                    return StiDeleteItemResult.MakeWrong(StiNotice.IsNotAuthorized("Deleted items should be in one workspace!"));

                // Reachable when the child expansion above found none of the given items, which
                // then counts as a successful no-op.
                if (!itemsByWorkspace.Any())
                    return StiDeleteItemResult.MakeFine();

                var workspaceKey = itemsByWorkspace.First().Key;
                if (StiKeyHelper.IsEmptyKey(workspaceKey))
                    return StiDeleteItemResult.MakeWrong(StiNotice.IsNotRecognized("WorkspaceKey"));

                // get items to delete
                var usedItems = GetUsedItems(items, allowSkipUndeletable, out var itemsToDelete);
                if (usedItems.Count > 0)
                    return StiDeleteItemResult.MakeWrong(usedItems);

                // start deleting
                var folderHash = new Hashtable();
                var changedFolders = new List<StiItem>();
                var deletedItems = new List<string>();
                List<StiItem> movedToRecycleBinItems = new List<StiItem>();

                var itemIndex = 0;
                var timeSpan = TimeSpan.Zero;
                var cancelled = false;
                itemsToDelete.ForEach(item =>
                {
                    if (cancelled) return;
                    Stopwatch stopwatch = progress != null ? Stopwatch.StartNew() : null;
                    try
                    {
                        // Only visible items are reported in DeletedItems and ChangedFolders;
                        // invisible ones are still flagged or removed below.
                        if (item.Visible)
                        {
                            if (!StiKeyHelper.IsEmptyKey(item.FolderKey))
                            {
                                if (folderHash[item.FolderKey] == null)
                                {
                                    folderHash[item.FolderKey] = item.FolderKey;
                                    changedFolders.Add(item);
                                }
                            }
                            deletedItems.Add(item.Key);
                        }

                        // An item already in the recycle bin, or any item when recycling is not
                        // allowed, is removed for good; otherwise it is only flagged and saved, so
                        // its data stays.
                        if (!allowMoveToRecycleBin || item.Deleted)
                        {
                            DeleteInternal(item);
                        }
                        else
                        {
                            item.Deleted = true;
                            this.Save(item);
                            movedToRecycleBinItems.Add(item);
                        }

                        //invoke progress
                        if (progress != null)
                        {
                            stopwatch.Stop();
                            timeSpan += stopwatch.Elapsed;
                            // Elapsed time builds up across items, and the callback fires only
                            // once the total passes InvokeProgressEachTime, after which the total
                            // restarts from zero.
                            if (timeSpan > StiServerConfig.System.InvokeProgressEachTime)
                            {
                                timeSpan = TimeSpan.Zero;
                                // The fraction divides by items.Count, not itemsToDelete.Count, so
                                // it can stay below 1 when used items are skipped. On cancel, the
                                // flag makes ForEach skip all remaining items.
                                if (progress(((float)itemIndex / (float)items.Count)))
                                {
                                    cancelled = true;
                                    return;
                                }
                            }
                        }
                        itemIndex++;
                    }
                    finally
                    {
                        // Stops the stopwatch when an exception or the cancel return left it
                        // running.
                        if (stopwatch != null && stopwatch.IsRunning)
                            stopwatch.Stop();
                    }
                });

                //excludes deleted folders
                var deletedItemsHash = new Hashtable();
                deletedItems.ForEach(key => deletedItemsHash[key] = key);
                changedFolders = changedFolders.Where(item =>
                {
                    return deletedItemsHash[item.FolderKey] == null;
                }).ToList();

                var result = StiDeleteItemResult.MakeFine(workspaceKey);
                result.DeletedItems = deletedItems;
                result.ChangedFolders = changedFolders;
                result.MovedToRecycleBinItems = movedToRecycleBinItems;

                return result;
            }

            internal List<StiItem> GetUsedItems(List<StiItem> items, bool allowSkipUndeletable)
            {
                List<StiItem> notUsed;
                return GetUsedItems(items, allowSkipUndeletable, out notUsed);
            }

            /// <summary>
            /// An item not yet deleted counts as used when UsedBy reports users and every one of
            /// them is outside the batch. If at least one user is in the batch, both go together.
            /// Deleting only report R used by dashboard D fails, deleting R and D passes. With
            /// allowSkipUndeletable, used items are left out of itemsToDelete instead of being
            /// reported.
            /// </summary>
            private List<StiItem> GetUsedItems(List<StiItem> items, bool allowSkipUndeletable, out List<StiItem> itemsToDelete)
            {
                itemsToDelete = new List<StiItem>();
                var itemsHash = new Hashtable();
                // Takes the workspace from the first item, so callers must pass a non-empty,
                // single-workspace list, as Delete checks beforehand.
                var usedItemExt = StiUsedItemExt.Get(items.First().WorkspaceKey);
                items.ForEach(item => itemsHash[item.Key] = item.Key);
                var usedItems = new List<StiItem>();
                foreach (var item in items)
                {
                    // Items already in the recycle bin skip the usage check and always go to
                    // itemsToDelete.
                    if (!item.Deleted)
                    {
                        var usings = usedItemExt.UsedBy(item.Key, true);
                        if (usings != null && usings.Count > 0)
                        {
                            var noUsedItemsContains = usings.All(e => itemsHash[e.Key] == null);
                            if (noUsedItemsContains)
                            {
                                if (allowSkipUndeletable)
                                {
                                    continue;
                                }

                                usedItems.Add(item);
                            }
                        }
                    }

                    itemsToDelete.Add(item);
                }

                return usedItems;
            }

            /// <summary>
            /// Resolves keys the same way as the key-based Delete, then restores without a second
            /// child expansion.
            /// </summary>
            internal StiRestoreItemResult Restore(List<string> itemKeys, bool includeChilds, StiProgressDelegate progress = null)
            {
                var items = includeChilds
                    ? itemKeys.AsParallel().SelectMany(itemKey => FetchAllWithChilds(itemKey, true, true, true)).ToList()
                    : itemKeys.AsParallel().Select(itemKey => Get(itemKey, true, true)).Where(item => item != null).ToList();

                return Restore(items, false, progress);
            }

            /// <summary>
            /// Core restore. It clears the Deleted flag on each deleted item and on any deleted
            /// ancestors, then reports restored items and the live folders that received them.
            /// </summary>
            internal StiRestoreItemResult Restore(List<StiItem> items, bool includeChilds, StiProgressDelegate progress = null)
            {
                if (items == null || items.Count == 0)
                    return StiRestoreItemResult.MakeWrong(StiNotice.IsNotSpecified("ItemKeys"));

                if (includeChilds) //should be with childs!
                {
                    items = items.AsParallel().SelectMany(item => FetchAllWithChilds(item.Key, true, true, true)).ToList();
                }

                // check alloved contains items in one workspace
                var itemsByWorkspace = items.GroupBy(e => e.WorkspaceKey);

                // Unlike Delete there is no check for an empty grouping here; the method relies on
                // items holding at least one entry after expansion.
                if (itemsByWorkspace.Count() > 1)
                    return StiRestoreItemResult.MakeWrong(StiNotice.IsNotAuthorized("Restored items should be in one workspace!"));

                var workspaceKey = itemsByWorkspace.First().Key;
                if (StiKeyHelper.IsEmptyKey(workspaceKey))
                    return StiRestoreItemResult.MakeWrong(StiNotice.IsNotRecognized("WorkspaceKey"));

                // start restoring
                var itemHash = new Hashtable();
                var updatedItemHash = new Hashtable();

                var itemIndex = 0;
                var timeSpan = TimeSpan.Zero;
                foreach (var i in items)
                {
                    Stopwatch stopwatch = progress != null ? Stopwatch.StartNew() : null;
                    try
                    {
                        var item = i;
                        if (item.Deleted)
                        {
                            // Walks upward from a deleted item, undeleting and saving each deleted
                            // item on the way, until it reaches a live ancestor or the root. For
                            // report R in deleted folder A inside live folder B, R and A are
                            // restored and B is recorded as updated.
                            while (true)
                            {
                                if (item.Deleted)
                                {
                                    itemHash[item.Key] = item;
                                }
                                else
                                {
                                    // Only a live ancestor that is a folder is reported as
                                    // updated, since its contents changed.
                                    if (item is IStiFolder)
                                        updatedItemHash[item.Key] = item;

                                    break;
                                }

                                item.Deleted = false;
                                StiItems.Table.Save(item);

                                // A root-level item has nothing above it to restore.
                                if (StiKeyHelper.IsEmptyKey(item.FolderKey)) break;

                                // Deleted and expired parents are fetched too, so a deleted parent
                                // is found and restored on the next pass.
                                var itemFolder = StiItems.Table.Get(item.FolderKey, true, true);
                                if (itemFolder == null)
                                {
                                    // A parent that no longer exists is cut from the chain, and
                                    // the item moves to the root so it stays reachable.
                                    item.FolderKey = null;
                                    StiItems.Table.Save(item);
                                    break;
                                }

                                item = itemFolder;
                            }
                        }

                        //invoke progress
                        if (progress != null)
                        {
                            stopwatch.Stop();
                            timeSpan += stopwatch.Elapsed;
                            if (timeSpan > StiServerConfig.System.InvokeProgressEachTime)
                            {
                                timeSpan = TimeSpan.Zero;
                                // Cancelling ends the loop, but items restored so far stay
                                // restored and are still reported.
                                if (progress(((float)itemIndex / (float)items.Count)))
                                    break;
                            }
                        }
                        itemIndex++;
                    }
                    finally
                    {
                        if (stopwatch != null && stopwatch.IsRunning)
                            stopwatch.Stop();
                    }
                }

                // Hashtables remove duplicates when several items share ancestors; only visible
                // items are reported, in no defined order.
                var result = StiRestoreItemResult.MakeFine(workspaceKey);
                result.RestoredItems = new List<StiItem>();
                foreach (var key in itemHash.Keys)
                {
                    var item = itemHash[key] as StiItem;
                    if (item.Visible)
                        result.RestoredItems.Add(item);
                }

                result.UpdatedItems = new List<StiItem>();
                foreach (var key in updatedItemHash.Keys)
                {
                    var item = updatedItemHash[key] as StiItem;
                    if (item.Visible)
                        result.UpdatedItems.Add(item);
                }

                return result;
            }

            /// <summary>
            /// The plain lookup hides deleted and expired items.
            /// </summary>
            public override StiItem Get(string key)
            {
                return Get(key, false);
            }

            /// <summary>
            /// Counts every row of the workspace, including deleted, invisible and expired ones.
            /// </summary>
            public int CountAll(string workspaceKey)
            {
                return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).Count();
            }

            public int CountAll(string workspaceKey, StiItemIdent ident)
            {
                return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).Where("Ident", ident.ToString()).Count();
            }

            /// <summary>
            /// A workspaceKey that is not a key counts across all workspaces; expiry is not
            /// considered.
            /// </summary>
            public int CountAllVisible(string workspaceKey)
            {
                var query = PriviVel.SelectQuery(this);
                if (StiKeyHelper.IsKey(workspaceKey))
                {
                    query = query.Where("WorkspaceKey", workspaceKey);
                }
                return query.Where("Visible", 1).Where("Deleted", 0).Count();
            }

            public void DeleteAllExpired()
            {
                if (!TableExists()) return;

                // Takes rows whose Expires is set and earlier than the current UTC time, deleted
                // rows included.
                var items = PriviVel.SelectQuery(this)
                    .Where("Expires", Op.NotEqual, null)
                    .Where("Expires", Op.Less, DateTime.UtcNow)
                    .FetchAll<StiItem>();

                // Expired items are deleted for good together with their children, and usage
                // checks are skipped. They are deleted one workspace at a time.
                foreach (var workspaceItems in items.GroupBy(e => e.WorkspaceKey))
                    Delete(workspaceItems.ToList(), true, false, true);
            }

            /// <summary>
            /// Relies on rows with this Ident loading as StiCloudStorageItem; Cast throws
            /// InvalidCastException for any that do not.
            /// </summary>
            public List<StiCloudStorageItem> FetchAllCloudStorages()
            {
                return PriviVel.SelectQuery(this)
                    .Where("Ident", Op.Equal, "CloudStorageItem")
                    .FetchAll<StiItem>()
                    .Cast<StiCloudStorageItem>().ToList();
            }

            /// <summary>
            /// Deleted rows are filtered in the query, but expiry is checked in memory: an expired
            /// item yields null unless includeExpiries is set. A found folder then gets HasItems
            /// computed.
            /// </summary>
            public StiItem Get(string key, bool includeDeleted, bool includeExpiries = false)
            {
                var query = PriviVel.SelectQuery(this).Where("Key", key);
                if (!includeDeleted)
                {
                    query = query.Where("Deleted", 0);
                }

                var item = query.Get<StiItem>();

                if (item != null)
                {
                    if (item.Expires != null)
                    {
                        if (item.Expires < DateTime.UtcNow && !includeExpiries)
                        {
                            return null;
                        }
                    }
                }

                this.CalculateFolder(item, includeDeleted);

                return item;
            }

            /// <summary>
            /// FetchAll already limits the list to visible, non-deleted direct children of
            /// folderKey (root items when folderKey is empty), so includeDeleted only affects the
            /// HasItems count. Names match case-insensitively unless caseSensitive is set.
            /// </summary>
            public List<StiItem> GetByName(string folderKey, string workspaceKey, string name, bool includeDeleted = false, bool caseSensitive = false)
            {
                var result = FetchAll(folderKey, workspaceKey, null);
                result = caseSensitive ?
                    result.Where(e => e.Name != null && e.Name == name).ToList() :
                    result.Where(e => e.Name != null && e.Name.ToLowerInvariant() == name.ToLowerInvariant()).ToList();

                result = result.Where(e => e.Expires == null || e.Expires != null && e.Expires > DateTime.UtcNow).ToList();

                result.ForEach(e => this.CalculateFolder(e, includeDeleted));

                return result;
            }
            
            /// <summary>
            /// A missing, deleted or expired item yields a new StiFileItem built from the key and
            /// type. An existing item of another kind, or with a different FileType, throws
            /// StiServerException.
            /// </summary>
            public StiFileItem GetOrCreateFileItem(string itemKey, StiFileType type)
            {
                var item = this.Get(itemKey);

                if (item == null)
                    return new StiFileItem(itemKey, type);

                var fileItem = item as StiFileItem;
                if (!(item is StiFileItem)) throw new StiServerException(StiNotice.SpecifiedItemIsNot("FileItem"));
                if (fileItem.FileType != type) throw new StiServerException(StiNotice.IsNotEqual($"FileItem.Type != {type}"));
                return fileItem;
            }

            /// <summary>
            /// Same pattern as GetOrCreateFileItem: a new StiReportSnapshotItem when nothing is
            /// found, an exception when the key belongs to another kind of item.
            /// </summary>
            public StiReportSnapshotItem GetOrCreateReportSnapshotItem(string itemKey)
            {
                var item = this.Get(itemKey);
                if (item == null)
                    return new StiReportSnapshotItem(itemKey);

                var reportShantItem = item as StiReportSnapshotItem;
                if (!(item is StiReportSnapshotItem)) throw new StiServerException(StiNotice.SpecifiedItemIsNot("ReportSnapshotItem"));
                return reportShantItem;
            }

            /// <summary>
            /// Only folder items that implement IStiFolder get HasItems, at the cost of one extra
            /// query per folder.
            /// </summary>
            internal void CalculateFolder(StiItem item, bool includeDeleted = false, StiItemIdent? filterIdent = null)
            {
                if (item == null || !item.IsFolder) return;

                var folderItem = item as IStiFolder;
                if (folderItem == null) return;

                folderItem.HasItems = this.HasItems(item, includeDeleted, filterIdent);
            }

            /// <summary>
            /// Copies the stored state into the given instance by serializing the table row to a
            /// string and loading it back, so existing references see fresh values. Throws when the
            /// item is missing, deleted or expired.
            /// </summary>
            public StiItem Refresh(StiItem item)
            {
                var tableItem = this.Get(item.Key);
                if (tableItem == null)
                    throw new NullReferenceException("This item is not found on the server!");

                var json = tableItem.SaveToString();
                item.LoadFromString(json);
                return item;
            }

            /// <summary>
            /// Checks for any direct child, optionally of one Ident. Invisible and expired children
            /// count too.
            /// </summary>
            public bool HasItems(StiItem folderItem, bool includeDeleted = false, StiItemIdent? filterIdent = null)
            {
                var query = PriviVel.SelectQuery(this).Where("FolderKey", folderItem.Key);
                if (filterIdent != null)
                {
                    query = query.Where("Ident", Op.Equal, filterIdent.ToString());
                }

                if (!includeDeleted)
                {
                    query = query.Where("Deleted", 0);
                }

                return query.Any();
            }
            
            /// <summary>
            /// In Favorites mode only items whose Favorites list holds userKey are kept. FetchAll
            /// already returns direct children of rootFolderKey, so with a root folder IsRootOf
            /// matches on its first comparison, and the result is the first ten items in
            /// folders-first order. Without a root folder, all root items are returned.
            /// </summary>
            public List<StiItem> FetchAllGroupedByViewMode(string rootFolderKey, string workspaceKey, StiItemsViewMode viewMode, string userKey)
            {
                var items = this.FetchAll(rootFolderKey, workspaceKey, null);

                if (viewMode == StiItemsViewMode.Favorites)
                {
                    items = items.Where(item => item.Favorites != null && item.Favorites.Any(fav => fav == userKey)).ToList();
                }

                var useRootFolder = !StiKeyHelper.IsEmptyKey(rootFolderKey);
                // Upper limit on items returned when a root folder is given.
                var count = 10;
                var result = new List<StiItem>();

                foreach (var item in items)
                {
                    if (useRootFolder)
                    {
                        if (IsRootOf(rootFolderKey, item.FolderKey))
                        {
                            result.Add(item);
                            count--;

                            if (count == 0)
                                break;
                        }
                    }
                    else
                    {
                        result.Add(item);
                    }
                }

                result.ForEach(i =>
                {
                    i.IsStored = true;
                    this.CalculateFolder(i);
                });

                return result;
            }

            /// <summary>
            /// Every row with no filtering, including deleted, invisible and expired ones.
            /// </summary>
            public List<StiItem> FetchAll()
            {
                return PriviVel.SelectQuery(this).FetchAll<StiItem>();
            }

            /// <summary>
            /// Direct children of folderKey in any workspace, invisible and expired ones included,
            /// deleted ones excluded.
            /// </summary>
            public List<StiItem> FetchAllExpiriedIncluded(string folderKey)
            {
                return this.FetchAll(folderKey, null, null, true, false, true);
            }
            /// <summary>
            /// Direct children of folderKey in any workspace, invisible ones included; deleted and
            /// expired ones are excluded.
            /// </summary>
            public List<StiItem> FetchAllInvisibleIncluded(string folderKey)
            {
                return this.FetchAll(folderKey, null, null, true);
            }

            /// <summary>
            /// An empty folderKey does not mean all items: the in-memory step below keeps only
            /// root-level items whose FolderKey is null or empty. filterText is a case-insensitive
            /// substring match on Name.
            /// </summary>
            public List<StiItem> FetchAll(string folderKey, string workspaceKey = null, string filterText = null, bool includeInvisible = false, bool includeDeleted = false, bool includeExpiried = false)
            {
                var useKey = !StiKeyHelper.IsEmptyKey(folderKey);
                var useWorkspaceKey = !StiKeyHelper.IsEmptyKey(workspaceKey);
                var query = PriviVel.SelectQuery(this);

                if (useWorkspaceKey)
                    query = query.Where("WorkspaceKey", workspaceKey);

                if (useKey)
                    query = query.Where("FolderKey", folderKey);

                if (!includeInvisible)
                    query = query.Where("Visible", 1);

                if (!includeDeleted)
                    query = query.Where("Deleted", 0);


                var result = query.FetchAll<StiItem>();

                if (!includeExpiried)
                    result = result.Where(e => e.Expires == null || e.Expires != null && e.Expires > DateTime.UtcNow).ToList();
                
                if (!useKey)
                    result = result.Where(e => string.IsNullOrEmpty(e.FolderKey)).ToList();

                if (!string.IsNullOrEmpty(filterText))
                {
                    filterText = filterText.ToLowerInvariant();
                    result = result
                        .Where(i => i.Name != null && i.Name.ToLowerInvariant().Contains(filterText))
                        .ToList();
                }

                // true compares above false, and the negation puts folders first; List.Sort is
                // unstable, so order within each group is not kept.
                result.Sort((i1, i2) => -((i1 is StiFolderItem).CompareTo(i2 is StiFolderItem)));

                result.ForEach(i =>
                {
                    i.IsStored = true;
                    this.CalculateFolder(i, includeDeleted);
                });

                return result;
            }

            /// <summary>
            /// Searches only non-deleted report templates of the workspace, whatever their
            /// visibility or expiry. Every token must appear in the name, or every token in the
            /// tags. Text "sales 2020" splits into "sales" and "2020", which both match the name
            /// "Sales Report 2020".
            /// </summary>
            public List<StiItem> Search(string workspaceKey, string filterText)
            {
                var items = PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).Where("Deleted", 0).FetchAll<StiItem>().Where(i => i is StiReportTemplateItem).ToList();

                if (!string.IsNullOrEmpty(filterText))
                {
                    try
                    {
                        // The search text is logged in the background, and the search does not
                        // wait for it.
                        Task.Run(() =>
                        {
                            StiPublicFindRequests.Table.Save(new StiPublicFindRequest { Name = filterText });
                        });
                    }
                    catch { }

                    filterText = filterText.ToLowerInvariant().Trim();
                    // Folds ё into е, so both spellings of a word match.
                    filterText = filterText.Replace('ё', 'е');

                    // Consecutive separators give empty tokens: "a, b" yields "a", "" and "b". An
                    // empty token is contained in any string, so it never rules out a match.
                    var filters = filterText.Split(',', '.', ' ', '-').Select(s => s.Trim());

                    items = items
                        .Where(i =>
                        {
                            return
                                i.Name != null && filters.All(f => i.Name.ToLowerInvariant().Contains(f)) ||
                                i.Tags != null && filters.All(f => i.Tags.ToLowerInvariant().Contains(f));
                        })
                        .ToList();
                }

                return items;
            }

            /// <summary>
            /// Empty keys are rejected here, so this never returns items across all workspaces.
            /// </summary>
            public List<StiItem> FetchAllInWorkspace(string workspaceKey, bool includeInvisible = false, bool includeDeleted = false, bool includeExpiried = false)
            {
                if (StiKeyHelper.IsEmptyKey(workspaceKey))
                    throw new StiNotSupportedException("Empty key is not supported!");

                var query = PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey);
                if (!includeInvisible)
                    query = query.Where("Visible", 1);

                if (!includeDeleted)
                    query = query.Where("Deleted", 0);

                var result = query.FetchAll<StiItem>();

                if (!includeExpiried) 
                    result = result.Where(e => e.Expires == null || e.Expires != null && e.Expires > DateTime.UtcNow).ToList();

                return result;
            }

            /// <summary>
            /// Depth-first: each child is added right before its own descendants. Only folders and
            /// report templates are expanded. Children come from FetchAll with expired items
            /// excluded, although the starting item is looked up with expiries included.
            /// </summary>
            public List<StiItem> FetchAllWithChilds(string key, bool includeInvisible = false, bool includeDeleted = false, bool includeRoot = false)
            {
                var result = new List<StiItem>();

                var item = this.Get(key, includeDeleted, true);
                if (item == null) return result;

                if (includeRoot)
                    result.Add(item);

                if (item.IsFolder || item is StiReportTemplateItem)
                {
                    var items2 = this.FetchAll(item.Key, null, null, includeInvisible, includeDeleted);
                    foreach (var item2 in items2)
                    {
                        // Keeps an item that is listed as its own child from being added again and
                        // recursing forever.
                        if (item2.Key == key) continue;

                        result.Add(item2);

                        var childItems = this.FetchAllWithChilds(item2.Key, includeInvisible, includeDeleted, false);
                        result.AddRange(childItems);
                    }
                }

                return result;
            }

            /// <summary>
            /// Recycle-bin listing for one workspace, sorted by Name, with folders left out unless
            /// asked for and expired items dropped in memory.
            /// </summary>
            public List<StiItem> FetchAllDeleted(string workspaceKey, bool includeDeletedFolders = false)
            {
                var query = PriviVel.SelectQuery(this)
                    .OrderBy("Name")
                    .Where("WorkspaceKey", workspaceKey)
                    .Where("Deleted", 1);

                if (!includeDeletedFolders)
                {
                    query = query.Where("Ident", Op.NotEqual, "FolderItem");
                }

                var result = query.FetchAll<StiItem>().Where(e => e.Expires == null || e.Expires != null && e.Expires > DateTime.UtcNow).ToList();

                return result;
            }

            /// <summary>
            /// Walks the FolderKey chain upward through the plain Get, so a deleted or expired
            /// ancestor ends the walk with false. For C in B in A, IsChildItemOfParentItem(C, A)
            /// looks up B and finds A as its FolderKey.
            /// </summary>
            internal bool IsChildItemOfParentItem(StiItem item, StiItem parentItem)
            {
                if (item.WorkspaceKey != parentItem.WorkspaceKey)
                    return false;

                // Compares references, so a separately loaded copy of the same item is still
                // walked.
                if (item == parentItem)
                    return false;

                do
                {
                    if (parentItem.Key == item.FolderKey)
                        return true;

                    if (string.IsNullOrEmpty(item.FolderKey))
                        return false;

                    // A folder key equal to the item's own key ends the walk instead of looping.
                    item = StiKeyHelper.IsEqualKeys(item.Key, item.FolderKey) ? null : Get(item.FolderKey);
                }
                while (item != null);
                return false;
            }

            /// <summary>
            /// An empty root matches any folder. Otherwise the chain of parents is walked upward
            /// until it reaches rootFolderKey (true) or a root-level item (false).
            /// </summary>
            internal bool IsRootOf(string rootFolderKey, string folderKey)
            {
                if (string.IsNullOrEmpty(rootFolderKey)) return true;

                while (true)
                {
                    if (folderKey == rootFolderKey) return true;
                    if (string.IsNullOrEmpty(folderKey)) return false;

                    folderKey = this.Get(folderKey).FolderKey;
                }
            }
            #endregion
        }
        #endregion
    }
}
