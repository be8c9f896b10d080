using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiFileStorageItemExtension
    {
        /// <summary>
        /// Download storage item from server and save to file.
        /// </summary>
        public static async Task DownloadToAsync(this StiFileStorageItem item, string path, StiFileItem fileItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.DownloadTo(path, fileItem, progress));
        }

        /// <summary>
        /// Download storage item from server and save to file.
        /// </summary>
        public static void DownloadTo(this StiFileStorageItem item, string path, StiFileItem fileItem, StiProgressDelegate progress = null)
        {
            // Only an item already stored on the server has a key the server can use as
            // StorageItemKey, so an unsaved item is rejected before any command is built.
            item.CheckIsStored();

            StiConnectionCommands.Download c = new StiConnectionCommands.Download()
            {
                AllowNotifications = false,
                AllowSignals = false,
                ItemKey = fileItem.Key,
                Path = path,
                StorageItemKey = item.Key,
            };

            // RunCommand may hand back a different instance, so the result is cast again; a null
            // or unsuccessful result skips the wait and the method returns without reporting
            // progress.
            c = item.Connection().RunCommand(c) as StiConnectionCommands.Download;
            if (c != null && c.ResultSuccess)
            {
                // The download runs as a server task; this call blocks until that task finishes,
                // forwarding progress, which is why the async wrapper pushes the whole method onto
                // the thread pool.
                item.Connection().WaitTaskCommand(c, progress);            
            }
        }

		/// <summary>
		/// Save current item to the server.
		/// </summary>
		public static async Task<StiFileStorageItem> SaveAsync(this StiFileStorageItem item)
        {
            var f = await Task.Run(() => item.Save());
            return f;
        }

        /// <summary>
        /// Save current item to the server.
        /// </summary>
        public static StiFileStorageItem Save(this StiFileStorageItem item)
        {
            // SaveEmptyResources is true when IsStored is null or false, so a first save also
            // sends empty resources, while later saves of a stored item do not.
            var command = new StiItemCommands.Save()
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(),
                Items = item.ToItems(),
            };

            item.Connection().RunCommand(command);
            // IsStored is set after RunCommand returns, so an exception from the command leaves
            // the item marked as not stored.
            item.IsStored = true;

            return item;
        }

        /// <summary>
        /// Upload storage item from file and save in the server.
        /// </summary>
        public static async Task UploadFromAsync(this StiFileStorageItem item, StiFileItem fileItem, string path, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.UploadFrom(fileItem, path, progress));
        }

        /// <summary>
        /// Upload storage item from file and save in the server.
        /// </summary>
        public static void UploadFrom(this StiFileStorageItem item, StiFileItem fileItem, string path, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();

            StiConnectionCommands.Upload c = new StiConnectionCommands.Upload()
            {
                AllowNotifications = false,
                AllowSignals = false,
                ItemKey = fileItem.Key,
                Path = path,
                StorageItemKey = item.Key,
            };

            // As with download, only a successful, non-null result leads to waiting on the server
            // task; otherwise the upload call returns silently.
            c = item.Connection().RunCommand(c) as StiConnectionCommands.Upload;
            if (c != null && c.ResultSuccess)
            {
                item.Connection().WaitTaskCommand(c, progress);
            }            
        }
    }
}
