/*
 * Converts a data schema into a flat list of data element items: tables and views become table
 * items, queries and stored procedures become query items, and relations become relation items
 * that point at two of the elements built before them. Each schema collection that is null is
 * skipped. Relations are resolved by name against the list built so far, so they must come last. A
 * relation whose ends or columns cannot all be matched, or whose resolution throws, is left out
 * without any error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Data;
using Stimulsoft.Server;
using Stimulsoft.Server.Data.Objects;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    public static class StiDataSchemaExtensions
    {
        #region Methods
        /// <summary>
        /// Конвертирует схему данных в список элементов источника данных.
        /// </summary>
        /// <param name="dataSchema">Схема данных.</param>
        public static List<StiDataElementItem> ToDataElements(this StiDataSchema dataSchema)
        {
            // Elements are added in a fixed order (tables, views, queries, stored procedures, then
            // relations), and relation lookups take the first element with a matching name, so a
            // table shadows a view or query of the same name.
            var elements = new List<StiDataElementItem>();

            if (dataSchema.Tables != null)
            {
                // Each table becomes a table item whose name and source name are both the table
                // name; a table without a column list gets null Columns rather than an empty list.
                dataSchema.Tables.ForEach(table =>
                {
                    elements.Add(new StiDataTableItem
                    {
                        NameInSource = table.Name,
                        Name = table.Name,
                        Columns = table.Columns != null
                            ? table.Columns.Select(column => new StiDataColumn(column.Name, column.Name, column.Type)).ToList()
                            : null
                    });
                });
            }

            if (dataSchema.Views != null)
            {
                // Views are stored as the same table item type as tables, so nothing in the result
                // tells them apart.
                dataSchema.Views.ForEach(view =>
                {
                    elements.Add(new StiDataTableItem
                    {
                        NameInSource = view.Name,
                        Name = view.Name,
                        Columns = view.Columns != null
                            ? view.Columns.Select(column => new StiDataColumn(column.Name, column.Name, column.Type)).ToList()
                            : null
                    });
                });
            }

            if (dataSchema.Queries != null)
            {
                dataSchema.Queries.ForEach(query =>
                {
                    // Parameters are built from the query's own parameters, one per parameter with a
                    // null value.
                    elements.Add(new StiDataQueryItem
                    {
                        Query = query.Query,
                        Name = query.Name,
                        Type = StiQueryType.Query,
                        Columns = query.Columns != null
                            ? query.Columns.Select(column => new StiDataColumn(column.Name, column.Name, column.Type)).ToList()
                            : null,
                        Parameters = query.Parameters != null
                            ? query.Parameters.Select(parameter => new StiDataParameter(parameter.Name, parameter.Type, null)).ToList()
                            : null
                    });
                });
            }

            if (dataSchema.StoredProcedures != null)
            {
                // Stored procedures are built exactly like queries except for the query type set
                // on the item.
                dataSchema.StoredProcedures.ForEach(storedProcedure =>
                {
                    elements.Add(new StiDataQueryItem
                    {
                        Query = storedProcedure.Query,
                        Name = storedProcedure.Name,
                        Type = StiQueryType.StoredProcedure,
                        Columns = storedProcedure.Columns != null
                            ? storedProcedure.Columns.Select(column => new StiDataColumn(column.Name, column.Name, column.Type)).ToList()
                            : null,
                        Parameters = storedProcedure.Parameters != null
                            ? storedProcedure.Parameters.Select(parameter => new StiDataParameter(parameter.Name, parameter.Type, null)).ToList()
                            : null
                    });
                });
            }

            if (dataSchema.Relations != null)
            {
                // Relations are handled after all other elements so both of their ends can be
                // found in the list.
                dataSchema.Relations.ForEach(relation =>
                {
                    // Any exception while resolving one relation, for example a null column list
                    // on the relation, drops only that relation, and the loop moves on to the
                    // next.
                    try
                    {
                        var parentElementItem = elements.FirstOrDefault(element => element.Name == (relation as StiDataRelationSchema).ParentSourceName);
                        var childElementItem = elements.FirstOrDefault(element => element.Name == (relation as StiDataRelationSchema).ChildSourceName);
                        // This return leaves only the lambda for the current relation, so the
                        // remaining relations are still processed.
                        if (parentElementItem == null || childElementItem == null) return;

                        var parentElementColumns = new List<StiDataColumn>();
                        var childElementColumns = new List<StiDataColumn>();

                        foreach (var columnName in relation.ParentColumns)
                        {
                            var column = parentElementItem.Columns != null ? parentElementItem.Columns.FirstOrDefault(col => col.Name == columnName) : null;
                            // One unmatched column name drops the whole relation; an element with
                            // null Columns matches no name, so for such an element only a relation
                            // listing no columns survives.
                            if (column == null) return;
                            parentElementColumns.Add(column);
                        }

                        foreach (var columnName in relation.ChildColumns)
                        {
                            var column = childElementItem.Columns != null ? childElementItem.Columns.FirstOrDefault(col => col.Name == columnName) : null;
                            if (column == null) return;
                            childElementColumns.Add(column);
                        }

                        // For example, a relation "FK" with parent "Orders" on ["CustomerId"] and
                        // child "Customers" on ["Id"] yields an item whose table keys are the Keys
                        // of those two elements and whose column lists are ["CustomerId"] and
                        // ["Id"].
                        elements.Add(new StiDataRelationItem
                        {
                            Name = relation.Name,
                            NameInSource = relation.Name,
                            ParentTableKey = parentElementItem.Key,
                            ChildTableKey = childElementItem.Key,
                            ParentColumns = parentElementColumns.Select(c => c.Name).ToList(),
                            ChildColumns = childElementColumns.Select(c => c.Name).ToList()
                        });
                    }
                    catch { }
                });
            }

            return elements;
        }
        #endregion
    }
}
