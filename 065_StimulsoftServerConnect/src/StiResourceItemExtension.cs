using Stimulsoft.Server.Objects;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Stimulsoft.Server.Connect
{
    public static partial class StiResourceItemExtension
    {
        #region Transfer (Copy/Move) methods

        /// <summary>
        /// Copy this item to another contactlist item.
        /// </summary>
        /// <param name="item">Copy of this object.</param>
        /// <param name="toItem">Copy to this object.</param>
        /// <param name="progress">Copy progress.</param>
        public static async Task CopyToAsync(this StiResourceItem item, StiContactListItem toItem, StiProgressDelegate progress = null)
        {
            // Runs the blocking copy on a thread-pool thread. The progress delegate is therefore
            // called on that thread, not on the caller's.
            await Task.Run(() =>
            {
                item.CopyTo(toItem, progress);
            });
        }

        /// <summary>
        /// Copy this item to another contactlist item.
        /// </summary>
        /// <param name="item">Copy of this object.</param>
        /// <param name="toItem">Copy to this object.</param>
        /// <param name="progress">Copy progress.</param>
        public static void CopyTo(this StiResourceItem item, StiContactListItem toItem, StiProgressDelegate progress = null)
        {
            // The item must already exist on the server, because its key is sent as the source of
            // the transfer.
            item.CheckIsStored();

            // Notifications and signals are turned off for this transfer. Completion is followed
            // through WaitTaskCommand instead.
            var command = new StiItemCommands.Transfer
            {
                AllowNotifications = false,
                AllowSignals = false,
                FromItemKey = item.Key,
                DestinationItemKey = toItem.Key
            };

            // The task is waited on only when the server accepts the command. Otherwise the method
            // returns without reporting anything, and the progress delegate is never called.
            var executedCommand = item.Connection().RunCommand(command) as StiItemCommands.Transfer;
            if (executedCommand != null && executedCommand.ResultSuccess)
                item.Connection().WaitTaskCommand(executedCommand, progress);
        }


        /// <summary>
        /// Copy this item to another folder item as copy.
        /// </summary>
        /// <param name="item">Copy of this object.</param>
        /// <param name="toItem">Copy to this object.</param>
        /// <param name="progress">Copy progress.</param>
        public static async Task CopyToAsync(this StiResourceItem item, StiFolderItem toItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                item.CopyTo(toItem, progress);
            });
        }


        /// <summary>
        /// Copy this item to another folder item as copy.
        /// </summary>
        /// <param name="item">Copy of this object.</param>
        /// <param name="toItem">Copy to this object.</param>
        /// <param name="progress">Copy progress.</param>
        public static void CopyTo(this StiResourceItem item, StiFolderItem toItem, StiProgressDelegate progress = null)
        {
            // The item must already exist on the server, because its key is sent as the source of
            // the transfer.
            item.CheckIsStored();

            var command = new StiItemCommands.Transfer
            {
                AllowNotifications = false,
                AllowSignals = false,
                FromItemKey = item.Key,
                DestinationItemKey = toItem.Key
            };

            // The task is waited on only when the server accepts the command. Otherwise the method
            // returns without reporting anything, and the progress delegate is never called.
            var executedCommand = item.Connection().RunCommand(command) as StiItemCommands.Transfer;
            if (executedCommand != null && executedCommand.ResultSuccess)
                item.Connection().WaitTaskCommand(executedCommand, progress);
        }

        #endregion

        #region Stream methods

        /// <summary>
        /// Saves a file to the specified file name.
        /// </summary>
        /// <param name="item">Save of this item.</param>
        /// <param name="fileName">A path to the file where to save.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static async Task DownloadToFileAsync(this StiResourceItem item, string fileName, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            // FileMode.Create truncates an existing file, so a failed or stopped download leaves a
            // partial or empty file at that path. The file is opened on the calling thread, before
            // any server work starts.
            using (var fs = new FileStream(fileName, FileMode.Create))
            {
                await item.DownloadToStreamAsync(fs, versionKey, progress, skipSizeCheck);
            }
        }

        /// <summary>
        /// Saves a file to the specified file name.
        /// </summary>
        /// <param name="item">Save of this item.</param>
        /// <param name="fileName">A path to the file where to save.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static void DownloadToFile(this StiResourceItem item, string fileName, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            // FileMode.Create truncates an existing file, so a failed or stopped download leaves a
            // partial or empty file at that path.
            using (var fs = new FileStream(fileName, FileMode.Create))
            {
                item.DownloadToStream(fs, versionKey, progress, skipSizeCheck);
            }
        }

        /// <summary>
        /// Saves the resource item to the byte array.
        /// </summary>
        /// <param name="item">Save of the resource item.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static async Task<byte[]> DownloadToArrayAsync(this StiResourceItem item, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            return await Task.Run(() =>
            {
                return item.DownloadToArray(versionKey, progress, skipSizeCheck);
            });
        }

        /// <summary>
        /// Saves the resource item to the byte array.
        /// </summary>
        /// <param name="item">Save of the resource item.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static byte[] DownloadToArray(this StiResourceItem item, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            using (var mw = new MemoryStream())
            {
                item.DownloadToStream(mw, versionKey, progress, skipSizeCheck);

                // ToArray copies the bytes out, so the returned array stays valid after the
                // MemoryStream is disposed.
                return mw.ToArray();
            }
        }

        /// <summary>
        /// Save the resource item to the stream.
        /// </summary>
        /// <param name="item">Save of the resource item.</param>
        /// <param name="contentStream">The stream with content resource to save.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static async Task DownloadToStreamAsync(this StiResourceItem item, Stream contentStream, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            // The blocking download runs on a thread-pool thread, so the progress delegate is
            // called on that thread and the stream is written from there. The caller must not use
            // the stream until the returned task completes.
            await Task.Run(() =>
            {
                item.DownloadToStream(contentStream, versionKey, progress, skipSizeCheck);
            });
        }

        /// <summary>
        /// Save the resource item to the stream.
        /// </summary>
        /// <param name="item">Save of the resource item.</param>
        /// <param name="contentStream">The stream with content resource to save.</param>
        /// <param name="versionKey">Version key of the item on the server.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="skipSizeCheck">Load a resource at first pass.</param>
        public static void DownloadToStream(this StiResourceItem item, Stream contentStream, string versionKey = null, StiProgressDelegate progress = null, bool skipSizeCheck = false)
        {
            item.CheckIsStored();

            // With skipSizeCheck the whole resource is fetched in one Get with no offset or
            // length, and no GetSize request is made. The progress delegate is never called on
            // this path.
            if (skipSizeCheck)
            {
                var command = new StiItemResourceCommands.Get
                {
                    ItemKey = item.Key,
                    VersionKey = versionKey
                };

                command = item.Connection().RunCommand(command) as StiItemResourceCommands.Get;
                // An empty or missing resource writes nothing, which leaves the target stream
                // unchanged.
                if (command.ResultResource != null && command.ResultResource.Length > 0)
                {
                    contentStream.Write(command.ResultResource, 0, command.ResultResource.Length);
                }
            }
            else
            {
                // The size is read before any content request, and it bounds the whole chunked
                // loop below.
                var size = item.GetSize();
                // A missing or zero size ends the call without any Get request, so the target
                // stream is left untouched and DownloadToArray returns an empty array.
                if (size == null || size == 0) return;

                var length = size.Value;

                // Reads the resource in requests of at most 500000 bytes each. The offset advances
                // by the number of bytes the server actually returned, not by the requested
                // length, so a shorter reply is continued from where it stopped. For example, a
                // size of 1200000 gives requests at offsets 0, 500000 and 1000000 with lengths
                // 500000, 500000 and 200000.
                for (int offset = 0; ; )
                {
                    var command = new StiItemResourceCommands.Get
                    {
                        ItemKey = item.Key,
                        Offset = offset,
                        Length = 500000 < length ? 500000 : length,
                        VersionKey = versionKey
                    };

                    command = item.Connection().RunCommand(command) as StiItemResourceCommands.Get;
                    if (command.ResultResource == null) break;

                    contentStream.Write(command.ResultResource, 0, command.ResultResource.Length);
                    // Progress is reported after each write, as the fraction already received
                    // before this chunk, so the first call always reports 0. With a size of
                    // 1200000 the calls report 0, about 0.42 and about 0.83; 1 is never reported.
                    // A delegate that returns true stops the download by throwing
                    // StiStopProgressException, and bytes already written stay in the stream.
                    if (progress != null && progress(1f - ((float)length / size.Value))) throw new StiStopProgressException();

                    length -= command.ResultResource.Length;
                    offset += command.ResultResource.Length;

                    // Ends the loop once the remaining length reaches zero or goes below it. A
                    // null resource from the server also ends it early, so the stream can then
                    // hold fewer bytes than the size reported at the start.
                    if (length <= 0) break;
                }
            }
        }
        #endregion

        #region Versions methods

        /// <summary>
        /// Returns a list of versions.
        /// </summary>
        /// <param name="item">Returns versions of this item.</param>
        public static async Task<List<StiItemVersion>> FetchVersionsAsync(this StiResourceItem item)
        {
            return await Task.Run(() =>
            {
                return item.FetchVersions();
            });
        }

        /// <summary>
        /// Returns a list of versions.
        /// </summary>
        /// <param name="item">Returns versions of this item.</param>
        public static List<StiItemVersion> FetchVersions(this StiResourceItem item)
        {
            item.CheckIsStored();

            var command = new StiItemCommands.FetchVersions
            {
                ItemKey = item.Key
            };

            var executedCommand = item.Connection().RunCommand(command) as StiItemCommands.FetchVersions;
            return executedCommand.ResultVersions;
        }

        #endregion

        #region Resource Info methods

        /// <summary>
        /// Returns a resource checksum.
        /// </summary>
        /// <param name="item">Returns a checksum of the resource in this item.</param>
        public static async Task<string> GetCheckSumAsync(this StiResourceItem item)
        {
            return await Task.Run(() =>
            {
                return item.GetCheckSum();
            });
        }

        /// <summary>
        /// Returns a resource checksum.
        /// </summary>
        /// <param name="item">Returns a checksum of the resource in this item.</param>
        public static string GetCheckSum(this StiResourceItem item)
        {
            // Unlike the download and version methods, this sends the key without CheckIsStored
            // first.
            var command = new StiItemResourceCommands.GetCheckSum
            {
                ItemKey = item.Key
            };

            command = item.Connection().RunCommand(command) as StiItemResourceCommands.GetCheckSum;
            return command.ResultCheckSum;
        }

        /// <summary>
        /// Returns a resource permissions for the current user of the server.
        /// </summary>
        /// <param name="item">Returns permissions of the resource item.</param>
        public static async Task<StiResourcePermissions> GetPermissionsAsync(this StiResourceItem item)
        {
            return await Task.Run(() =>
            {
                return item.GetPermissions();
            });
        }

        /// <summary>
        /// Returns a resource permissions for the current user of the server.
        /// </summary>
        /// <param name="item">Returns permissions of the resource item.</param>
        public static StiResourcePermissions GetPermissions(this StiResourceItem item)
        {
            // No item key is set on this command, so the request carries nothing that identifies
            // this item.
            var command = new StiItemResourceCommands.GetPermissions();
            command = item.Connection().RunCommand(command) as StiItemResourceCommands.GetPermissions;
            return command.ResultPermissions;
        }

        /// <summary>
        /// Returns a resource size.
        /// </summary>
        /// <param name="item">Returns a size of the resource in this item.</param>
        public static async Task<long?> GetSizeAsync(this StiResourceItem item)
        {
            return await Task.Run(() =>
            {
                return item.GetSize();
            });
        }

        /// <summary>
        /// Returns a resource size.
        /// </summary>
        /// <param name="item">Returns a size of the resource in this item.</param>
        public static long? GetSize(this StiResourceItem item)
        {
            // Unlike the download and version methods, this sends the key without CheckIsStored
            // first.
            var command = new StiItemResourceCommands.GetSize
            {
                ItemKey = item.Key
            };

            command = item.Connection().RunCommand(command) as StiItemResourceCommands.GetSize;
            return command.ResultSize;
        }

        #endregion

        #region Upload methods

        /// <summary>
        /// Saves a content from the file to the resource item.
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="fileName">A path to the file to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public async static Task UploadFromFileAsync(this StiResourceItem item, string fileName, StiProgressDelegate progress = null, string changesDescription = null)
        {
            await Task.Run(() =>
            {
                item.UploadFromFile(fileName, progress, changesDescription);
            });
        }

        /// <summary>
        /// Saves a content from the file to the resource item.
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="fileName">A path to the file to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public static void UploadFromFile(this StiResourceItem item, string fileName, StiProgressDelegate progress = null, string changesDescription = null)
        {
            // FileMode.Open requires the file to exist already. The file stays open until the
            // upload returns.
            using (var fs = new FileStream(fileName, FileMode.Open))
            {
                item.UploadFromStream(fs, progress, changesDescription);
            }
        }

        /// <summary>
        /// Saves a content from the byte array to the resource item.
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="content">The byte array content to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public async static Task UploadFromArrayAsync(this StiResourceItem item, byte[] content, StiProgressDelegate progress = null, string changesDescription = null)
        {
            await Task.Run(() =>
            {
                item.UploadFromArray(content, progress, changesDescription);
            });
        }

        /// <summary>
        /// Saves a content from the byte array to the resource item.
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="content">The byte array content to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public static void UploadFromArray(this StiResourceItem item, byte[] content, StiProgressDelegate progress = null, string changesDescription = null)
        {
            // The array is wrapped in a MemoryStream and read from its start. A null array fails
            // here, before any request reaches the server.
            using (var ms = new MemoryStream(content))
            {
                item.UploadFromStream(ms, progress, changesDescription);
            }
        }

        /// <summary>
        /// Saves a content from the stream to the resource item.
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="contentStream">The stream content to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public static async Task UploadFromStreamAsync(this StiResourceItem item, Stream contentStream, StiProgressDelegate progress = null, string changesDescription = null)
        {
            // The upload runs on a thread-pool thread. The caller must not read from or dispose
            // the stream until the returned task completes.
            await Task.Run(() =>
            {
                item.UploadFromStream(contentStream, progress, changesDescription);
            });
        }

        /// <summary>
        /// Saves a content from the stream to the resource item as its new version, in chunks through the upload helper
        /// (the save commands or, where only put is allowed, a create and the put commands).
        /// </summary>
        /// <param name="item">Save to this resource item.</param>
        /// <param name="contentStream">The stream content to save.</param>
        /// <param name="progress">The progress of saving.</param>
        /// <param name="changesDescription">A description of changes of the resource item.</param>
        public static void UploadFromStream(this StiResourceItem item, Stream contentStream, StiProgressDelegate progress = null, string changesDescription = null)
        {
            var versionInfo = changesDescription != null ? Stimulsoft.Base.StiNotice.Create(changesDescription) : null;
            var connection = item.Connection();

            StiUploadHelper.UploadFromStream(item.Key, contentStream, item.GetPermissions,
                (key, versionKey, length) => connection.RunCommand(new StiItemResourceCommands.Create
                {
                    ItemKey = key,
                    VersionKey = versionKey,
                    VersionInfo = versionInfo,
                    Length = length
                }),
                (key, versionKey, bytes, type) => connection.RunCommand(new StiItemResourceCommands.Save
                {
                    ItemKey = key,
                    VersionKey = versionKey,
                    VersionInfo = versionInfo,
                    Resource = bytes,
                    Type = type == StiResourceSaveType.Append ? StiItemResourceSaveType.Append : StiItemResourceSaveType.Insert
                }),
                (key, versionKey, bytes, offset) => connection.RunCommand(new StiItemResourceCommands.Put
                {
                    ItemKey = key,
                    VersionKey = versionKey,
                    Resource = bytes,
                    Offset = offset
                }),
                progress);
        }
        #endregion
    }
}
