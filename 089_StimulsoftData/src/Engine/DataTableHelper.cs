/*
 * Reshapes ADO.NET tables: one method prefixes each column name with its table's name, and the
 * other places two tables side by side in a new table, pairing rows by position.
 */
using System.Data;
using System.Linq;

namespace Stimulsoft.Data.Engine
{
    public static class DataTableHelper
    {
        /// <summary>
        /// Renames in place and returns the same instance. A column already starting with the
        /// prefix is skipped, so for table Orders, Id becomes Orders.Id once and repeat calls leave
        /// it unchanged.
        /// </summary>
        public static DataTable AddTableNameToColumnNames(DataTable table)
        {
            var tableName = $"{table.TableName}.";

            foreach (DataColumn col in table.Columns)
            {
                if (!col.ColumnName.StartsWith(tableName))
                    col.ColumnName = $"{tableName}{col.ColumnName}";
            }

            return table;
        }

        public static DataTable Merge(DataTable table1, DataTable table2)
        {
            var mergedTable = new DataTable();

            foreach (DataColumn c in table1.Columns)
            {
                mergedTable.Columns.Add(new DataColumn(c.ColumnName, c.DataType));
            }

            // Only name and type are copied, and a name present in both inputs makes Add throw.
            foreach (DataColumn c in table2.Columns)
            {
                mergedTable.Columns.Add(new DataColumn(c.ColumnName, c.DataType));
            }

            // The row count is the larger of the two. With 3 and 1 rows, the second and third rows
            // keep DBNull in table2's columns, which sit after table1's by offset.
            for (var i = 0; i < global::System.Math.Max(table1.Rows.Count, table2.Rows.Count); i++)
            {
                var resultRow = mergedTable.NewRow();

                if (i < table1.Rows.Count)
                {
                    for (var j = 0; j < table1.Columns.Count; j++)
                    {
                        resultRow[j] = table1.Rows[i][j];
                    }
                }

                if (i < table2.Rows.Count)
                {
                    for (var j = 0; j < table2.Columns.Count; j++)
                    {
                        resultRow[table1.Columns.Count + j] = table2.Rows[i][j];
                    }
                }

                mergedTable.Rows.Add(resultRow);
            }

            return mergedTable;
        }
    }
}
