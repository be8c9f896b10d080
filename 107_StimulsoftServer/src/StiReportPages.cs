/*
 * Records report page iterations. Each row links a page index to an item version key, and the page
 * content is kept in the "report-pages" resource partition under the row's own key. Save decides
 * between insert and update by checking whether the key is new or already stored. CopyAll
 * duplicates a version's pages under new keys, and Delete removes the row and its content on a
 * background task. The FetchAll variants return pages ordered by index, optionally limited to an
 * inclusive index range.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    internal class StiReportPages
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
                    return "report-pages";
                }
            }
        }

        internal class TableClass : StiTable<StiReportPageIteration>
        {
            public override string Name
            {
                get
                {
                    return "Report-Pages";
                }
            }

            public override StiReportPageIteration Save(StiReportPageIteration element)
            {
                // This is checked before the key is filled in, because after that it is never
                // empty.
                var isNew = StiKeyHelper.IsEmptyKey(element.Key);
                element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);

                if (!isNew)
                    element.IsStored = Get(element.Key) != null;

                // IsStored is read only when the key was not new, and on that path it was just
                // assigned, so Value is set. Example: an element with no key gets a generated key
                // and is inserted; an element whose key already has a row is updated.
                if (!isNew && element.IsStored.Value)
                    PriviVel.UpdateQuery(this).SetValues(element).Where("Key", element.Key).Execute();

                else
                {
                    PriviVel.InsertQuery(this).Values(element).Execute();
                    // Marks the element so that saving the same instance again updates it instead
                    // of inserting it.
                    element.IsStored = true;
                }

                return element;
            }

            public override void Delete(string key)
            {
                // Runs on a background task, so the call returns before the row and content are
                // removed.
                Task.Run(() =>
                {
                    if (Get(key) == null)
                        return;

                    PriviVel.DeleteQuery(this).Where("Key", key).Execute();
                    StiReportPages.Resource.Delete(key);
                });
            }

            public bool Exists(string itemVersionKey, long pageIndex)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("ItemVersionKey", itemVersionKey);
                q.Where("PageIndex", pageIndex);
                return q.Any();
            }

            public StiReportPageIteration Get(string itemVersionKey, long pageIndex)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("ItemVersionKey", itemVersionKey);
                q.Where("PageIndex", pageIndex);
                return q.Get<StiReportPageIteration>();
            }

            public List<StiReportPageIteration> FetchAll(string itemVersionKey)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("ItemVersionKey", itemVersionKey);
                q.OrderBy("PageIndex");
                return q.FetchAll<StiReportPageIteration>();
            }

            public List<string> FetchAllItemKeys()
            {
                var query = PriviVel.SelectQuery(this, null);
                // Reads every row and keeps each distinct version key once.
                return query.FetchAll<StiReportPageIteration>().GroupBy(p => p.ItemVersionKey).Select(k => k.Key).ToList();
            }

            public List<StiReportPageIteration> FetchAll(string itemVersionKey, long startPageIndex, long endPageIndex)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("ItemVersionKey", itemVersionKey);
                q.Where("PageIndex", Op.GreaterOrEqual, startPageIndex);
                // Both bounds are inclusive, so 3 to 5 returns pages 3, 4 and 5 if they exist.
                q.Where("PageIndex", Op.LessOrEqual, endPageIndex);
                q.OrderBy("PageIndex");
                return q.FetchAll<StiReportPageIteration>();
            }

            public void CopyAll(string fromItemVersionKey, string toItemVersionKey)
            {
                FetchAll(fromItemVersionKey).ForEach(item =>
                {
                    // The content is copied to a new key before the row is saved. The new key is
                    // not empty but has no row, so Save inserts instead of updating the source
                    // row.
                    var toKey = StiKeyHelper.GenerateKey();

                    StiReportPages.Resource.Copy(item.Key, toKey);
                    item.Key = toKey;
                    item.ItemVersionKey = toItemVersionKey;
                    Save(item);
                });
            }

            public long Count(string itemVersionKey)
            {
                var query = PriviVel.SelectQuery(this, null);
                query.Where("ItemVersionKey", itemVersionKey);
                return query.Count();
            }

            public virtual void DeleteAll(string itemVersionKey)
            {
                var items = FetchAll(itemVersionKey);
                // Each page goes through Delete, which starts one background task per page.
                items?.ForEach(e => { Delete(e.Key); });
            }
        }
    }
}
