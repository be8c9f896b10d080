using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Static class for Extension Methods for <see cref="Objects.StiFolderItem"/> type of object.
    /// </summary>
    public static class StiFolderItemExtension
    {
        #region FetchChildsAsync

        /// <summary>
        /// Returns a list of all children items in the current folder.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="allowDeleted">Allow to fetch deleted items.</param>
        /// <returns>Returns a list of all children items in the current folder.</returns>
        public static async Task<List<StiItem>> FetchChildsAsync(this StiFolderItem folderItem, bool allowDeleted = false)
        {
            // Runs the synchronous fetch on a thread-pool thread, so the caller's thread is not
            // blocked while the server command runs. Exceptions from FetchChilds surface when the
            // task is awaited.
            var result = await Task.Run(() => FetchChilds(folderItem, allowDeleted));
            return result;
        }
        #endregion

        #region FetchChilds

        /// <summary>
        /// Returns a list of all children items in the current folder.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="allowDeleted">Allow to fetch deleted items.</param>
        /// <returns>Returns a list of all children items in the current folder.</returns>
        public static List<StiItem> FetchChilds(this StiFolderItem folderItem, bool allowDeleted = false)
        {
            // The command is keyed by this folder's Key, so only direct children of this folder
            // are requested. Deleted items come back only when allowDeleted is true.
            var command = new Objects.StiItemCommands.FetchAll() { ItemKey = folderItem.Key, AllowDeleted = allowDeleted };
            // RunCommand's result is cast back with "as", so a command of any other type becomes
            // null and the next access throws NullReferenceException rather than returning an
            // empty list.
            command = folderItem.Connection().RunCommand(command) as Objects.StiItemCommands.FetchAll;

            // Each returned item is registered with the connection first, so later Connection()
            // calls on that item can resolve it. This must happen before the items are handed back
            // to the caller.
            command.ResultItems?.ForEach(e =>
            {
                folderItem.Connection().Keep(e);
            });
            // Items that came from the server are flagged as stored, so a later Save sends
            // SaveEmptyResources as false and Delete or Refresh pass CheckIsStored.
            command.ResultItems?.ForEach(e =>
            {
                e.IsStored = true;
            });
            // This may be null when the server returns no list; the null-conditional calls above
            // skip that case and the null goes straight to the caller.
            return command.ResultItems;
        }
        #endregion

        #region GetByKeyAsync

        /// <summary>
        /// Returns item object by key.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="itemKey">Key of item.</param>
        /// <returns>Returns item object.</returns>
        public static async Task<StiItem> GetByKeyAsync(this StiFolderItem folderItem, string itemKey)
        {
            var result = await Task.Run(() => GetByKey(folderItem, itemKey));
            return result;
        }
        #endregion

        #region GetByKey

        /// <summary>
        /// Returns item object by key.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="itemKey">Key of item.</param>
        /// <returns>Returns item object.</returns>
        public static StiItem GetByKey(this StiFolderItem folderItem, string itemKey)
        {
            // The lookup goes through the connection's item collection and does not use this
            // folder, so the key may belong to an item in any folder.
            return folderItem.Connection().Items.GetByKey(itemKey);
        }
        #endregion

        #region GetByNameAsync

        /// <summary>
        /// Returns list of all items in the current folder with the given name.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="itemName">Name of items.</param>
        /// <param name="caseSensitive">Indicates whether the search with or without case sensitivity.</param>
        /// <returns>Returns list of items with the given name.</returns>
        public static async Task<List<StiItem>> GetByNameAsync(this StiFolderItem folderItem, string itemName, bool caseSensitive = true)
        {
            var result = await Task.Run(() => GetByName(folderItem, itemName, caseSensitive));
            return result;
        }
        #endregion

        #region GetByName

        /// <summary>
        /// Returns list of all items in the current folder with the given name.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="itemName">Name of items.</param>
        /// <param name="caseSensitive">Indicates whether the search with or without case sensitivity.</param>
        /// <returns>Returns list of items with the given name.</returns>
        public static List<StiItem> GetByName(this StiFolderItem folderItem, string itemName, bool caseSensitive = true)
        {
            // The search is scoped to this folder by FolderKey. With caseSensitive false, names
            // differing only in letter case are also returned, so the list can hold several items.
            var command = new Objects.StiItemCommands.GetByName() { ItemName = itemName, FolderKey = folderItem.Key, CaseSensitive = caseSensitive };
            command = folderItem.Connection().RunCommand(command) as Objects.StiItemCommands.GetByName;

            // As in FetchChilds, each result is kept by the connection and then marked as stored,
            // so it can be saved, deleted or refreshed without a new lookup.
            command.ResultItems?.ForEach(e =>
            {
                folderItem.Connection().Keep(e);
            });
            command.ResultItems?.ForEach(e =>
            {
                e.IsStored = true;
            });
            // This is null, not empty, when the server sends no result list.
            return command.ResultItems;
        }
        #endregion

        #region NewDashboard

        /// <summary>
        /// Creates a new Dashboard item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the Dashboard item object.</returns>
        public static StiDashboardItem NewDashboard(this StiFolderItem folderItem, string name)
        {
            // The new item exists only on the client until Save is called; IsStored is not set
            // here, so its first Save sends SaveEmptyResources as true.
            var item = new StiDashboardItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            // The item is placed in the account's current workspace, not necessarily the workspace
            // of this folder, so switching workspaces before this call changes where the item
            // lands.
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            // Keeping the item with the connection is what lets Connection() and
            // AccountConnection() work on it later; an item created without this step cannot be
            // saved through the extension methods.
            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewCalendar

        /// <summary>
        /// Creates a new Calendar item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the Calendar item object.</returns>
        public static StiCalendarItem NewCalendar(this StiFolderItem folderItem, string name)
        {
            var item = new StiCalendarItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewContactList

        /// <summary>
        /// Creates a new ContactList item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the ContactList item object.</returns>
        public static StiContactListItem NewContactList(this StiFolderItem folderItem, string name, string emails = null)
        {
            var item = new StiContactListItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            // A null or empty emails string leaves ContactListInfo null rather than creating an
            // empty email list.
            item.ContactListInfo = string.IsNullOrEmpty(emails) ? null : new StiEmailListInfo() { Emails = emails };
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewDataSource

        /// <summary>
        /// Creates a new DataSource item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the DataSource item object.</returns>
        public static StiDataSourceItem NewDataSource(this StiFolderItem folderItem, string name)
        {
            // Every new data source starts as an MS SQL source; a caller needing another kind
            // replaces DataSource before saving.
            var item = new StiDataSourceItem() { DataSource = new StiMsSqlDataSource() };
            item.FolderKey = folderItem.Key;
            item.Name = name;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewFile

        /// <summary>
        /// Creates a new File item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the File item object.</returns>
        public static StiFileItem NewFile(this StiFolderItem folderItem, string name, Base.StiFileType fileType = Base.StiFileType.Mrt)
        {
            var item = new StiFileItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            // With no file type given, the file defaults to Mrt.
            item.FileType = fileType;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewFolder

        /// <summary>
        /// Creates a new Folder item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the Folder item object.</returns>
        public static StiFolderItem NewFolder(this StiFolderItem folderItem, string name)
        {
            var item = new StiFolderItem();
            // The new subfolder's parent is this folder, taken from its Key.
            item.FolderKey = folderItem.Key;
            item.Name = name;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewFileStorage

        /// <summary>
        /// Creates a new FileStorage item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <param name="path">Path to the files.</param>
        /// <returns>Returns the FileStorage item object.</returns>
        public static StiFileStorageItem NewFileStorage(this StiFolderItem folderItem, string name, string path)
        {
            var item = new StiFileStorageItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            // The path is stored as given, with no check that it exists or is well formed.
            item.Path = path;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewReportSnapshot

        /// <summary>
        /// Creates a new ReportSnapshot item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the ReportSnapshot item object.</returns>
        public static StiReportSnapshotItem NewReportSnapshot(this StiFolderItem folderItem, string name)
        {
            var item = new StiReportSnapshotItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewReportTemplate

        /// <summary>
        /// Creates a new ReportTemplate item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the ReportTemplate item object.</returns>
        public static StiReportTemplateItem NewReportTemplate(this StiFolderItem folderItem, string name, StiItemContentType contentType = StiItemContentType.Initial)
        {
            var item = new StiReportTemplateItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;
            // ContentType defaults to Initial when the caller gives none.
            item.ContentType = contentType;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region NewScheduler

        /// <summary>
        /// Creates a new Scheduler item.
        /// </summary>
        /// <param name="folderItem">Folder item object.</param>
        /// <param name="name">Name fo the new item.</param>
        /// <returns>Returns the Scheduler item object.</returns>
        public static StiSchedulerItem NewScheduler(this StiFolderItem folderItem, string name, StiSchedulerIdent frequency = StiSchedulerIdent.Once)
        {
            var item = new StiSchedulerItem();
            item.FolderKey = folderItem.Key;
            item.Name = name;
            // The schedule body is built from the frequency, which defaults to Once, so changing
            // the frequency later means replacing Scheduler rather than the enum alone.
            item.Scheduler = Objects.StiSchedulerCreator.New(frequency);
            item.WorkspaceKey = folderItem.AccountConnection().Workspaces.Current.Key;

            folderItem.Connection().Keep(item);
            return item;
        }
        #endregion

        #region SaveAsync

        /// <summary>
        /// Saves item to database.
        /// </summary>
        /// <param name="item">Folder item object.</param>
        /// <returns>Returns item object.</returns>
        public static async Task<StiFolderItem> SaveAsync(this StiFolderItem item)
        {
            var result = await Task.Run(() => Save(item));
            return result;
        }
        #endregion

        #region Save

        /// <summary>
        /// Saves item to database.
        /// </summary>
        /// <param name="item">Folder item object.</param>
        /// <returns>Returns item object.</returns>
        public static StiFolderItem Save(this StiFolderItem item)
        {
            // SaveEmptyResources is true when IsStored is null or false, so the first save of a
            // new item also writes its empty resources. After that, saves skip them.
            var command = new Objects.StiItemCommands.Save()
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(false),
                Items = item.ToItems()
            };

            // The command result is ignored, so a failure reaches the caller only if RunCommand
            // throws. In that case IsStored stays unchanged.
            item.Connection().RunCommand(command);

            // Setting this only after the command returns keeps a failed first save treated as new
            // on retry.
            item.IsStored = true;

            return item;
        }
        #endregion
    }
}
