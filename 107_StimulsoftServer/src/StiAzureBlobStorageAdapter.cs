/*
 * Stores byte content in Azure Blob Storage, mapping each partition key to a blob container and
 * each key to a block blob inside it. Every operation resolves its container through
 * GetCloudBlobContainer, which keeps a process-wide cache of container references keyed by
 * partition key. Every operation also rethrows any failure as a StiServerException built by
 * StiAzureStorageExceptionHelper. Whole-content writes go through Save and incremental writes
 * through Append, while Create and Put are refused and left out of the advertised permissions.
 * Reads that find no blob return null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _Objects = Stimulsoft.Server.Objects;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Data;
using System.Data.SqlClient;
using Microsoft.WindowsAzure.Storage.RetryPolicies;
using Microsoft.WindowsAzure.Storage.Auth;
using System.Collections;
using Microsoft.WindowsAzure.Storage.Queue;

namespace Stimulsoft.Server
{
	internal class StiAzureBlobStorageAdapter : StiResourceAdapter
	{
		private string connectionString;

		/// <summary>
		/// Shared by every instance of the adapter and also used as the lock object; entries are
		/// keyed only by partition key, so a container cached under one connection string is
		/// returned to instances configured with another.
		/// </summary>
		private static Hashtable initializedCache = new Hashtable();


		/// <summary>
		/// A null connection string defers to the server configuration value, which is read on
		/// every container lookup, although it is used only when the cache misses.
		/// </summary>
		internal StiAzureBlobStorageAdapter(string connectionString = null)
		{
			this.connectionString = connectionString;
		}


		public override _Objects.StiResourcePermissions Permissions
		{
			get
			{
				// Clears the Create and Put bits from the full set, matching the two methods below
				// that throw StiNotSupportedException.
				return _Objects.StiResourcePermissions.All & ~(_Objects.StiResourcePermissions.Create | _Objects.StiResourcePermissions.Put);
			}
		}

		public override void Append(string partitionKey, string key, byte[] content)
		{
			try
			{
				if (content == null) return;

				var blockBlob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				if (blockBlob == null) return;

				// Collects the committed block IDs in order; the new block is added to the end of
				// this list so the existing blocks stay in the blob.
				var partitions = new List<string>();

				if (blockBlob.Exists())
				{
					partitions.AddRange(blockBlob.DownloadBlockList().Select(b => b.Name));
				}

				using (var stream = new MemoryStream(content))
				{
					// The block ID is the Base64 of the 4-byte current block count, so every ID
					// has the same length, as Azure requires within one blob; with two existing
					// blocks the new ID encodes 2.
					var id = Convert.ToBase64String(BitConverter.GetBytes(partitions.Count));
					blockBlob.PutBlock(id, stream, null);
					partitions.Add(id);
					// Committing the full list is what makes the uploaded block part of the blob;
					// PutBlock alone leaves it uncommitted.
					blockBlob.PutBlockList(partitions);
				}
			}
			catch (Exception exc)
			{
				// Every failure, including configuration errors raised while resolving the
				// container, is rewrapped by the helper into a StiServerException.
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void Create(string partitionKey, string key, long size)
		{
			throw new _Objects.StiNotSupportedException();
		}

		public override void Delete(string partitionKey, string key)
		{
			try
			{
				this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key)?.DeleteIfExists();
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void DeletePartition(string partitionKey)
		{
			try
			{
				this.GetCloudBlobContainer(partitionKey)?.DeleteIfExists();
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override bool Exists(string partitionKey, string key)
		{
			try
			{
				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				return blob?.Exists() ?? false;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override bool ExistsPartition(string partitionKey)
		{
			try
			{
				var container = this.GetCloudBlobContainer(partitionKey);
				return container?.Exists() ?? false;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		internal override List<string> FetchAll(string partitionKey)
		{
			try
			{
				return this.GetCloudBlobContainer(partitionKey).ListBlobs()
					.Cast<CloudBlockBlob>()
					.Select(b => b.Name)
					.ToList();
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override byte[] Get(string partitionKey, string key)
		{
			try
			{
				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				if (blob == null || !blob.Exists())
				{
					return null;
				}

				var stream = new MemoryStream();
				blob.DownloadToStream(stream);

				return stream.ToArray();
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override byte[] Get(string partitionKey, string key, long offset, long length)
		{
			try
			{
				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				if (blob == null || !blob.Exists())
				{
					return null;
				}

				// Loads the blob properties so that Properties.Length below holds the real size.
				blob.FetchAttributes();

				// Negative arguments are clamped to zero instead of rejected.
				if (offset < 0) offset = 0;
				if (length < 0) length = 0;

				// An offset at or beyond the end yields null, not an empty array.
				if (blob.Properties.Length <= offset)
					return null;

				// Trims the range to the end of the blob: for a 100-byte blob, offset 90 and
				// length 20 give length 10, so ten bytes are returned.
				if (blob.Properties.Length < offset + length)
					length = blob.Properties.Length - offset;

				var buffer = new byte[length];
				blob.DownloadRangeToByteArray(buffer, 0, offset, length);

				return buffer;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override string GetCheckSum(string partitionKey, string key)
		{
			try
			{
				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				return blob != null && blob.Exists() ? blob.Properties.ContentMD5 : null;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		internal override long GetCount(string partitionKey)
		{
			try
			{
				return this.GetCloudBlobContainer(partitionKey).ListBlobs().Count();
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override long? GetSize(string partitionKey, string key)
		{
			try
			{
				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				if (blob == null || !blob.Exists())
				{
					return null;
				}

				blob.FetchAttributes();
				return blob.Properties.Length;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void Put(string partitionKey, string key, long offset, byte[] content)
		{
			throw new _Objects.StiNotSupportedException();
		}

		public override void Save(string partitionKey, string key, byte[] content)
		{
			try
			{
				if (content == null) return;

				var blob = this.GetCloudBlobContainer(partitionKey).GetBlockBlobReference(key);
				// Overwrites any existing blob with the whole array in one upload; null content
				// was already ignored above.
				blob?.UploadFromByteArray(content, 0, content.Length);
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		
		#region Blob Helpers

		private CloudBlobContainer GetCloudBlobContainer(string partitionKey)
		{
			string connnectionString = this.connectionString ?? StiServerConfig.Storage.AzureBlobStorageConnectionString;

			// Lookup, creation and caching run under one lock, so concurrent first calls for the
			// same key build a single container reference.
			lock (StiAzureBlobStorageAdapter.initializedCache)
			{
				var containerCache = StiAzureBlobStorageAdapter.initializedCache[partitionKey] as CloudBlobContainer;
				if (containerCache != null) return containerCache;

				if (string.IsNullOrWhiteSpace(connnectionString)) throw new global::Stimulsoft.Base.StiServerException("Azure Blob Storage connection string is not specified!", null);

				var storageAccount = CloudStorageAccount.Parse(connnectionString);
				if (storageAccount == null) throw new global::Stimulsoft.Base.StiServerException("Azure Storage is not configured correctly!", null);

				var blobClient = storageAccount.CreateCloudBlobClient();
				// Every request through this client retries on failure up to 5 times, 3 seconds
				// apart.
				blobClient.DefaultRequestOptions.RetryPolicy = new LinearRetry(TimeSpan.FromSeconds(3), 5);

				var container = blobClient.GetContainerReference(partitionKey);

				// The reference is cached before CreateIfNotExists runs, so creation is attempted
				// only on the first lookup for each partition key.
				StiAzureBlobStorageAdapter.initializedCache[partitionKey] = container;

				container.CreateIfNotExists();

				return container;
			}
		}

		#endregion
	}
}
