/*
 * Looks up files already produced from a report snapshot, so a request with the same state,
 * parameters and export settings can reuse an existing file. FetchAll pulls the snapshot's child
 * items, keeps file items of one file type and orders them newest first. Find walks that list and
 * compares each item's current-version manifest against the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiFileCacheWorker
    {
        public static StiFileItem Find(string reportSnapshotItemKey, string stateKey, StiFileType fileType, StiExportSet exportSet, List<StiReportParameter> parameters = null)
        {
            var fileItems = FetchAll(reportSnapshotItemKey, fileType);

            // Because FetchAll sorts by Created descending, the first match returned is the newest
            // matching file; items without a version or manifest are skipped, and null means no
            // cached file fits.
            foreach (var fileItem in fileItems)
            {
                var version = StiItemVersionExt.Get(fileItem.Key, null);
                if (version == null) continue;

                var fileManifest = StiItemFileManifests.Table.Get(version.Key);
                if (fileManifest != null && 
                    StiReportParameterHelper.Equals(fileManifest.Parameters, parameters) && 
                    fileManifest.SourceStateKey == stateKey && 
                    StiExportSet.Equals(fileManifest.ExportSet, exportSet))
                    return fileItem;
            }

            return null;
        }

        public static List<StiFileItem> FetchAll(string reportSnapshotItemKey, StiFileType fileType)
        {
            return StiItems.Table.FetchAll(reportSnapshotItemKey, null, null, true, false, false)
                .Where(e => e is StiFileItem)
                .Cast<StiFileItem>()
                .Where(e => e.FileType == fileType)
                .OrderByDescending(e => e.Created)
                .ToList();
        }
    }
}
