using System.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Finds a data snapshot that a data item already made for the same table and query while the item (and its file,
    /// for file sources) kept the same state: the manifest of the snapshot's version records what produced it.
    /// </summary>
    internal static class StiDataCacheWorker
    {
        public static StiDataSnapshotItem Find(StiItem item, StiFileItem fileItem, string tableName, string query)
        {
            var stateItem = item as IStiStateKey;
            if (stateItem == null) return null;

            var snapshotItems = StiItems.Table.FetchAll(item.Key, null, null, true, false, false)
                .OfType<StiDataSnapshotItem>();

            foreach (var snapshotItem in snapshotItems)
            {
                var version = StiItemVersionExt.Get(snapshotItem.Key, null);
                if (version == null) continue;

                var manifest = StiItemDataManifests.Table.Get(version.Key);
                if (manifest != null &&
                    manifest.SourceStateKey == stateItem.StateKey &&
                    manifest.SourceStateKey2 == fileItem?.StateKey &&
                    manifest.TableName == tableName &&
                    manifest.Query == query)
                    return snapshotItem;
            }

            return null;
        }
    }
}
