/*
 * Pairs column names from a left and a right table; the names at the same index in LeftColumns and
 * RightColumns are matched against each other.
 */
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Data
{
    public class XRelation
    {
        public XRelation(string leftColumn, string rightColumn)
        {
            this.LeftColumns = new string[] { leftColumn };
            this.RightColumns = new string[] { rightColumn };
        }

        public XRelation(DataRelation relation)
        {
            // Parent columns become the left side and child columns the right side, keeping their
            // order.
            this.LeftColumns = relation.ParentColumns.Select(c => c.ColumnName).ToArray();
            this.RightColumns = relation.ChildColumns.Select(c => c.ColumnName).ToArray();
        }

        /// <summary>
        /// Relates a column to the same-named column on the other side.
        /// </summary>
        public XRelation(DataColumn column) : this(column, column)
        {
        }

        public XRelation(DataColumn leftColumn, DataColumn rightColumn)
        {
            this.LeftColumns = new string[] { leftColumn.ColumnName }.ToArray();
            this.RightColumns = new string[] { rightColumn.ColumnName }.ToArray();
        }

        public string[] LeftColumns { get; set; }

        public string[] RightColumns { get; set; }
    }
}
