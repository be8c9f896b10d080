/*
 * Finds cached rendered snapshots of a report template. FetchAll lists the template's snapshot
 * items newest first. Find returns the newest one whose current-version manifest has the same
 * source state key and parameters. FindLast returns the newest snapshot's key whatever its
 * manifest holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiReportCacheWorker
    {
        public static StiReportSnapshotItem Find(string reportTemplateItemKey, string stateKey, List<StiReportParameter> parameters)
        {
            var snapshotItems = FetchAll(reportTemplateItemKey);

            foreach (var snapshotItem in snapshotItems)
            {
                var version = StiItemVersionExt.Get(snapshotItem.Key, null);
                if (version == null) continue;

                var reportManifest = StiReportManifests.Table.Get(version.Key);
                if (reportManifest != null && 
                    StiReportParameterHelper.Equals(reportManifest.Parameters, parameters) && 
                    reportManifest.SourceStateKey == stateKey)
                    return snapshotItem;
            }

            return null;
        }

        public static List<StiReportSnapshotItem> FetchAll(string reportTemplateItemKey, bool includeExpiried = false)
        {
            // includeExpiried is passed straight through as the last lookup flag; Find and
            // FindLast both rely on its default of false.
            return StiItems.Table.FetchAll(reportTemplateItemKey, null, null, true, false, includeExpiried)
                .Where(e => e is StiReportSnapshotItem)
                .Cast<StiReportSnapshotItem>()
                .OrderByDescending(e => e.Created)
                .ToList();
        }

        public static string FindLast(string reportTemplateItemKey)
        {
            // Returns null when the template has no snapshot items, since FirstOrDefault yields
            // null on an empty list.
            var snapshotItem = FetchAll(reportTemplateItemKey).FirstOrDefault();
            return snapshotItem?.Key;
        }
    }
}
