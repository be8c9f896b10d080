/*
 * Keeps developer file records in the "Developer-Files" table and their content in the
 * "developer-files" resource partition, both reached through lazily created static instances. Both
 * stores use the same key for a file, so TableClass.Delete can remove the row and the content
 * together.
 */
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiDeveloperFiles
    {
        private static ResourceClass resource;
        public static ResourceClass Resource
        {
            get
            {
                // Created on first access and reused after that.
                return resource ?? (resource = new ResourceClass());
            }
        }

        private static TableClass table;
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }

        internal class ResourceClass : StiResource
        {
            public override string PartitionKey
            {
                get
                {
                    return "developer-files";
                }
            }
        }

        internal class TableClass : StiTable<StiDeveloperFile>
        {
            public override string Name
            {
                get
                {
                    return "Developer-Files";
                }
            }

            public override void Delete(string key)
            {
                // The row is removed first, then the content stored under the same key in the
                // resource partition.
                base.Delete(key);
                Resource.Delete(key);
            }

            public List<StiDeveloperFile> FetchAll()
            {
                var q = PriviVel.SelectQuery(this, null);
                // Returns every row, with no filter or order.
                return q.FetchAll<StiDeveloperFile>().ToList();
            }
        }
    }
}
