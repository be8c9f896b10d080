/*
 * Deletes items given by key or as objects. The keys are resolved to items, with their descendants
 * when asked, and queued scheduler tasks are removed for scheduler items. The items are then
 * deleted through the items table, recycle-bin moves are logged in the background, and the
 * workspace is signalled. Failures found here or by the table come back as a StiDeleteItemResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemSignals;

namespace Stimulsoft.Server
{
    internal static class StiItemDeleteExt
    {
        internal static StiDeleteItemResult Delete(this List<string> itemKeys,
            bool allowSkipUndeletable,
            bool allowMoveToRecycleBin,
            bool allowFetchChilds,
            string userKey,
            StiProgressDelegate progress = null)
        {
            if (itemKeys == null || itemKeys.Count == 0)
                return StiDeleteItemResult.MakeWrong(StiNotice.IsNotSpecified("ItemKeys"));

            // When allowFetchChilds is false only the listed items are loaded; when true the
            // children are fetched here. The call passes false so they are not fetched twice.
            var items = !allowFetchChilds
                ? itemKeys.AsParallel().Select(itemKey => StiItems.Table.Get(itemKey, true, false)).Where(item => item != null).ToList()
                : itemKeys.AsParallel().SelectMany(itemKey => StiItems.Table.FetchAllWithChilds(itemKey, true, true, true)).ToList();
            return Delete(items, allowSkipUndeletable, allowMoveToRecycleBin, false, userKey, progress);
        }

        internal static StiDeleteItemResult Delete(this List<StiItem> items,
            bool allowSkipUndeletable,
            bool allowMoveToRecycleBin,
            bool allowFetchChilds,
            string userKey,
            StiProgressDelegate progress = null)
        {
            if (items == null || items.Count == 0)
                return StiDeleteItemResult.MakeWrong(StiNotice.IsNotSpecified("Items"));

            if (allowFetchChilds)
            {
                // Each item is replaced by itself plus its children, as returned by
                // FetchAllWithChilds; AsParallel without AsOrdered does not keep the input order.
                items = items.AsParallel().SelectMany(item => StiItems.Table.FetchAllWithChilds(item.Key, true, true, true)).ToList();
            }

            //remove scheduler tasks from scheduler queue
            foreach (var item in items.Where(i => i is StiSchedulerItem))
                StiTaskManifestExt.RemoveAllSchedulerQueueTask(item.Key);

            // Scheduler tasks are removed before the delete runs. The table's result supplies the
            // changed folders, the deleted keys, the items moved to the bin and the workspace key
            // used below.
            var result = StiItems.Table.Delete(items, allowSkipUndeletable, allowMoveToRecycleBin, false, progress);
            if (!result.ResultSuccess)
                return result;
            if (result.MovedToRecycleBinItems != null)
            {
                // Logging runs on a background task that is not awaited, so this method returns
                // before the log entries exist and a logging exception does not reach this caller.
                Task.Run(() =>
                {
                    //Logging
                    result.MovedToRecycleBinItems.ForEach(item => StiItemLogExt.AddLog(item, StiCommandIdent.Delete, userKey));
                });
            }
            //Updated, Deleted
            var signals = new List<StiSignal>();
            if (result.ChangedFolders != null && result.ChangedFolders.Count > 0)
            {
                signals.Add(new Update() { Items = result.ChangedFolders, OwnerUserKey = userKey, UserKey = userKey });
            }
            if (result.DeletedItems != null && result.DeletedItems.Count > 0)
            {
                signals.Add(new Delete() { MovedToRecycleBin = allowMoveToRecycleBin, ItemKeys = result.DeletedItems, OwnerUserKey = userKey, UserKey = userKey });
            }
            // Both signals go to the workspace in one call, and the list is empty when neither
            // folders nor items were reported.
            StiSignalWorker.SendToWorkspace(result.WorkspaceKey, signals);

            // The returned result keeps only the workspace key; the lists of changed and deleted
            // items are not handed back.
            return StiDeleteItemResult.MakeFine(result.WorkspaceKey);
        }
    }
}
