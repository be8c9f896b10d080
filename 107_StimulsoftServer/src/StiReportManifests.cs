/*
 * Stores report manifests in "Report-Manifests" under item version keys, so a manifest is found by
 * first resolving a version through StiItemVersions. Get uses the given version when versionKey is
 * a valid key, and otherwise the item's last version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportManifests : StiTable<StiReportManifest>
    {
        static StiReportManifests table;
        public static StiReportManifests Table
        {
            get
            {
                return table ?? (table = new StiReportManifests());
            }
        }

        public override string Name {
            get {
                return "Report-Manifests";
            }
        }

        public List<StiReportManifest> FetchAll()
        {
            return PriviVel.SelectQuery(this).FetchAll<StiReportManifest>();
        }

        /// <summary>
        /// Loads the full rows and keeps only their keys.
        /// </summary>
        public List<string> FetchAllKeys()
        {
            return PriviVel.SelectQuery(this).FetchAll<StiReportManifest>().Select(m => m.Key).ToList();
        }

        /// <summary>
        /// True only when more than one manifest shares the group key: a count of 1 gives false and
        /// a count of 2 gives true.
        /// </summary>
        public bool ExistsOther(string groupKey)
        {
            return CountByGroupKey(groupKey) > 1;
        }

        public int CountByGroupKey(string groupKey)
        {
            return PriviVel.SelectQuery(this).
                Where("GroupKey", Op.Equal, groupKey).
                Count();
        }

        public StiReportManifest Get(string itemKey, string versionKey)
        {
            if (!StiKeyHelper.IsKey(versionKey))
                return GetByItemKey(itemKey);

            return GetByVersionKey(versionKey);
        }

        /// <summary>
        /// Returns null for an empty key or an unknown version. Otherwise it returns the manifest
        /// stored under that version's key.
        /// </summary>
        public StiReportManifest GetByVersionKey(string versionKey)
        {
            if (StiKeyHelper.IsEmptyKey(versionKey))
                return null;

            var version = StiItemVersions.Table.Get(versionKey);
            if (version == null)
                return null;

            return Get(version.Key);
        }

        public StiReportManifest GetByItemKey(string itemKey)
        {
            if (StiKeyHelper.IsEmptyKey(itemKey))
                return null;

            var version = StiItemVersions.Table.GetLast(itemKey);
            if (version == null)
                return null;

            return Get(version.Key);
        }
    }
}
