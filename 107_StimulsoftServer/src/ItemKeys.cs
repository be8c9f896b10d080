/*
 * Wraps a list of item keys so callers can write ItemKeys.Do(keys).Items() or .WorkspaceKey. Each
 * key is resolved through StiItems.Table on every call, with nothing cached, and the List overload
 * keeps the caller's list instead of a copy.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class ItemKeys
    {
        internal static ToClass Do(List<string> itemKeys)
        {
            return new ToClass(itemKeys);
        }

        internal static ToClass Do(string[] itemKeys)
        {
            // ToList copies the array, so later changes to the array are not seen here; a null
            // array throws inside ToList before Items can return null.
            return new ToClass(itemKeys.ToList());
        }

        internal class ToClass
        {
            private List<string> itemKeys;

            internal List<StiItem> Items()
            {
                if (itemKeys == null)
                    return null;

                var items = new List<StiItem>();

                // The first empty or unknown key aborts the whole call with StiServerException, so
                // the result is either every item in key order or nothing.
                foreach (var key in itemKeys)
                {
                    if (StiKeyHelper.IsEmptyKey(key))
                        throw new StiServerException(StiNotice.IsNotSpecified("Item.Key"));

                    var item = StiItems.Table.Get(key);

                    if (item == null)
                        throw new StiServerException(StiNotice.IsNotFound("Item"));

                    items.Add(item);
                }

                return items;
            }

            /// <summary>
            /// Returns workspace key for first found item in list.
            /// </summary>
            internal string WorkspaceKey
            {
                get
                {
                    if (itemKeys == null || itemKeys.Count == 0)
                        return null;

                    // Unlike Items, this loop skips unknown keys silently and does not test for
                    // empty keys.
                    foreach (var key in itemKeys)
                    {
                        var item = StiItems.Table.Get(key);

                        if (item != null)
                            return item.WorkspaceKey;
                    }

                    return null;
                }
            }

            internal ToClass(List<string> itemKeys)
            {
                this.itemKeys = itemKeys;
            }
        }
    }
}
