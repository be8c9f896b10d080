/*
 * Server operations for a developer file, written as extensions on the object itself. Each
 * synchronous method builds a command or calls a Developers collection, sends it through the
 * file's connection, and reads its result from the returned command. Most Async variants run the
 * synchronous method on the thread pool with Task.Run; DeleteAsync returns the collection's own
 * delete task. Downloads call GetSize first, then pull the content in pieces into a stream; the
 * file and array variants wrap that stream download.
 */
using System.IO;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static partial class StiDeveloperFileExtension
    {
        #region Methods
        public static Task DeleteAsync(this StiDeveloperFile file)
        {
            return file.DeveloperConnection().Files.DeleteByKeyAsync(file.Key);
        }

        /// <summary>
        /// Checks the stored flag first and clears it only after the server delete returns, so a
        /// failing call leaves the file marked as stored.
        /// </summary>
        public static void Delete(this StiDeveloperFile file)
        {
            file.CheckIsStored();
            file.DeveloperConnection().Files.DeleteByKey(file.Key);
            file.IsStored = false;
        }

        /// <summary>
        /// FileMode.Create creates or truncates the target, so an existing file is overwritten, and
        /// a server file of zero or unknown size still leaves an empty file.
        /// </summary>
        public static async Task DownloadToFileAsync(this StiDeveloperFile item, string fileName, StiProgressDelegate progress = null)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
            {
                await item.DownloadToStreamAsync(fileStream, progress);
            }
        }

        public static void DownloadToFile(this StiDeveloperFile item, string fileName, StiProgressDelegate progress = null)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
            {
                item.DownloadToStream(fileStream, progress);
            }
        }

        public static async Task<byte[]> DownloadToArrayAsync(this StiDeveloperFile item, StiProgressDelegate progress = null)
        {
            return await Task.Run(() => item.DownloadToArray(progress));
        }

        /// <summary>
        /// Buffers every downloaded piece in memory and copies it out as one array; an empty server
        /// file gives an empty array.
        /// </summary>
        public static byte[] DownloadToArray(this StiDeveloperFile item, StiProgressDelegate progress = null)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                item.DownloadToStream(memoryStream, progress);
                return memoryStream.ToArray();
            }
        }

        public static async Task DownloadToStreamAsync(this StiDeveloperFile item, Stream contentStream, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.DownloadToStream(contentStream, progress));
        }

        public static void DownloadToStream(this StiDeveloperFile item, Stream contentStream, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();

            #region Get portion cycle
            // The total size drives both the loop and the progress fraction; a null or zero size
            // returns before any piece is requested, so nothing is written.
            long? length = item.GetSize();
            if (length == null || length == 0) return;

            long restSize = length.Value;
            int offset = 0;

            do
            {
                // Each request asks for at most 500000 bytes from the current offset; a
                // 1200000-byte file is fetched as 500000 at 0, 500000 at 500000 and 200000 at
                // 1000000.
                var command = new StiDeveloperFileResourceCommands.Get()
                {
                    FileKey = item.Key,
                    Offset = offset,
                    Length = restSize < 500000L ? restSize : 500000L
                };

                command = item.Connection().RunCommand(command) as StiDeveloperFileResourceCommands.Get;

                // A missing resource ends the loop early, and the bytes already written stay in
                // the stream.
                if (command.ResultResource == null) break;

                contentStream.Write(command.ResultResource, 0, command.ResultResource.Length);

                // Progress is reported after each write but uses restSize from before it shrinks,
                // so the example above reports 0, about 0.417 and about 0.833, never 1; a callback
                // returning true aborts with StiStopProgressException.
                if (progress?.Invoke(1 - (float)restSize / (float)length.Value) == true) throw new StiStopProgressException();

                // Both counters advance by the bytes actually returned, not by the requested
                // length, so after a shorter reply the next request starts where that reply ended.
                restSize -= command.ResultResource.Length;
                offset += command.ResultResource.Length;
            }
            while ((restSize > 0));
            #endregion
        }

        public static async Task<string> GetCheckSumAsync(this StiDeveloperFile file)
        {
            return await Task.Run(() => file.GetCheckSum());
        }

        public static string GetCheckSum(this StiDeveloperFile file)
        {
            var command = new StiDeveloperFileResourceCommands.GetCheckSum() { FileKey = file.Key };

            command = file.Connection().RunCommand(command) as StiDeveloperFileResourceCommands.GetCheckSum;

            return command.ResultCheckSum;
        }

        public static async Task<StiResourcePermissions> GetPermissionsAsync(this StiDeveloperFile file)
        {
            return await Task.Run(() => file.GetPermissions());
        }

        public static StiResourcePermissions GetPermissions(this StiDeveloperFile file)
        {
            var command = new StiDeveloperFileResourceCommands.GetPermissions();

            command = file.Connection().RunCommand(command) as StiDeveloperFileResourceCommands.GetPermissions;

            return command.ResultPermissions;
        }

        public static async Task<long?> GetSizeAsync(this StiDeveloperFile file)
        {
            return await Task.Run(() => file.GetSize());
        }

        /// <summary>
        /// Null when the server gives no size; DownloadToStream treats null the same as zero.
        /// </summary>
        public static long? GetSize(this StiDeveloperFile file)
        {
            var command = new StiDeveloperFileResourceCommands.GetSize() { FileKey = file.Key };

            command = file.Connection().RunCommand(command) as StiDeveloperFileResourceCommands.GetSize;

            return command.ResultSize;
        }

        public static async Task<StiDeveloperFile> RefreshAsync(this StiDeveloperFile file)
        {
            return await Task.Run(() => file.Refresh());
        }

        /// <summary>
        /// Copies the server version into this same instance by passing it through SaveToString and
        /// LoadFromString, so existing references see the new values; a key the server does not
        /// know throws NullReferenceException.
        /// </summary>
        public static StiDeveloperFile Refresh(this StiDeveloperFile file)
        {
            file.CheckIsStored();

            var onlineFile = file.DeveloperConnection().Files.GetByKey(file.Key);
            if (onlineFile == null) throw new System.NullReferenceException("This file is not found on the server!");

            string data = onlineFile.SaveToString();
            file.LoadFromString(data);

            return file;
        }

        public static async Task<StiDeveloperFile> SaveAsync(this StiDeveloperFile file)
        {
            return await Task.Run(() => file.Save());
        }

        /// <summary>
        /// Sends the whole object in a Save command and sets IsStored only after RunCommand
        /// returns; the same instance is returned.
        /// </summary>
        public static StiDeveloperFile Save(this StiDeveloperFile file)
        {
            var command = new StiDeveloperFileCommands.Save() { File = file };
            file.Connection().RunCommand(command);
            file.IsStored = true;

            return file;
        }
        #endregion
    }
}
