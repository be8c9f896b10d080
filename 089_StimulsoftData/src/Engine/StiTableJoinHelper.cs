/*
 * Folds tables into one, left to right: each next table is left-joined on a relation found among
 * the links, or else placed beside the running result by row position.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Data.Engine
{
    public static class StiTableJoinHelper
    {
        public static DataTable JoinTables(IEnumerable<DataTable> tables, List<StiDataLink> links)
        {
            // No tables gives null, and a single table is returned as the same instance.
            if (!tables.Any())
                return null;

            if (tables.Count() == 1)
            {
                return tables.FirstOrDefault();
            }

            // Union of columns by name, where the first occurrence's type wins. It only serves as
            // the row joiner's target schema.
            var result = new DataTable();
            foreach (var tb in tables)
            {
                foreach (DataColumn col in tb.Columns)
                {
                    if (!result.Columns.Contains(col.ColumnName))
                    {
                        result.Columns.Add(new DataColumn(col.ColumnName, col.DataType));
                    }
                }
            }

            //initial value of result set using first table
            var resultTable = tables.FirstOrDefault();
            tables = tables.Skip(1);

            var processTables = new List<DataTable> {resultTable};

            foreach (var table in tables)
            {
                var link = StiDataLinkExt.GetRelation(processTables, resultTable, table, links);

                if (link != null)
                {
                    //with relation found
                    var joinedRows = new StiRowJoinHelper(result, resultTable, table).JoinRows(StiDataJoinType.Left, link);
                    // An empty join leaves a table with no columns, so a later merge keeps only
                    // the next table's columns.
                    resultTable = joinedRows.Any() ? joinedRows.CopyToDataTable() : new DataTable();
                }
                else
                {
                    resultTable = DataTableHelper.Merge(resultTable, table);
                }

                processTables.Add(table);
            }

            return resultTable;
        }
    }
}
