using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Data
{
    #region XTableJoinHelper
    /// <summary>
    /// Joins tables into one table. Each next table is joined to the tables before it by a relation of their
    /// DataSet, or else by the columns with the same names; tables with neither are cross-joined.
    /// A column of a later table whose name is already taken is left out.
    /// </summary>
    public static class XTableJoinHelper
    {
        public static DataTable JoinInTables(List<DataTable> tables, XDataJoinType joinType)
        {
            if (tables == null || tables.Count == 0)
                return new DataTable();

            var result = tables[0].Copy();
            RemoveConstraints(result);
            var joined = new List<DataTable> { tables[0] };

            foreach (var table in tables.Skip(1))
            {
                result = JoinTables(result, table, GetRelation(joined, result, table), joinType);
                joined.Add(table);
            }

            return result;
        }

        /// <summary>
        /// Returns the relation between the joined tables and the next table: a relation of their DataSet
        /// (either direction), else the columns with the same names; null when there is none.
        /// </summary>
        private static XRelation GetRelation(List<DataTable> joined, DataTable result, DataTable table)
        {
            foreach (var joinedTable in joined)
            {
                var dataSet = joinedTable.DataSet;
                if (dataSet == null || dataSet != table.DataSet) continue;

                foreach (DataRelation relation in dataSet.Relations)
                {
                    if (relation.ParentTable == joinedTable && relation.ChildTable == table)
                        return new XRelation(relation);

                    if (relation.ChildTable == joinedTable && relation.ParentTable == table)
                    {
                        return new XRelation(relation.ChildColumns[0], relation.ParentColumns[0])
                        {
                            LeftColumns = relation.ChildColumns.Select(c => c.ColumnName).ToArray(),
                            RightColumns = relation.ParentColumns.Select(c => c.ColumnName).ToArray()
                        };
                    }
                }
            }

            var commonColumns = table.Columns.Cast<DataColumn>()
                .Where(c => result.Columns.Contains(c.ColumnName))
                .Select(c => c.ColumnName)
                .ToArray();

            return commonColumns.Length == 0 ? null : new XRelation(commonColumns[0], commonColumns[0])
            {
                LeftColumns = commonColumns,
                RightColumns = commonColumns
            };
        }

        /// <summary>
        /// Joins the right table to the left one over the relation (a cross join without a relation).
        /// </summary>
        private static DataTable JoinTables(DataTable left, DataTable right, XRelation relation, XDataJoinType joinType)
        {
            var result = left.Clone();
            RemoveConstraints(result);
            var rightColumns = right.Columns.Cast<DataColumn>().Where(c => !result.Columns.Contains(c.ColumnName)).ToList();
            foreach (var column in rightColumns)
                result.Columns.Add(column.ColumnName, column.DataType);

            var rightRows = right.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();

            result.BeginLoadData();

            if (relation == null || joinType == XDataJoinType.Cross)
            {
                foreach (DataRow leftRow in left.Rows)
                {
                    foreach (var rightRow in rightRows)
                        AddRow(result, leftRow, rightRow, rightColumns);
                }
            }
            else
            {
                var lookup = rightRows.ToLookup(r => relation.RightColumns.Select(c => r[c]).ToArray(), new XArrayEqualityComparer());
                var matchedRight = new HashSet<DataRow>();

                foreach (DataRow leftRow in left.Rows)
                {
                    var key = relation.LeftColumns.Select(c => leftRow[c]).ToArray();
                    var matches = key.Any(v => v == null || v is DBNull) ? Enumerable.Empty<DataRow>() : lookup[key];

                    var found = false;
                    foreach (var rightRow in matches)
                    {
                        AddRow(result, leftRow, rightRow, rightColumns);
                        matchedRight.Add(rightRow);
                        found = true;
                    }

                    if (!found && (joinType == XDataJoinType.Left || joinType == XDataJoinType.Full))
                        AddRow(result, leftRow, null, rightColumns);
                }

                if (joinType == XDataJoinType.Right || joinType == XDataJoinType.Full)
                {
                    foreach (var rightRow in rightRows.Where(r => !matchedRight.Contains(r)))
                        AddRow(result, null, rightRow, rightColumns, relation);
                }
            }

            result.EndLoadData();
            return result;
        }

        /// <summary>
        /// Removes the keys and constraints which a copied table takes over: joined rows repeat the values of keys.
        /// </summary>
        private static void RemoveConstraints(DataTable table)
        {
            table.PrimaryKey = new DataColumn[0];
            table.Constraints.Clear();
        }

        private static void AddRow(DataTable result, DataRow leftRow, DataRow rightRow, List<DataColumn> rightColumns, XRelation relation = null)
        {
            var values = new object[result.Columns.Count];
            var leftCount = result.Columns.Count - rightColumns.Count;

            for (var index = 0; index < leftCount; index++)
                values[index] = leftRow != null ? leftRow[index] : DBNull.Value;

            for (var index = 0; index < rightColumns.Count; index++)
                values[leftCount + index] = rightRow != null ? rightRow[rightColumns[index].ColumnName] : DBNull.Value;

            // A right row without a left row still gives the values of the key columns on the left side.
            if (leftRow == null && rightRow != null && relation != null)
            {
                for (var index = 0; index < relation.LeftColumns.Length; index++)
                {
                    var column = result.Columns[relation.LeftColumns[index]];
                    if (column != null)
                        values[column.Ordinal] = rightRow[relation.RightColumns[index]];
                }
            }

            result.Rows.Add(values);
        }
    }
    #endregion
}
