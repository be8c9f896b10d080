using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Client-side access to stored items and folders through the owning connection.
    /// </summary>
    public class StiItemConnection
    {
        #region Constructor
        internal StiItemConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        #endregion

        #region Fields
        private StiServerConnection connection;
        private StiFolderItem root;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a root item. 
        /// </summary>
        public StiFolderItem Root
        {
            get
            {
                // The root is a folder with a null key, created lazily and marked stored without
                // any server call.
                if (this.root == null)
                    this.root = new StiFolderItem { Key = null, IsStored = true };

                // Kept on every read so the root stays attached to this connection.
                this.connection.Keep(this.root);
                return this.root;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Asynchronously gets an item by key from storage server.
        /// </summary>
        /// <param name="itemKey">Key of resource.</param>        
        public async Task<StiItem> GetByKeyAsync(string itemKey)
        {
            var result = await Task.Run(() => { return this.GetByKey(itemKey); });
            return result;
        }

        /// <summary>
        /// Gets an item by key from storage server.
        /// </summary>
        /// <param name="itemKey">Key of resource.</param>        
        public StiItem GetByKey(string itemKey)
        {
            var commandResult = new Objects.StiItemCommands.Get
            {
                ItemKey = itemKey
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiItemCommands.Get;

            // A missing item yields null; only non-null results are attached and marked stored.
            if (commandResult.ResultItem != null)
            {
                this.connection.Keep(commandResult.ResultItem);
                commandResult.ResultItem.IsStored = true;
            }

            return commandResult.ResultItem;
        }
        /// <summary>
        /// Gets items by item path on the server.
        /// </summary>
        /// <param name="path">Path to the item on the server.</param>
        public async Task<List<StiItem>> GetByPathAsync(string path)
        {
            var result = await Task.Run(() => { return this.GetByPath(path); });
            return result;
        }

        /// <summary>
        /// Gets items by item path on the server.
        /// </summary>
        /// <param name="path">Path to the item on the server.</param>
        public List<StiItem> GetByPath(string path)
        {
            var commandResult = new Objects.StiItemCommands.GetByPath()
            {
                ItemPath = path
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiItemCommands.GetByPath;
            // A path can match several items, so a list is returned; it may be null when the
            // server sends none.
            commandResult.ResultItems?.ForEach((i) => 
            { 
                this.connection.Keep(i);
                i.IsStored = true;
            });

            return commandResult.ResultItems;
        }
        /// <summary>
        /// Asynchronously deletes resource.
        /// </summary>
        /// <param name="itemKey">Key of resource.</param>      
        /// <param name="allowMoveToRecycleBin">Move to recycle bin of exception if true.</param>           
        public async Task DeleteByKeyAsync(string itemKey, bool allowMoveToRecycleBin = true, bool allowSkipUndeletable = false)
        {
            await Task.Run(() => { this.DeleteByKey(itemKey, allowMoveToRecycleBin, allowSkipUndeletable); });
        }

        /// <summary>
        /// Deletes resource.
        /// </summary>
        /// <param name="itemKey">Key of resource.</param>     
        /// <param name="allowMoveToRecycleBin">Move to recycle bin of exception if true.</param>       
        public void DeleteByKey(string itemKey, bool allowMoveToRecycleBin = true, bool allowSkipUndeletable = false)
        {
            // Deletion is sent as a one-key batch. allowSkipUndeletable is passed straight to the
            // server command.
            this.connection.RunCommand(new Objects.StiItemCommands.Delete 
            { 
                AllowMoveToRecycleBin = allowMoveToRecycleBin, 
                AllowSkipUndeletable = allowSkipUndeletable, 
                ItemKeys = new List<string> { itemKey } 
            });
        }
        /// <summary>
        /// Asynchronously gets all items from storage server.
        /// </summary>        
        /// <param name="workspaceKey">Key of workspace. If null, gets only for the current workspace.</param>
        public async Task<List<StiItem>> FetchAllAsync(string workspaceKey = null)
        {
            var result = await Task.Run(() => { return this.FetchAll(workspaceKey); });
            return result;
        }

        /// <summary>
        /// Gets all items from storage server.
        /// </summary>        
        /// <param name="workspaceKey">Key of workspace. If null, gets only for the current workspace.</param>
        /// <returns>Items.</returns>
        public List<StiItem> FetchAll(string workspaceKey = null)
        {
            // Null is sent as is; the server decides what a null workspace key means.
            var commandResult = new Objects.StiItemCommands.FetchAll
            {
                WorkspaceKey = workspaceKey
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiItemCommands.FetchAll;

            commandResult.ResultItems?.ForEach((u) =>
            {
                this.connection.Keep(u);
                u.IsStored = true;
            });

            return commandResult.ResultItems;
        }
        /// <summary>
        /// Asynchronously gets all items childs from storage server.
        /// </summary>        
        /// <param name="itemKey">Key of the item. If null, gets all items.</param>
        public async Task<List<StiItem>> FetchAllChildsAsync(string itemKey = null)
        {
            var result = await Task.Run(() => { return this.FetchAllChilds(itemKey); });
            return result;
        }

        /// <summary>
        /// Gets all items childs from storage server.
        /// </summary>        
        /// <param name="itemKey">Key of the item. If null, gets all items.</param>
        /// <returns>Items.</returns>
        public List<StiItem> FetchAllChilds(string itemKey = null)
        {
            // Uses the same FetchAll command as FetchAll, but filters by item key instead of
            // workspace.
            var commandResult = new Objects.StiItemCommands.FetchAll
            {
                ItemKey = itemKey
            };

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiItemCommands.FetchAll;

            // Each returned item is attached to this connection and marked stored, as in FetchAll.
            commandResult.ResultItems?.ForEach((u) =>
            {
                this.connection.Keep(u);
                u.IsStored = true;
            });

            return commandResult.ResultItems;
        }
        #endregion
    }
}
