/*
 * Stores rendered report pages, addressed by task key and page index, in two ways. CacheClass
 * keeps the page bytes in Redis under a combined key for one hour. HubClass saves the bytes in the
 * "report-hot-pages" resource partition under a generated key, and records that key with the task
 * key and page index as a row of the "Report-Hot-Pages" table, so a read goes to the table first
 * and then to the resource. TableClass also does the cleanup: background deletion of a row
 * together with its resource, removal of resources that have no row, and removal of rows older
 * than the configured lifetime.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Server.Objects;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Stimulsoft.Server
{
    internal class StiReportHotPages
    {
        #region Fields

        private static CacheClass cache;
        private static HubClass hub;
        private static ResourceClass resource;
        private static TableClass table;

        #endregion

        #region Properties
        public static CacheClass Cache
        {
            get
            {
                return cache ?? (cache = new CacheClass());
            }
        }

        public static HubClass Hub
        {
            get
            {
                return hub ?? (hub = new HubClass());
            }
        }

        public static ResourceClass Resource
        {
            get
            {
                return resource ?? (resource = new ResourceClass());
            }
        }
        
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }
        #endregion

        #region Classes

        internal class CacheClass
        {
            internal byte[] Get(string taskKey, long pageIndex)
            {
                // Keys expire after an hour, so a missing or blank value returns null.
                string value = StiRedis.GetCache().StringGet(GetKey(taskKey, pageIndex));
                if (string.IsNullOrWhiteSpace(value))
                    return null;

                return CydeRoer.PackToBytes(value, true);
            }

            internal StiPage GetPage(string taskKey, long pageIndex)
            {
                return StiReportPageHelper.Load(Get(taskKey, pageIndex));
            }

            internal StiReportPage GetReportPage(string taskKey, long pageIndex)
            {
                return new StiReportPage(Get(taskKey, pageIndex));
            }

            /// <summary>
            /// The bytes are stored as the string from CydeRoer.UnpackToString, and Get reads that
            /// string back through CydeRoer.PackToBytes.
            /// </summary>
            internal void Create(string taskKey, long pageIndex, byte[] content)
            {
                var value = CydeRoer.UnpackToString(content);
                StiRedis.GetCache().StringSet(GetKey(taskKey, pageIndex), value, TimeSpan.FromHours(1));
            }

            internal void CreatePage(string taskKey, long pageIndex, StiPage page)
            {
                Create(taskKey, pageIndex, StiReportPageHelper.Save(page, false));
            }

            /// <summary>
            /// For example, task key "abc" and page index 3 give "abc-3".
            /// </summary>
            private static string GetKey(string taskKey, long pageIndex)
            {
                return string.Format("{0}-{1}", taskKey, pageIndex);
            }
        }

        internal class HubClass
        {
            internal byte[] Get(string taskKey, long pageIndex)
            {
                // A missing row means the page was never stored through the hub, which gives null.
                var record = StiReportHotPages.Table.Get(taskKey, pageIndex);
                if (record == null)
                    return null;
                
                return StiReportHotPages.Resource.Get(record.Key);
            }

            internal void Create(string taskKey, long pageIndex, byte[] content)
            {
                // The row and the resource share one generated key, and that is how Get and
                // TableClass.Delete find the content for a row.
                var record = new StiReportHotPageIteration
                {
                    Key = StiKeyHelper.GenerateKey(),
                    TaskKey = taskKey,
                    PageIndex = pageIndex
                };
                
                // The content is saved before the row is created. A failure between the two steps
                // leaves a resource without a row, which DeleteLosts later removes.
                StiReportHotPages.Resource.Save(record.Key, content);
                StiReportHotPages.Table.Create(record);
            }
        }

        internal class ResourceClass : StiResource
        {
            public override string PartitionKey
            {
                get
                {
                    return "report-hot-pages";
                }
            }
        }

        internal class TableClass : StiTable<StiReportHotPageIteration>
        {
            public override string Name
            {
                get { return "Report-Hot-Pages"; }
            }

            public List<StiReportHotPageIteration> FetchAll()
            {
                return PriviVel.SelectQuery(this)
                    .FetchAll<StiReportHotPageIteration>();
            }

            public override StiReportHotPageIteration Save(StiReportHotPageIteration element)
            {
                // An empty key marks a new element: a key is generated and the row is inserted
                // without checking the table.
                var newKey = StiKeyHelper.IsEmptyKey(element.Key);
                element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);

                // When the element already has a key, Exists decides between updating the existing
                // row and inserting a new row under that key. Either way, the returned element
                // reports as stored.
                if (!newKey)
                    element.IsStored = Exists(element.Key);

                if (!newKey && element.IsStored.Value)
                    PriviVel.UpdateQuery(this)
                        .SetValues(element)
                        .Where(nameof(element.Key), element.Key)
                        .Execute();
                else
                {
                    PriviVel.InsertQuery(this)
                        .Values(element)
                        .Execute();

                    element.IsStored = true;
                }

                return element;
            }

            public override void Delete(string key)
            {
                // The work runs on a background task, so the call returns before the row and its
                // resource are removed, and errors inside the task do not reach the caller. A key
                // with no row is ignored.
                Task.Run(() =>
                {
                    var task = Get(key);
                    if (task == null)
                        return;

                    PriviVel.DeleteQuery(this).Where(nameof(StiReportHotPageIteration.Key), key).Execute();
                    StiReportHotPages.Resource.Delete(key);
                });
            }

            public void DeleteLosts()
            {
                // These are the keys of all rows. Any resource key in the partition that is not
                // among them is deleted.
                var keys = FetchAll().Select(e => e.Key);

                StiReportHotPages.Resource.FetchAll().Except(keys).ToList().ForEach(key =>
                {
                    StiReportHotPages.Resource.Delete(key);
                });
            }

            public bool Exists(string taskKey, long pageIndex)
            {
                return PriviVel.SelectQuery(this)
                    .Where(nameof(StiReportHotPageIteration.TaskKey), taskKey)
                    .Where(nameof(StiReportHotPageIteration.PageIndex), pageIndex)
                    .Any();
            }

            public StiReportHotPageIteration Get(string taskKey, long pageIndex)
            {
                return PriviVel.SelectQuery(this)
                    .Where(nameof(StiReportHotPageIteration.TaskKey), taskKey)
                    .Where(nameof(StiReportHotPageIteration.PageIndex), pageIndex)
                    .Get<StiReportHotPageIteration>();
            }

            public virtual void DeleteAllByTaskKey(string taskKey)
            {
                var all = FetchAllByTaskKey(taskKey);
                // Each row goes through Delete, so each removal runs on its own background task.
                all?.ForEach(e => Delete(e.Key));
            }

            public virtual void DeleteAllByReportSnapshotItemKey(string itemKey)
            {
                var all = FetchAllReportSnapshotItemKey(itemKey);
                all?.ForEach(e => Delete(e.Key));
            }

            public void DeleteAllExpired()
            {
                // This returns early when the table has not been created yet, so cleanup can run
                // before the first page is stored.
                var isExists = TableExists();
                if (!isExists)
                    return;

                var expired = FetchAllExpired();
                expired.ForEach(i => Delete(i.Key));
            }

            public List<StiReportHotPageIteration> FetchAllByTaskKey(string taskKey)
            {
                return PriviVel.SelectQuery(this)
                    .Where(nameof(StiReportHotPageIteration.TaskKey), taskKey)
                    .OrderBy(nameof(StiReportHotPageIteration.PageIndex))
                    .FetchAll<StiReportHotPageIteration>();
                
            }

            public List<StiReportHotPageIteration> FetchAllReportSnapshotItemKey(string itemKey)
            {
                return PriviVel.SelectQuery(this)
                    .Where(nameof(StiReportHotPageIteration.ReportSnapshotItemKey), itemKey)
                    .OrderBy(nameof(StiReportHotPageIteration.PageIndex))
                    .FetchAll<StiReportHotPageIteration>();
            }

            public List<StiReportHotPageIteration> FetchAllExpired()
            {
                // A row counts as expired when its Created time is before now minus
                // ReportHotPageLifeTime. With a one-hour lifetime at 12:00 UTC, a row created at
                // 10:59 qualifies and one created at 11:30 does not.
                var time = DateTime.UtcNow - StiServerConfig.Reports.ReportHotPageLifeTime;
                return PriviVel.SelectQuery(this)
                    .Where(nameof(StiReportHotPageIteration.Created), Op.Less, time)
                    .FetchAll<StiReportHotPageIteration>();
            }
        }

        #endregion
    }
}
