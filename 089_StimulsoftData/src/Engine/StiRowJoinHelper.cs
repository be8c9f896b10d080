using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Data.Comparers;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Joins the rows of two tables into rows of the result schema, matching them by a link.
    /// The rows made are not added to the result table.
    /// </summary>
    public class StiRowJoinHelper
    {
        #region Properties
        public DataTable Result { get; }

        public DataTable Left { get; }

        public DataTable Right { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Inner keeps matched pairs; Left adds the unmatched left rows, Right the unmatched right
        /// rows, Full both; Cross pairs every left row with every right row. The link may point
        /// either way: the side naming the right table's TableName gives the right key columns.
        /// </summary>
        public IEnumerable<DataRow> JoinRows(StiDataJoinType joinType, StiDataLink link)
        {
            if (joinType == StiDataJoinType.Cross)
                return Left.AsEnumerable().SelectMany(l => Right.AsEnumerable().Select(r => Combine(l, r))).ToList();

            var rightIsChild = link.ChildTable == Right.TableName;
            var leftColumns = rightIsChild ? link.ParentColumns : link.ChildColumns;
            var rightColumns = rightIsChild ? link.ChildColumns : link.ParentColumns;

            var comparer = new StiArrayEqualityComparer();
            var rightRows = Right.AsEnumerable().ToLookup(r => GetKey(r, rightColumns), comparer);
            var matchedRight = new HashSet<DataRow>();
            var rows = new List<DataRow>();

            foreach (var leftRow in Left.AsEnumerable())
            {
                var matches = rightRows[GetKey(leftRow, leftColumns)].ToList();
                matches.ForEach(r => matchedRight.Add(r));

                if (matches.Count > 0 && joinType != StiDataJoinType.Right)
                    rows.AddRange(matches.Select(r => Combine(leftRow, r)));

                else if (matches.Count == 0 && (joinType == StiDataJoinType.Left || joinType == StiDataJoinType.Full))
                    rows.Add(Combine(leftRow, null));
            }

            if (joinType == StiDataJoinType.Right)
            {
                var leftRows = Left.AsEnumerable().ToLookup(r => GetKey(r, leftColumns), comparer);
                foreach (var rightRow in Right.AsEnumerable())
                {
                    var matches = leftRows[GetKey(rightRow, rightColumns)].ToList();
                    if (matches.Count > 0)
                        rows.AddRange(matches.Select(l => Combine(l, rightRow)));
                    else
                        rows.Add(Combine(null, rightRow));
                }
            }

            if (joinType == StiDataJoinType.Full)
                rows.AddRange(Right.AsEnumerable().Where(r => !matchedRight.Contains(r)).Select(r => Combine(null, r)));

            return rows;
        }

        private static object[] GetKey(DataRow row, string[] columns)
        {
            return columns.Select(c => row[c]).ToArray();
        }

        /// <summary>
        /// Copies the cells of both rows into a new row of the result schema, by column name; a
        /// right cell overwrites a left cell of the same name.
        /// </summary>
        private DataRow Combine(DataRow leftRow, DataRow rightRow)
        {
            var row = Result.NewRow();
            CopyCells(leftRow, Left, row);
            CopyCells(rightRow, Right, row);
            return row;
        }

        private void CopyCells(DataRow source, DataTable sourceTable, DataRow target)
        {
            if (source == null)
                return;

            foreach (DataColumn column in sourceTable.Columns)
            {
                if (Result.Columns.Contains(column.ColumnName))
                    target[column.ColumnName] = source[column];
            }
        }
        #endregion

        public StiRowJoinHelper(DataTable result, DataTable left, DataTable right)
        {
            this.Result = result;
            this.Left = left;
            this.Right = right;
        }
    }
}
