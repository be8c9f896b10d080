/*
 * Stores resources in a database table by passing each storage call straight to a
 * PriviVelResources object picked for a PriviVelType. That table is looked up on first use from
 * the database type given to the constructor, or from the storage configuration for the
 * parameterless constructor, and is then kept in a field. Creating a sized resource and writing at
 * an offset are refused: Permissions leaves them out and both methods throw
 * StiNotSupportedException.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class PriviVelResourceAdapter : StiResourceAdapter
	{
		#region Fields

		/// <summary>
		/// Result of PriviVelResources.GetTable; null until Table is first read.
		/// </summary>
		private PriviVelResources table;

        private PriviVelType databaseType;

        #endregion

        #region Properties

		/// <summary>
		/// Starts from the full set and clears the Create and Put bits, matching the two methods
		/// below that throw.
		/// </summary>
		public override StiResourcePermissions Permissions => StiResourcePermissions.All & ~(StiResourcePermissions.Create | StiResourcePermissions.Put);

		/// <summary>
		/// The ?? assignment calls GetTable only while the field is null; every later read reuses
		/// the stored table.
		/// </summary>
		public PriviVelResources Table => table ?? (table = PriviVelResources.GetTable(databaseType));

		#endregion

		#region Methods

		public override void Append(string partitionKey, string key, byte[] content)
		{
			this.Table.Append(partitionKey, key, content);
		}

		public override void Create(string partitionKey, string key, long size)
		{
			throw new StiNotSupportedException();
		}

		public override void Delete(string partitionKey, string key)
		{
			this.Table.Delete(partitionKey, key);
		}

		public override void DeletePartition(string partitionKey)
		{
			this.Table.DeletePartition(partitionKey);
		}

		public override bool Exists(string partitionKey, string key)
		{
			return this.Table.Exists(partitionKey, key);
		}

		public override bool ExistsPartition(string partitionKey)
		{
			return this.Table.ExistsPartition(partitionKey);
		}

		internal override List<string> FetchAll(string partitionKey)
		{
			return this.Table.FetchAll(partitionKey);
		}

		public override byte[] Get(string partitionKey, string key)
		{
			return this.Table.Get(partitionKey, key);
		}

		public override byte[] Get(string partitionKey, string key, long offset, long length)
		{
			return this.Table.Get(partitionKey, key, offset, length);
		}

		public override string GetCheckSum(string partitionKey, string key)
		{
			return this.Table.GetCheckSum(partitionKey, key);
		}

		internal override long GetCount(string partitionKey)
		{
			return this.Table.GetCount(partitionKey);
		}

		public override long? GetSize(string partitionKey, string key)
		{
			return this.Table.GetSize(partitionKey, key);
		}

		public override void Put(string partitionKey, string key, long offset, byte[] content)
		{
			throw new StiNotSupportedException();
		}

		public override void Save(string partitionKey, string key, byte[] content)
		{
			this.Table.Save(partitionKey, key, content);
		}

        #endregion

        #region Ctor

        /// <summary>
        /// The database type is read from the configuration once, at construction, and kept for
        /// this instance.
        /// </summary>
        internal PriviVelResourceAdapter() : this(StiServerConfig.Storage.DatabaseType)
        {
        }

        internal PriviVelResourceAdapter(PriviVelType databaseType)
        {
            this.databaseType = databaseType;
        }

		#endregion
	}
}
