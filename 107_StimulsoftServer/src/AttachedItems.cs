/*
 * Picks the attached items that can feed data and expands them into a flat, name-sorted list of
 * data elements. Do wraps the list in a ToClass. DataSourceItems filters it. DataElementItems then
 * turns each data source into its data elements. If a source has no stored elements, they are
 * built from the schema read through the source's connection helper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    class AttachedItems
    {
        internal static ToClass Do(List<StiItem> attachedItems)
        {
            return new ToClass(attachedItems);
        }

        internal class ToClass
        {
            private List<StiItem> attachedItems;

            /// <summary>
            /// Returns null only when no list was given; otherwise it returns a new list in input
            /// order, and items of any other type are dropped.
            /// </summary>
            internal List<StiItem> DataSourceItems()
            {
                if (attachedItems == null)
                    return null;

                var result = new List<StiItem>();
                foreach(var item in attachedItems)
                {
                    if (item is StiDataSourceItem)
                    {
                        result.Add(item);
                        continue;
                    }
                    if (item is StiDataElementItem)
                    {
                        result.Add(item);
                        continue;
                    }
                    // File items count only when their IsDataSource flag is set.
                    if (item is StiFileItem && (item as StiFileItem).IsDataSource)                     
                        result.Add(item);
                }
                return result;
            }

            /// <summary>
            /// Elements are gathered in a hashtable keyed by Key. An element that is both attached
            /// directly and fetched for its source therefore appears once, and the last one written
            /// wins.
            /// </summary>
            internal List<StiItem> DataElementItems()
            {
                var dataSourceItems = this.DataSourceItems();
                var elements = new Hashtable();

                if (dataSourceItems != null)
                {
                    var workspaceKey = dataSourceItems.Select(i => i.WorkspaceKey).FirstOrDefault();
                }
                // A null source list gives an empty result here, not null.
                foreach (var dataSourceItem in dataSourceItems ?? new List<StiItem>())
                {
                    if (dataSourceItem is StiDataElementItem)
                    {
                        elements[dataSourceItem.Key] = dataSourceItem as StiDataElementItem;
                        continue;
                    }

                    // Take all Data Elements for the Data Source.
                    var dataElements = StiItems.Table.FetchAll(dataSourceItem.Key, dataSourceItem.WorkspaceKey)
                        .Where(e => e is StiDataElementItem).Cast<StiDataElementItem>().ToList();

                    // If there is no Data Elements, maybe it need to create automatically.
                    if (dataElements.Count == 0)
                    {
                        // These schema-built elements get the source's key as FolderKey and its
                        // workspace key, but this method does not save them.
                        var dictionary = StiDataSourceConnectionHelper.GetDataSourceHelper(dataSourceItem).RetrieveSchema();
                        if (dictionary != null)
                        {
                            dataElements = dictionary.ToDataElements();
                            dataElements.ForEach(item =>
                            {
                                item.FolderKey = dataSourceItem.Key;
                                item.WorkspaceKey = dataSourceItem.WorkspaceKey;
                            });
                        }
                    }

                    foreach (var element in dataElements)
                    {
                        elements[element.Key] = element;
                    }
                }

                // Hashtable order is arbitrary, so sorting by Name fixes the output; for example
                // "Orders" and "Customers" come back as Customers, Orders.
                return elements.Values.Cast<StiItem>().OrderBy(item => item.Name).ToList();
            }

            internal ToClass(List<StiItem> attachedItems)
            {
                this.attachedItems = attachedItems;
            }
        }
    }
}
