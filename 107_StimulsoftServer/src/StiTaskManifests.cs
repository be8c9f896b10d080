/*
 * Stores task manifests as rows in the "System-Task-Manifests" table, which has an auto-increment
 * field. Each task's find result is kept as packed JSON in the "system-task-manifests" partition
 * under the manifest key. Listings return the newest rows first, and expiry compares Created with
 * TaskManifestLifeTime from the server config. Cleanup comes in three forms: per-key background
 * deletes, a bulk removal of all rows, and DeleteLosts for resource entries whose row is gone.
 */
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Stimulsoft.Server
{
    internal class StiTaskManifests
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
                    return "system-task-manifests";
                }
            }

            internal StiFindResult GetFindResult(string key)
            {
                var bytes = StiTaskManifests.Resource.Get(key);
                // A missing entry, or one that unpacks to blank text, returns null rather than an
                // empty result.
                if (bytes == null)
                    return null;

                var json = CydeRoer.UnpackToString(bytes);
                if (string.IsNullOrWhiteSpace(json))
                    return null;

                // The JSON is loaded into a new StiFindResult instance.
                var result = new StiFindResult();
                StiJsonHelper.LoadFromJsonString(json, result);
                return result;
            }

            internal void SaveFindResult(string key, StiFindResult result)
            {
                // A null result writes nothing, so earlier content under the key remains.
                if (result == null)
                    return;

                var str = StiJsonHelper.SaveToJsonString(result);
                // The JSON is packed with CydeRoer before saving, matching the unpack step in
                // GetFindResult.
                var bytes = CydeRoer.PackToBytes(str, true);
                StiTaskManifests.Resource.Save(key, bytes);
            }
        }

        internal class TableClass : StiTable<StiTaskManifest>, IStiAutoIncField
        {
            public override string Name
            {
                get
                {
                    return "System-Task-Manifests";
                }
            }

            public override void Delete(string key)
            {
                // Deletion runs on a background task and the method returns at once. A key without
                // a row leaves its resource entry untouched as well.
                Task.Run(() =>
                {
                    if (Get(key) == null)
                        return;

                    base.Delete(key);
                    StiTaskManifests.Resource.Delete(key);
                });
            }

            public List<StiTaskManifest> FetchAll()
            {
                var q = PriviVel.SelectQuery(this, null);
                // Descending auto-increment order puts the most recently added manifests first.
                q.OrderByDescAutoInc();
                return q.FetchAll<StiTaskManifest>();
            }

            public List<StiTaskManifest> FetchAllExpired()
            {
                // Example: with a lifetime of one day, manifests created more than 24 hours before
                // now count as expired.
                var time = DateTime.UtcNow - StiServerConfig.System.TaskManifestLifeTime;

                var q = PriviVel.SelectQuery(this, null);
                q.Where("Created", Op.Less, time);
                return q.FetchAll<StiTaskManifest>();
            }

            public List<StiTaskManifest> FetchAll(int index, int count)
            {
                // Negative arguments are clamped to zero, so (-5, 10) reads the first ten rows of
                // the newest-first list.
                index = Math.Max(0, index);
                count = Math.Max(0, count);

                var q = PriviVel.SelectQuery(this, null);
                q.OrderByDescAutoInc();
                q.Limit(index, count);
                return q.FetchAll<StiTaskManifest>();
            }

            public void DeleteAllExpired()
            {
                FetchAllExpired().ForEach(i =>
                {
                    // Each expired manifest starts its own background delete, so this method
                    // returns before those deletes finish.
                    Delete(i.Key);
                });
            }

            public void DeleteAll()
            {
                // Removes every row in one query but leaves the resource content, which
                // DeleteLosts can clear afterwards.
                PriviVel.DeleteQuery(this).Execute();
            }

            public void DeleteLosts()
            {
                // Keys present in the partition but missing from the table are deleted.
                var existsKeys = FetchAll().Select(e => e.Key);
                var deleteKeys = StiTaskManifests.Resource.FetchAll().Except(existsKeys).ToList();

                deleteKeys.ForEach(key => { StiTaskManifests.Resource.Delete(key); });
            }
        }
    }
}
