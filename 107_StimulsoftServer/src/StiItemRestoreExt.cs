/*
 * Restores items, given by key or as objects, through the items table. It logs each restored item
 * for the user, then sends the workspace an Update signal for the updated items and a New signal
 * for the restored ones.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemSignals;

namespace Stimulsoft.Server
{
    internal static class StiItemRestoreExt
    {
        /// <summary>
        /// Same rule as delete: when allowFetchChilds is true, children are fetched here; the list
        /// overload is then told not to fetch them again.
        /// </summary>
        internal static StiRestoreItemResult Restore(this List<string> itemKeys,
            bool allowFetchChilds,
            string userKey,
            StiProgressDelegate progress = null)
        {
            if (itemKeys == null || itemKeys.Count == 0)
            {
                return StiRestoreItemResult.MakeWrong(StiNotice.IsNotSpecified("ItemKeys"));
            }

            // In the non-recursive path, keys that resolve to no item are dropped; if none are
            // left, the list overload fails with IsNotSpecified("Items").
            var items = !allowFetchChilds
                ? itemKeys.AsParallel().Select(itemKey => StiItems.Table.Get(itemKey, true, false)).Where(item => item != null).ToList()
                : itemKeys.AsParallel().SelectMany(itemKey => StiItems.Table.FetchAllWithChilds(itemKey, true, true, true)).ToList();
            return Restore(items, false, userKey, progress);
        }

        internal static StiRestoreItemResult Restore(this List<StiItem> items, bool allowFetchChilds, string userKey, StiProgressDelegate progress = null)
        {
            if (items == null || items.Count == 0)
                return StiRestoreItemResult.MakeWrong(StiNotice.IsNotSpecified("Items"));

            var result = StiItems.Table.Restore(items, false, progress);
            if (!result.ResultSuccess)
                return result;
            // Unlike delete, logging runs inline, once per restored item, before the signals are
            // sent.
            result.RestoredItems?.ForEach(item => StiItemLogExt.AddLog(item, StiCommandIdent.Restore, userKey));
            //Updated, Renamed
            var signals = new List<StiSignal>();
            if (result.UpdatedItems.Count > 0)
            {
                signals.Add(new Update() { Items = result.UpdatedItems, OwnerUserKey = userKey, UserKey = userKey });
            }
            if (result.RestoredItems.Count > 0)
            {
                // Restored items go out as a New signal, not as an Update.
                signals.Add(new New() { Items = result.RestoredItems, OwnerUserKey = userKey, UserKey = userKey });
            }
            StiSignalWorker.SendToWorkspace(result.WorkspaceKey, signals);

            return StiRestoreItemResult.MakeFine(result.WorkspaceKey);
        }
    }
}
