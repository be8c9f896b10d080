/*
 * Builds, for one workspace, a reverse index from each used key to the items and users that use
 * it, and answers lookups from that index. Get is the only way to create an instance. It walks
 * every item in the workspace and every user fetched for it, and appends each one to the list
 * under every key its GetUsed returns. UsedBy then reads the index and can add the usage of a
 * folder's descendants.
 */
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server
{
    internal class StiUsedItemExt
    {
        /// <summary>
        /// Maps a used key to a List&lt;StiKeyObject&gt;. A key listed twice by one object's
        /// GetUsed adds that object to the list twice.
        /// </summary>
        private Hashtable elementsHash = new Hashtable();

        private StiUsedItemExt()
        {

        }

        /// <summary>
        /// Returns a copy of the stored list, so appending child results leaves the cached list as
        /// it is. With includeChilds, usage of every descendant of a folder is added recursively.
        /// </summary>
        internal List<StiKeyObject> UsedBy(string itemKey, bool includeChilds = false)
        {
            var usedItems = elementsHash[itemKey] as List<StiKeyObject>;
            // An absent entry gives a new list, never null.
            usedItems = usedItems == null ? new List<StiKeyObject>() : new List<StiKeyObject>(usedItems);

            // Child usage is added only when the stored item is a folder; for any other item just
            // its direct users are returned.
            if (includeChilds && StiItems.Table.Get(itemKey) is IStiFolder)
            { 
                StiItems.Table.FetchAllWithChilds(itemKey).ForEach(childItem =>
                {
                    usedItems.AddRange(UsedBy(childItem.Key, true));
                });
            }
            return usedItems;
        }

        internal static StiUsedItemExt Get(string workspaceKey)
        {
            var usedItemContainer = new StiUsedItemExt();

            StiItems.Table.FetchAllInWorkspace(workspaceKey).ForEach(item =>
            {
                item.GetUsed().ForEach(usedKey =>
                {
                    if (usedKey == null) return;

                    var usedItems = usedItemContainer.elementsHash[usedKey] as List<StiKeyObject>;
                    if (usedItems == null)
                    {
                        usedItems = new List<StiKeyObject>();
                        usedItemContainer.elementsHash[usedKey] = usedItems;
                    }

                    usedItems.Add(item);

                });
            });

            StiUsers.Table.FetchAll(workspaceKey).ForEach(user =>
            {
                user.GetUsed().ForEach(usedKey =>
                {
                    var usedItems = usedItemContainer.elementsHash[usedKey] as List<StiKeyObject>;
                    if (usedItems == null)
                    {
                        usedItems = new List<StiKeyObject>();
                        usedItemContainer.elementsHash[usedKey] = usedItems;
                    }

                    usedItems.Add(user);

                });
            });
            return usedItemContainer;
        }
    }
}
