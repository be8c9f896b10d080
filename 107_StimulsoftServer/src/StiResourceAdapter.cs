/*
 * Sets the contract that every resource adapter implements: byte-array resources addressed by a
 * partition key and a key within it, with whole and ranged reads, append, save, offset writes,
 * checksums, counts and partition removal. GetAdapter reads the binary storage type from the
 * server configuration and returns a new adapter for it. Permissions reports which operations an
 * adapter allows.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal abstract class StiResourceAdapter
	{
		#region Properties

		public abstract StiResourcePermissions Permissions { get; }

		#endregion

		#region Methods
        /// <summary>
        /// A new adapter is built on every call, with nothing cached; a storage type outside the
        /// four handled cases throws the exception that StiNotRecognizedException.Get returns.
        /// </summary>
        public static StiResourceAdapter GetAdapter()
        {
            switch (StiServerConfig.Storage.BinaryStorageType)
            {
                case StiBinaryStorageType.Azure:
                    return new StiAzureBlobStorageAdapter(null);

                case StiBinaryStorageType.AzureFile:
                    return new StiAzureFileStorageAdapter(null);

                case StiBinaryStorageType.Database:
                    // The resources stand in the server's database (the configured database type).
                    return new PriviVelResourceAdapter();

                case StiBinaryStorageType.File:
                    return new StiFileAdapter();

                default:
                    throw StiNotRecognizedException.Get(StiServerConfig.Storage.BinaryStorageType);
            }
        }
        public abstract void Append(string partitionKey, string key, byte[] content);

        public abstract void Create(string partitionKey, string key, long size);

        public abstract void Delete(string partitionKey, string key);

        public abstract void DeletePartition(string partitionKey);

        public abstract bool Exists(string partitionKey, string key);

        public abstract bool ExistsPartition(string partitionKey);

        internal abstract List<string> FetchAll(string partitionKey);

        public abstract byte[] Get(string partitionKey, string key);

        /// <summary>
        /// offset and length pick a byte range; the file adapter clamps out-of-range values and
        /// returns null when offset is at or past the end.
        /// </summary>
        public abstract byte[] Get(string partitionKey, string key, long offset, long length);

        public abstract string GetCheckSum(string partitionKey, string key);

        internal abstract long GetCount(string partitionKey);

        /// <summary>
        /// Nullable result, though the file adapter returns 0 for a missing resource.
        /// </summary>
        public abstract long? GetSize(string partitionKey, string key);

        public abstract void Put(string partitionKey, string key, long offset, byte[] content);

        public abstract void Save(string partitionKey, string key, byte[] content);

		#endregion
	}
}
