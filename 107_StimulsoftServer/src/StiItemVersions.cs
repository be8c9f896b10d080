/*
 * Keeps the insert-only version history of items in the "Item-Versions" table, ordered by its
 * auto-increment field. Deleting a version also removes the data stored under its key in the
 * manifest, page, bookmark, metric and item resource stores. DeleteLosts goes the other way and
 * removes entries in those stores whose keys match no remaining version. Lookups address versions
 * by key, by zero-based position within an item, or as the item's latest.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Databases;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    internal class StiItemVersions : StiVersionTable<StiItemVersion>, IStiAutoIncField
    {
        #region Static

        private static StiItemVersions table;

        public static StiItemVersions Table => table ?? (table = new StiItemVersions());

        #endregion

        #region override

        public override string Name => "Item-Versions";

        #endregion

        #region Methods.override

        public override StiItemVersion Save(StiItemVersion element)
        {
            // A version already stored under this key is returned unchanged and never updated, so
            // versions are only ever inserted.
            if (!element.Key.IsEmptyKey() && Exists(element.Key))
                return element;

            element.Key = element.Key.GetOrGeneratedKey();
            PriviVel.InsertQuery(this).Values(element).Execute();

            return element;
        }

        /// <summary>
        /// In test mode the deletion runs inline; otherwise it is queued with Task.Run and this
        /// method returns before it finishes.
        /// </summary>
        public override void Delete(string key)
        {
            if (StiTestMode.IsEnabled)
            {
                DeleteInternal(key);
                return;
            }

            Task.Run(() => { DeleteInternal(key); });
        }

        private void DeleteInternal(string key)
        {
            // A missing version stops here, so none of the related stores are touched for unknown
            // keys.
            if (Get(key) == null)
                return;

            // The report manifest is read before it is deleted below, because its GroupKey is
            // needed to remove the page blocks; with no manifest, null is passed.
            var rm = StiReportManifests.Table.GetByVersionKey(key);
            PriviVel.DeleteQuery(this).Where("Key", key).Execute();
            StiReportPageBlocks.Table.DeleteAllByGroupKey(rm?.GroupKey);
            StiItemDataManifests.Table.Delete(key);
            StiItemFileManifests.Table.Delete(key);
            StiItems.Resource.Delete(key);
            StiReportBookmarks.Resource.Delete(key);
            StiReportManifests.Table.Delete(key);
            StiReportMetrics.Resource.Delete(key);
            StiReportPages.Table.DeleteAll(key);
        }

        public void DeleteLosts()
        {
            // The version list is fetched once, and the key projection is re-enumerated by each
            // Except below.
            var tKeys = from e in FetchAll() select e.Key;

            StiItems.Resource.FetchAll().Except(tKeys).ToList().ForEach((string key) => { StiItems.Resource.Delete(key); });

            // Page blocks are cleaned by their own routine rather than by comparison with version
            // keys.
            StiReportPageBlocks.Table.DeleteLosts();

            StiReportBookmarks.Resource.FetchAll().Except(tKeys).ToList().ForEach((string key) => { StiReportBookmarks.Resource.Delete(key); });
            StiReportManifests.Table.FetchAllKeys().Except(tKeys).ToList().ForEach((string key) => { StiReportManifests.Table.Delete(key); });
            StiReportMetrics.Resource.FetchAll().Except(tKeys).ToList().ForEach((string key) => { StiReportMetrics.Resource.Delete(key); });
            // Here keys are compared as item keys from the pages table, and each unmatched one has
            // all its pages deleted.
            StiReportPages.Table.FetchAllItemKeys().Except(tKeys).ToList().ForEach((string key) => { StiReportPages.Table.DeleteAll(key); });

        }

        #endregion

        #region Methods

        public override StiItemVersion Get(string key)
        {
            return PriviVel.SelectQuery(this).Where("Key", key).Get<StiItemVersion>();
        }

        /// <summary>
        /// The position is zero-based in insertion order, and all of the item's versions are loaded
        /// to find it; for example, with 3 versions, index 2 is the newest and index 3 gives null.
        /// </summary>
        public override StiItemVersion Get(string itemKey, int index)
        {
            if (index < 0)
                return null;

            var list = PriviVel.SelectQuery(this).Where("ItemKey", itemKey).OrderByAutoInc().FetchAll<StiItemVersion>();
            return list.Count > index ? list[index] : null;
        }

        public StiItemVersion Get(string itemKey, string versionKey)
        {
            // An empty version key means the item's newest version.
            return versionKey.IsEmptyKey() ? GetLast(itemKey) : Get(versionKey);
        }

        public override StiItemVersion GetLast(string itemKey)
        {
            return PriviVel.SelectQuery(this).Where("ItemKey", itemKey).OrderByDescAutoInc().Get<StiItemVersion>();
        }

        public override List<StiItemVersion> FetchAll(string itemKey)
        {
            return PriviVel.SelectQuery(this).Where("ItemKey", itemKey).OrderByAutoInc().FetchAll<StiItemVersion>();
        }

        public List<StiItemVersion> FetchAll()
        {
            return PriviVel.SelectQuery(this).OrderByAutoInc().FetchAll<StiItemVersion>();
        }

        public override int CountAll(string itemKey)
        {
            return PriviVel.SelectQuery(this).Where("ItemKey", itemKey).Count();
        }

        #endregion
    }
}
