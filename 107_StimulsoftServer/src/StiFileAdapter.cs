/*
 * Keeps resources as files on disk: each partition is a folder from StiServerFile.Resources, each
 * resource is a key.res file in it, and a key.crc file beside it caches that resource's checksum
 * text. Every operation runs inside a StiMutex whose name is built from the partition key, and
 * turns file system errors into StiServerException. Append, Create and Put delete the .crc file,
 * and Save does so through Delete when the resource already exists. GetCheckSum returns the cached
 * text when it is present and otherwise computes and stores a fresh value. Missing resources read
 * back as null, or as size 0 from GetSize.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiFileAdapter : StiResourceAdapter
	{
		#region Mutex

		/// <summary>
		/// Fixed prefix of the mutex names; GetMutexGuid appends a dash and the partition key.
		/// </summary>
		private const string mutexGuid = "A376BCCD-4DE2-4577-B167-51DF13F5CDDC";

		/// <summary>
		/// Example: partition key "item-images" gives the prefix followed by "-item-images", so all
		/// operations on one partition use the same mutex name and different partitions get
		/// different names.
		/// </summary>
		private string GetMutexGuid(string partitionKey)
		{
			return mutexGuid + "-" + partitionKey;
		}

		#endregion

		#region Properties

		/// <summary>
		/// All operations are allowed here, including the Create and Put that the database adapter
		/// refuses.
		/// </summary>
		public override StiResourcePermissions Permissions => StiResourcePermissions.All;

		#endregion

        #region Methods

        /// <summary>
        /// Example: key "report1" becomes "report1.res" inside the partition folder; the key is
        /// used unchanged as the file name.
        /// </summary>
        private string GetFilePath(string partitionKey, string key)
        {
            string path = key + ".res";
            return Path.Combine(GetPartitionFolder(partitionKey), path);
        }

        /// <summary>
        /// Same folder and key as GetFilePath with a .crc extension, e.g. "report1.crc"; this file
        /// holds the checksum text that GetCheckSum writes.
        /// </summary>
        private string GetCheckSumFilePath(string partitionKey, string key)
        {
            string path = key + ".crc";
            return Path.Combine(GetPartitionFolder(partitionKey), path);
        }

        /// <summary>
        /// createIfNotExists defaults to true, which GetFilePath and GetCheckSumFilePath use;
        /// DeletePartition and ExistsPartition pass false.
        /// </summary>
        private static string GetPartitionFolder(string partitionKey, bool createIfNotExists = true)
        {
            return StiServerFile.Resources.GetFolder(partitionKey, createIfNotExists);
        }

        public override void Append(string partitionKey, string key, byte[] content)
        {
            // The mutex is taken before the null check, so even a call that does nothing waits for
            // other operations on the same partition.
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // Null content returns without creating the file or touching its .crc.
                    if (content == null) return;

                    // FileMode.Append opens at the end of the file and creates it when it is
                    // missing, so appending to a new key writes its first bytes.
                    using (var stream = new FileStream(GetFilePath(partitionKey, key), FileMode.Append))
                    {
                        stream.Seek(0, SeekOrigin.End);
                        stream.Write(content, 0, content.Length);
                        stream.Flush();
                    }

                    // The cached checksum described the content before this append, so it is
                    // dropped and recomputed on the next GetCheckSum.
                    var checkSumPath = GetCheckSumFilePath(partitionKey, key);
                    if (File.Exists(checkSumPath)) File.Delete(checkSumPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Only these three exception types are translated, each into a
                    // StiServerException carrying the original message and inner exception; any
                    // other exception passes out unchanged. Every storage method in this class
                    // repeats the same three handlers.
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override void Create(string partitionKey, string key, long size)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // FileMode.Create truncates an existing file, and SetLength then fills it with
                    // zero bytes up to size. The .crc file is removed.
                    using (var stream = new FileStream(GetFilePath(partitionKey, key), FileMode.Create, FileAccess.Write))
                    {
                        // Example: size 4096 leaves a 4096-byte file whatever it held before; a
                        // negative size makes SetLength throw ArgumentOutOfRangeException, which
                        // none of the handlers below catch.
                        stream.SetLength(size);
                    }

                    var checkSumPath = GetCheckSumFilePath(partitionKey, key);
                    if (File.Exists(checkSumPath)) File.Delete(checkSumPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override void Delete(string partitionKey, string key)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    //delete file
                    var path = GetFilePath(partitionKey, key);
                    // A missing resource returns at once, without looking for a .crc file.
                    if (!File.Exists(path)) return;
                    StiFileUtils.ProcessReadOnly(path);
                    File.Delete(path);

                    //delete checkSum
                    var checkSumPath = GetCheckSumFilePath(partitionKey, key);
                    // Removing the .crc as well keeps a later resource saved under the same key
                    // from being handed the old cached checksum.
                    if (!File.Exists(checkSumPath)) return;
                    StiFileUtils.ProcessReadOnly(checkSumPath);
                    File.Delete(checkSumPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override void DeletePartition(string partitionKey)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // A missing folder returns quietly; otherwise the recursive delete removes
                    // every .res and .crc file in it together with any subfolders.
                    var path = GetPartitionFolder(partitionKey, false);
                    if (!Directory.Exists(path)) return;
                    Directory.Delete(path, true);

                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override bool Exists(string partitionKey, string key)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // Only the .res file counts; a .crc file on its own does not make the key
                    // exist.
                    return File.Exists(GetFilePath(partitionKey, key));
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override bool ExistsPartition(string partitionKey)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    return Directory.Exists(GetPartitionFolder(partitionKey, false));
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        internal override List<string> FetchAll(string partitionKey)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var files = new List<string>();

                    // The folder is requested with creation allowed, and the Exists check still
                    // returns an empty list when no folder is there.
                    var folder = StiServerFile.Resources.GetFolder(partitionKey, true);
                    if (!Directory.Exists(folder)) return files;

                    // Keys are the file names with the extension removed, and .crc files don't
                    // match the pattern. Example: a.res, a.crc and b.res give "a" and "b", in the
                    // order the file system lists them.
                    files.AddRange(Directory.EnumerateFiles(folder, "*.res").Select(Path.GetFileNameWithoutExtension));

                    return files;
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override byte[] Get(string partitionKey, string key)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var path = GetFilePath(partitionKey, key);
                    // A missing file gives null rather than an exception.
                    return File.Exists(path) ? File.ReadAllBytes(path) : null;
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override byte[] Get(string partitionKey, string key, long offset, long length)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var path = GetFilePath(partitionKey, key);
                    if (!File.Exists(path)) return null;

                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        // Negative offset or length become 0, an offset at or past the end returns
                        // null, and a range running past the end is cut to the remaining bytes.
                        // Example: for a 100-byte file, offset 90 with length 20 becomes length 10
                        // and returns bytes 90 to 99; offset 100 returns null; length 0 returns an
                        // empty array.
                        if (offset < 0L) offset = 0;
                        if (length < 0L) length = 0;
                        if (stream.Length <= offset) return null;

                        if (stream.Length < offset + length) length = stream.Length - offset;

                        stream.Seek(offset, SeekOrigin.Begin);
                        var content = new byte[length];
                        stream.Read(content, 0, (int)length);

                        return content;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override string GetCheckSum(string partitionKey, string key)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var checkSumPath = GetCheckSumFilePath(partitionKey, key);
                    // The cached text is returned as it stands, so it matches the content only
                    // while every write removes the .crc file.
                    if (File.Exists(checkSumPath)) return File.ReadAllText(checkSumPath);

                    var path = GetFilePath(partitionKey, key);
                    var content = File.Exists(path) ? File.ReadAllBytes(path) : null;
                    // A missing resource returns null and writes no .crc file.
                    if (content == null) return null;

                    // On a cache miss the whole file is read, its checksum computed, written to
                    // the .crc file using invariant culture, and returned, so the next call reads
                    // the cached text instead.
                    var checkSum = StiCheckSumHelper.Calculate(content);
                    File.WriteAllText(checkSumPath, checkSum.ToString(CultureInfo.InvariantCulture));
                    return checkSum;
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        internal override long GetCount(string partitionKey)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var folder = StiServerFile.Resources.GetFolder(partitionKey, true);
                    // A missing folder counts as 0; otherwise only .res files count, so a folder
                    // holding a.res, a.crc and b.res gives 2.
                    if (!Directory.Exists(folder)) return 0;

                    return Directory.EnumerateFiles(folder, "*.res").Count();
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override long? GetSize(string partitionKey, string key)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    var path = GetFilePath(partitionKey, key);
                    // A missing resource gives 0 here, not null, so by size alone an empty file
                    // and a missing one look the same.
                    return File.Exists(path) ? new FileInfo(path).Length : 0L;
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override void Put(string partitionKey, string key, long offset, byte[] content)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // Null content returns without touching the file or its .crc.
                    if (content == null) return;

                    var path = GetFilePath(partitionKey, key);
                    // Put deletes the .crc file, so GetCheckSum recomputes it for the changed
                    // content.
                    if (!File.Exists(path))
                    {
                        // Only offset 0 may create a new file; any other offset throws
                        // NotSupportedException, which the handler below turns into
                        // StiServerException.
                        if (offset == 0) File.WriteAllBytes(path, content);
                        else throw new NotSupportedException();
                    }
                    else
                    {
                        // FileMode.Open keeps the existing bytes: the write overwrites
                        // content.Length bytes from offset and grows the file when it runs past
                        // the end. Example: a 10-byte file written at offset 8 with 4 bytes ends
                        // up 12 bytes long.
                        using (var stream = new FileStream(path, FileMode.Open))
                        {
                            stream.Seek(offset, SeekOrigin.Begin);
                            stream.Write(content, 0, content.Length);
                        }
                    }

                    var checkSumPath = GetCheckSumFilePath(partitionKey, key);
                    if (File.Exists(checkSumPath)) File.Delete(checkSumPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        public override void Save(string partitionKey, string key, byte[] content)
        {
            using (new StiMutex(GetMutexGuid(partitionKey)))
            {
                try
                {
                    // Null content leaves any existing resource as it was.
                    if (content == null) return;

                    var path = GetFilePath(partitionKey, key);
                    // Delete removes the old .res file and its .crc before the new bytes are
                    // written, so a checksum cached for the replaced content is dropped.
                    if (File.Exists(path)) Delete(partitionKey, key);
                    // WriteAllBytes creates or overwrites the file with exactly the given bytes;
                    // an empty array gives an empty resource.
                    File.WriteAllBytes(path, content);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
                catch (NotSupportedException ex)
                {
                    throw new StiServerException(ex.Message, ex);
                }
            }
        }

        #endregion
    }
}
