/*
 * Tracks report pages grouped into blocks. Each table row records a group key, a start and end
 * page index and a block key, and the block content lives in the "report-page-blocks" resource
 * partition under that block key. Lookups find the block covering a page, list a group's blocks in
 * page order, or derive the page count from the highest end index. Deletion works per group and
 * proceeds only when StiReportManifests reports no other manifest using the group key. DeleteLosts
 * separately removes resource entries that no row refers to.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiReportPageBlocks
    {
        private static ResourceClass resource;
        public static ResourceClass Resource
        {
            get
            {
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
                    return "report-page-blocks";
                }
            }
        }

        internal class TableClass : StiTable<StiReportPageBlock>
        {
            public override string Name
            {
                get
                {
                    return "Report-Page-Blocks";
                }
            }

            public override void Delete(string key)
            {
                // Deleting a single row is refused; rows are removed only through the group-level
                // DeleteAll methods.
                throw new StiNotSupportedException();
            }

            public StiReportPageBlock Get(string groupKey, long pageIndex)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("GroupKey", groupKey);
                // Picks the block whose inclusive range holds the page. With blocks 0–9 and 10–19,
                // page 12 matches the second block.
                q.Where("StartPageIndex", Op.LessOrEqual, pageIndex);
                q.Where("EndPageIndex", Op.GreaterOrEqual, pageIndex);
                return q.Get<StiReportPageBlock>();
            }

            public List<StiReportPageBlock> FetchAll()
            {
                var q = PriviVel.SelectQuery(this, null);
                return q.FetchAll<StiReportPageBlock>();
            }

            public List<StiReportPageBlock> FetchAll(string groupKey)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("GroupKey", groupKey);
                // Ordering by start index returns the group's blocks in page order.
                q.OrderBy("StartPageIndex");
                return q.FetchAll<StiReportPageBlock>();
            }

            public int GetPageCount(string groupKey)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("GroupKey", groupKey);
                q.OrderByDesc("EndPageIndex");
                q.Top(1);
                var item = q.FetchAll<StiReportPageBlock>().FirstOrDefault();

                // Indexes count from zero, so a last block ending at 49 gives 50 pages. A group
                // with no rows gives 0.
                return item == null ? 0 : item.EndPageIndex + 1;
            }

            public int CountByGroupKey(string groupKey)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("GroupKey", Op.Equal, groupKey);
                return q.Count();
            }

            public long Count(string groupKey)
            {
                var query = PriviVel.SelectQuery(this, null);
                query.Where("GroupKey", groupKey);
                return query.Count();
            }

            public virtual void DeleteAll(string itemKey, string versionKey)
            {
                StiReportManifest manifest;

                // An empty version key means the manifest is found by item key; otherwise the
                // version key decides. A manifest that is not found comes back as null, which
                // DeleteAll(manifest) ignores.
                if (StiKeyHelper.IsEmptyKey(versionKey))
                    manifest = StiReportManifests.Table.GetByItemKey(itemKey);
                else
                    manifest = StiReportManifests.Table.GetByVersionKey(versionKey);

                DeleteAll(manifest);
            }

            public virtual void DeleteAll(StiReportManifest manifest)
            {
                if (manifest == null)
                    return;

                // Blocks are kept while any other manifest still refers to the same group key.
                if (!StiReportManifests.Table.ExistsOther(manifest.GroupKey))
                {
                    DeleteAllInternal(manifest.GroupKey);
                }
            }

            public virtual void DeleteAllByGroupKey(string groupKey)
            {
                // An empty group key returns before any manifest check or delete.
                if (StiKeyHelper.IsEmptyKey(groupKey))
                    return;

                if (!StiReportManifests.Table.ExistsOther(groupKey))
                {
                    DeleteAllInternal(groupKey);
                }
            }

            private void DeleteAllInternal(string groupKey)
            {
                var items = FetchAll(groupKey);

                if (items != null)
                {
                    //delete all items
                    items.ForEach(e =>
                    {
                        // Rows that no longer exist are skipped.
                        if (Get(e.Key) == null)
                            return;

                        PriviVel.DeleteQuery(this).Where("Key", e.Key).Execute();
                    });

                    //delete all blocks
                    items.GroupBy(e => e.BlockKey).Select(e => e.Key).ToList().ForEach(key =>
                    {
                        StiReportPageBlocks.Resource.Delete(key);
                    });
                }
            }

            public void DeleteLosts()
            {
                // Example: if the resource holds keys A, B and C and the rows refer only to A and
                // C, B is deleted.
                var existsKeys = FetchAll().Select(e => e.BlockKey);
                var deleteKeys = StiReportPageBlocks.Resource.FetchAll().Except(existsKeys).ToList();

                deleteKeys.ForEach(key => { StiReportPageBlocks.Resource.Delete(key); });
            }
        }
    }
}
