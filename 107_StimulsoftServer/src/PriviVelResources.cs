using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The binary resources kept in the database: a table a partition ("Resources-items", "Resources-report-metrics"…,
    /// since one key, an item version's, names a resource in several partitions), one row a resource by its key, with
    /// its content, size and check sum.
    /// </summary>
    internal class PriviVelResources : StiTable<PriviVelResource>
    {
        #region Fields
        private static readonly Dictionary<PriviVelType, PriviVelResources> tables = new Dictionary<PriviVelType, PriviVelResources>();

        private readonly Dictionary<string, PriviVelResources> partitions = new Dictionary<string, PriviVelResources>();

        private string partition;
        #endregion

        #region Properties
        public override string Name => partition == null ? "Resources" : $"Resources-{partition}";
        #endregion

        #region Methods
        public static PriviVelResources GetTable(PriviVelType databaseType)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(databaseType, out var table))
                    tables[databaseType] = table = new PriviVelResources { DatabaseType = databaseType };

                return table;
            }
        }

        /// <summary>
        /// The table of the partition.
        /// </summary>
        private PriviVelResources Of(string partitionKey)
        {
            lock (partitions)
            {
                if (!partitions.TryGetValue(partitionKey ?? string.Empty, out var table))
                    partitions[partitionKey ?? string.Empty] = table = new PriviVelResources { DatabaseType = DatabaseType, partition = partitionKey ?? string.Empty };

                return table;
            }
        }

        private StiQuery Select(string partitionKey, string key)
        {
            return PriviVel.SelectQuery(Of(partitionKey)).Where(StiNameH.Key, key);
        }

        private PriviVelResource GetResource(string partitionKey, string key)
        {
            return Select(partitionKey, key).Get<PriviVelResource>();
        }

        public void Save(string partitionKey, string key, byte[] content)
        {
            var resource = GetResource(partitionKey, key) ?? new PriviVelResource { Key = key, PartitionKey = partitionKey };
            resource.Resource = content;
            resource.Size = content?.Length ?? 0;
            resource.CheckSum = StiCheckSumHelper.Calculate(content);
            Of(partitionKey).Save(resource);
        }

        public void Append(string partitionKey, string key, byte[] content)
        {
            var current = Get(partitionKey, key);
            Save(partitionKey, key, current == null ? content : current.Concat(content ?? new byte[0]).ToArray());
        }

        public byte[] Get(string partitionKey, string key)
        {
            return GetResource(partitionKey, key)?.Resource;
        }

        public byte[] Get(string partitionKey, string key, long offset, long length)
        {
            var content = Get(partitionKey, key);
            if (content == null || offset >= content.Length) return null;

            return content.Skip((int)offset).Take((int)length).ToArray();
        }

        public string GetCheckSum(string partitionKey, string key)
        {
            return GetResource(partitionKey, key)?.CheckSum;
        }

        public long? GetSize(string partitionKey, string key)
        {
            return GetResource(partitionKey, key)?.Size;
        }

        public int GetCount(string partitionKey)
        {
            return PriviVel.SelectQuery(Of(partitionKey)).Count();
        }

        public bool Exists(string partitionKey, string key)
        {
            return Select(partitionKey, key).Any();
        }

        public bool ExistsPartition(string partitionKey)
        {
            return PriviVel.SelectQuery(Of(partitionKey)).Any();
        }

        public List<string> FetchAll(string partitionKey)
        {
            return PriviVel.SelectQuery(Of(partitionKey)).FetchAll<PriviVelResource>().Select(r => r.Key).ToList();
        }

        public void Delete(string partitionKey, string key)
        {
            PriviVel.DeleteQuery(Of(partitionKey)).Where(StiNameH.Key, key).Execute();
        }

        public void DeletePartition(string partitionKey)
        {
            PriviVel.DeleteQuery(Of(partitionKey)).Execute();
        }
        #endregion
    }
}
