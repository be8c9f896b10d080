/*
 * Stores byte content in an Azure file share, mapping each partition key to a directory under the
 * root of a share named "files" and each key to a file in that directory. Every operation first
 * obtains the root directory through GetCloudFileContainer, which parses the connection string and
 * ensures the share exists on each call, then wraps any failure with
 * StiAzureStorageExceptionHelper. Files can be created at a fixed size and written in place, so
 * Create followed by Put allows writing at offsets, while Append is refused and removed from the
 * permissions. Lookups on a missing directory or file return null, false or zero instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _Objects = Stimulsoft.Server.Objects;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.File;

namespace Stimulsoft.Server
{
	internal class StiAzureFileStorageAdapter : StiResourceAdapter
	{
		private string connectionString;

		/// <summary>
		/// Serves only as the lock object here; nothing is stored in it, so no connection or share
		/// reference is cached between calls.
		/// </summary>
		private static Hashtable initializedCache = new Hashtable();


		internal StiAzureFileStorageAdapter(string connectionString = null)
		{
			this.connectionString = connectionString;
		}


		public override _Objects.StiResourcePermissions Permissions
		{
			get
			{
				// Everything except Append, which throws StiNotSupportedException below.
				return _Objects.StiResourcePermissions.All & ~_Objects.StiResourcePermissions.Append;
			}
		}

		public override void Append(string partitionKey, string key, byte[] content)
		{
			throw new _Objects.StiNotSupportedException();
		}

		public override void Create(string partitionKey, string key, long size)
		{
			try
			{
				// Creates the partition directory on demand, then a file of the requested size
				// whose content Put can later fill in.
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				dir.CreateIfNotExists();

				var file = dir.GetFileReference(key);
				file?.Create(size);
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void Delete(string partitionKey, string key)
		{
			try
			{
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return;

				var file = dir.GetFileReference(key);
				file?.DeleteIfExists();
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				// Each listed item is cast to CloudFile and deleted first, because a directory
				// must be empty before DeleteIfExists can remove it; a subdirectory would fail the
				// cast and surface as a StiServerException.
				foreach (IListFileItem item in dir.ListFilesAndDirectories())
				{
					((CloudFile)item).DeleteIfExists();
				}

				if (dir != null)
				{
					dir.DeleteIfExists();
				}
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return false;

				var file = dir.GetFileReference(key);
				return file?.Exists() ?? false;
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				return dir?.Exists() ?? false;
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				// A missing partition gives null here, while GetCount gives 0 for the same case.
				if (!dir.Exists()) return null;

				// Subdirectories are filtered out, so only file names are returned.
				return dir.ListFilesAndDirectories()
					.Where(x => x is CloudFile)
					.Select(x => ((CloudFile)x).Name)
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return null;

				var file = dir.GetFileReference(key);
				if (file == null || !file.Exists()) return null;

				using (var stream = new MemoryStream())
				{
					// Null offset and length download the whole file.
					file.DownloadRangeToStream(stream, null, null);
					return stream.ToArray();
				}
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return null;

				var file = dir.GetFileReference(key);
				if (file == null || !file.Exists()) return null;
				
				using (var stream = new MemoryStream())
				{
					// Offset and length go straight to the service without the clamping or end
					// trimming the blob adapter applies.
					file.DownloadRangeToStream(stream, offset, length);
					return stream.ToArray();
				}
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return null;

				var file = dir.GetFileReference(key);
				if (file != null && file.Exists())
				{
					return file.Properties.ContentMD5;
				}

				return null;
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				if (!dir.Exists()) return 0;

				return dir.ListFilesAndDirectories()
					.Count(x => x is CloudFile);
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
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				// A missing directory or file reports size 0 here rather than null, so callers
				// cannot tell it apart from an empty file.
				if (!dir.Exists()) return 0;

				var file = dir.GetFileReference(key);
				if (file != null && file.Exists())
				{
					return file.Properties.Length;
				}

				return 0;
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void Put(string partitionKey, string key, long offset, byte[] content)
		{
			try
			{
				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				// Put writes only into a file that already exists, normally one made by Create or
				// Save; otherwise it returns silently.
				if (!dir.Exists()) return;

				var file = dir.GetFileReference(key);
				if (file == null || !file.Exists()) return;

				// A null size opens the existing file for writing rather than creating a new one;
				// the seek then places the content at the given offset.
				using (var stream = file.OpenWrite(null))
				{
					stream.Seek(offset, SeekOrigin.Begin);
					stream.Write(content, 0, content.Length);
				}
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		public override void Save(string partitionKey, string key, byte[] content)
		{
			try
			{
				if (content == null) return;

				var dir = this.GetCloudFileContainer().GetDirectoryReference(partitionKey);
				dir.CreateIfNotExists();

				var file = dir.GetFileReference(key);
				// Creates the file at the content length when it does not exist yet.
				if (!file.Exists())
				{
					file.Create(content.Length);
				}

				// Asks the service to store the MD5 of the content, which GetCheckSum later
				// returns from Properties.ContentMD5.
				file.UploadFromByteArray(content, 0, content.Length, null, new FileRequestOptions { StoreFileContentMD5 = true });
			}
			catch (Exception exc)
			{
				throw StiAzureStorageExceptionHelper.DecodeStorageException(exc);
			}
		}

		
		#region File helpers

		private CloudFileDirectory GetCloudFileContainer()
		{
			var connectionString = this.connectionString ?? StiServerConfig.Storage.AzureFileStorageConnectionString;

			// Held across parsing and share creation, so calls from all instances run this setup
			// one at a time.
			lock (StiAzureFileStorageAdapter.initializedCache)
			{
				if (string.IsNullOrWhiteSpace(connectionString))
				{
					throw new global::Stimulsoft.Base.StiServerException("Azure Storage File connection string is not specified!", null);
				}

				var storageAccount = CloudStorageAccount.Parse(connectionString);
				if (storageAccount == null)
				{
					throw new global::Stimulsoft.Base.StiServerException("Azure File Storage is not configured correctly!", null);
				}

				var fileClient = storageAccount.CreateCloudFileClient();
				// All partitions live in this one fixed share; CreateIfNotExists runs on every
				// call since nothing is cached.
				var share = fileClient.GetShareReference("files");

				share.CreateIfNotExists();

				return share.GetRootDirectoryReference();
			}
		}

		#endregion
	}
}
