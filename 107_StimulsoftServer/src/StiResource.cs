/*
 * Base class for byte stores split into partitions. Every operation forwards to the adapter from
 * StiResourceAdapter.GetAdapter together with the subclass's PartitionKey, so a subclass only
 * chooses its partition and adds typed helpers. Alongside whole-content Get and Save, it offers
 * ranged access through Create, Put, Append and the offset-and-length Get.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal abstract class StiResource
    {
        /// <summary>
        /// Each subclass returns a fixed name, which every call passes to the adapter as the first
        /// argument.
        /// </summary>
        public abstract string PartitionKey { get; }

        public void Append(string key, byte[] content)
        {
            StiResourceAdapter.GetAdapter().Append(PartitionKey, key, content);
        }

        public void Create(string key, long size)
        {
            StiResourceAdapter.GetAdapter().Create(PartitionKey, key, size);
        }

        public void Copy(string fromKey, string toKey)
        {
            // An empty source or target key makes the copy a no-op, and so does a source with no
            // content.
            if (StiKeyHelper.IsEmptyKey(fromKey) || StiKeyHelper.IsEmptyKey(toKey))
                return;

            var item = Get(fromKey);
            if (item == null)
                return;

            // Copies by reading the full content into memory and saving it under the new key; the
            // source stays in place.
            Save(toKey, item);
        }

        public void Delete(string key)
        {
            StiResourceAdapter.GetAdapter().Delete(PartitionKey, key);
        }

        public byte[] Get(string key)
        {
            return StiResourceAdapter.GetAdapter().Get(PartitionKey, key);
        }

        public byte[] Get(string key, long offset, long length)
        {
            return StiResourceAdapter.GetAdapter().Get(PartitionKey, key, offset, length);
        }

        public long? GetSize(string key)
        {
            return StiResourceAdapter.GetAdapter().GetSize(PartitionKey, key);
        }

        public string GetCheckSum(string key)
        {
            return StiResourceAdapter.GetAdapter().GetCheckSum(PartitionKey, key);
        }

        public long GetCount()
        {
            return StiResourceAdapter.GetAdapter().GetCount(PartitionKey);
        }

        public bool Exists(string key)
        {
            return StiResourceAdapter.GetAdapter().Exists(PartitionKey, key);
        }

        internal List<string> FetchAll()
        {
            return StiResourceAdapter.GetAdapter().FetchAll(PartitionKey);
        }

        public void Save(string key, byte[] content)
        {
            StiResourceAdapter.GetAdapter().Save(PartitionKey, key, content);
        }

        public void Put(string key, long offset, byte[] content)
        {
            StiResourceAdapter.GetAdapter().Put(PartitionKey, key, offset, content);
        }
    }
}
