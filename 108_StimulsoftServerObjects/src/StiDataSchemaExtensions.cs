/*
 * Flattens a data schema into one list of data elements: tables and views become table items,
 * queries and stored procedures become query items, and relations become relation items that point
 * at two items already in the list. The list keeps the order tables, views, queries, stored
 * procedures, relations. Relations go last because each one looks up its parent and child by name
 * among the items added before it, and every relation column must match a column of that item. A
 * relation whose item or column can't be found is left out, and an exception while building one is
 * caught so the rest still convert.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiDataSchemaExtensions
    {
        /// <summary>
        /// dataSchema must not be null, since its collections are read without a check; when every
        /// collection is null the result is an empty list.
        /// </summary>
        public static List<StiDataElementItem> ToDataElements(this StiDataSchema dataSchema)
        {
            var elements = new List<StiDataElementItem>();

            if (dataSchema.Tables != null)
                dataSchema.Tables.ForEach(table =>
                {
                    // Name and NameInSource both take the table name. A table with null Columns
                    // keeps null rather than an empty list, so any relation naming one of its
                    // columns is later dropped.
                    elements.Add(new StiDataTableItem
                    {
                        NameInSource = table.Name,
                        Name = table.Name,
                        Columns = table.Columns != null ?
                            table.Columns.Select(column => new StiDataColumn(
                            column.Name,
                            column.Name,
                            column.Type)).ToList() : null
                    });
                });

            if (dataSchema.Views != null)
                dataSchema.Views.ForEach(view =>
                {
                    // Views become the same item type as tables, so later relation lookups can't
                    // tell them apart, and a view and a table with the same name both stay in the
                    // list.
                    elements.Add(new StiDataTableItem
                    {
                        NameInSource = view.Name,
                        Name = view.Name,
                        Columns = view.Columns != null ?
                            view.Columns.Select(column => new StiDataColumn(
                            column.Name,
                            column.Name,
                            column.Type)).ToList() : null
                    });
                });

            // The query text is copied as is and NameInSource is not set, unlike tables and views.
            if (dataSchema.Queries != null)
                dataSchema.Queries.ForEach(query =>
                {
                    // A schema holds no query parameters, and result columns are none, so the
                    // item gets no parameters.
                    elements.Add(new StiDataQueryItem
                    {
                        Query = query.Query,
                        Name = query.Name,
                        Type = StiQueryType.Query,
                        Columns = query.Columns != null ?
                            query.Columns.Select(column => new StiDataColumn(
                            column.Name,
                            column.Name,
                            column.Type)).ToList() : null
                    });
                });

            if (dataSchema.StoredProcedures != null)
                dataSchema.StoredProcedures.ForEach(storedProcedure =>
                {
                    // Stored procedures differ from queries here only in Type.
                    elements.Add(new StiDataQueryItem
                    {
                        Query = storedProcedure.Query,
                        Name = storedProcedure.Name,
                        Type = StiQueryType.StoredProcedure,
                        Columns = storedProcedure.Columns != null ?
                            storedProcedure.Columns.Select(column => new StiDataColumn(
                            column.Name,
                            column.Name,
                            column.Type)).ToList() : null
                    });
                });

            // Relations run last so both ends can be found among the items already added.
            if (dataSchema.Relations != null)
                dataSchema.Relations.ForEach(relation =>
                {
                    try
                    {
                        // FirstOrDefault takes the first match in list order, so a table hides a
                        // view, query or stored procedure of the same name, and relation items
                        // added earlier in this loop can match too.
                        var parent = elements.FirstOrDefault(element => element.Name == relation.ParentSourceName);
                        var child = elements.FirstOrDefault(element => element.Name == relation.ChildSourceName);

                        // The return leaves only this lambda, so ForEach goes on to the next
                        // relation.
                        if (parent == null || child == null)
                            return;

                        var parentColumns = new List<StiDataColumn>();
                        var childColumns = new List<StiDataColumn>();

                        // Example: ParentColumns ["Id"] against a table with columns Id and Name
                        // resolves to Id; if any listed name is missing the whole relation is
                        // dropped. A null ParentColumns throws here and the catch drops it too.
                        foreach (var columnName in relation.ParentColumns)
                        {
                            var col = parent.Columns != null ? parent.Columns.FirstOrDefault(c => c.Name == columnName) : null;
                            if (col == null) return;
                            parentColumns.Add(col);
                        }

                        foreach (var columnName in relation.ChildColumns)
                        {
                            var col = child.Columns != null ? child.Columns.FirstOrDefault(c => c.Name == columnName) : null;
                            if (col == null) return;
                            childColumns.Add(col);
                        }

                        // The relation refers to its ends by the items' Key values, not by their
                        // names.
                        elements.Add(new StiDataRelationItem
                        {
                            Name = relation.Name,
                            NameInSource = relation.Name,
                            ParentTableKey = parent.Key,
                            ChildTableKey = child.Key,
                            ParentColumns = parentColumns.Select(c => c.Name).ToList(),
                            ChildColumns = childColumns.Select(c => c.Name).ToList()
                        });
                    }
                    catch
                    {
                    }
                });

            return elements;
        }
    }
}
