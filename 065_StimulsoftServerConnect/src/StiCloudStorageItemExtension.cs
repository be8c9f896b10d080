using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Cloud storage transfers start a server task and then block until it ends, reporting progress
    /// along the way.
    /// </summary>
    public static class StiCloudStorageItemExtension
    {
        #region Methods
        /// <summary>
        /// Allows you to download a file from the cloud storage.
        /// </summary>
        /// <param name="path">The path to the file that needs to be downloaded.</param>
        /// <param name="fileItem">The object of the file, which is in the cloud storage.</param>
        /// <param name="progress">Download progress.</param>
        public static async Task DownloadToAsync(this StiCloudStorageItem item, string path, StiFileItem fileItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.DownloadTo(path, fileItem, progress));
        }

        /// <summary>
        /// Allows you to download a file from the cloud storage.
        /// </summary>
        /// <param name="path">The path to the file that needs to be downloaded.</param>
        /// <param name="fileItem">The object of the file, which is in the cloud storage.</param>
        /// <param name="progress">Download progress.</param>
        public static void DownloadTo(this StiCloudStorageItem item, string path, StiFileItem fileItem, StiProgressDelegate progress = null)
        {
            // The storage item must exist on the server because its key names the storage on the
            // command.
            item.CheckIsStored();

            var command = new StiConnectionCommands.Download
            {
                AllowNotifications = false,
                AllowSignals = false,
                ItemKey = fileItem.Key,
                Path = path,
                StorageItemKey = item.Key
            };

            // When the command fails, or its result is not a Download command, the method returns
            // without error and without waiting, so callers cannot tell this apart from a finished
            // transfer.
            command = item.Connection().RunCommand(command) as StiConnectionCommands.Download;
            if (command != null && command.ResultSuccess)
                item.Connection().WaitTaskCommand(command, progress);
        }

        public static async Task<StiCloudStorageItem> SaveAsync(this StiCloudStorageItem item)
        {
            var resultItem = await Task.Run(() => item.Save());
            return resultItem;
        }

        public static StiCloudStorageItem Save(this StiCloudStorageItem item)
        {
            // On the first save, while IsStored is null or false, empty resources are saved as
            // well; after that, empty resources are left out.
            var command = new StiItemCommands.Save { SaveEmptyResources = !item.IsStored.GetValueOrDefault(false), Items = item.ToItems() };

            item.Connection().RunCommand(command);
            item.IsStored = true;
            return item;
        }

        /// <summary>
        /// Allows you to upload a file to the cloud storage.
        /// </summary>
        /// <param name="fileItem">The object of the file, which is in the cloud storage.</param>
        /// <param name="path">The path to the file or the folder where the file will be uploaded.</param>
        /// <param name="progress">Upload progress.</param>
        public static async Task UploadFromAsync(this StiCloudStorageItem item, StiFileItem fileItem, string path, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.UploadFrom(fileItem, path, progress));
        }

        /// <summary>
        /// Allows you to upload a file to the cloud storage.
        /// </summary>
        /// <param name="fileItem">The object of the file, which is in the cloud storage.</param>
        /// <param name="path">The path to the file or the folder where the file will be uploaded.</param>
        /// <param name="progress">Upload progress.</param>
        public static void UploadFrom(this StiCloudStorageItem item, StiFileItem fileItem, string path, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();

            var command = new StiConnectionCommands.Upload
            {
                AllowNotifications = false,
                AllowSignals = false,
                ItemKey = fileItem.Key,
                Path = path,
                StorageItemKey = item.Key
            };

            // As with download, a failed start returns silently.
            command = item.Connection().RunCommand(command) as StiConnectionCommands.Upload;
            if (command != null && command.ResultSuccess)
                item.Connection().WaitTaskCommand(command, progress);
        }
        #endregion
    }
}
