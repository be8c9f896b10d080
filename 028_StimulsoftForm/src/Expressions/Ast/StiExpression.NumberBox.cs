/*
 * Defines expression nodes for reading number-box tables: a column picked from a table by index, a
 * cell picked from such a column by row, a cell's decimal value, and the maximum or sum over a
 * column. Each node fixes its own Type. At construction it checks that its operands are non-null
 * and have assignable types, so an ill-formed tree fails with ArgumentNullException or
 * ArgumentException before it reaches the compiler. Accept routes each node to its matching
 * visitor method.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Properties.Table;
using Expression = System.Linq.Expressions.Expression;


namespace Stimulsoft.Form.Expressions.Ast
{
    public class StiNumberColumnExpression : StiExpression
    {
        /// <summary>
        /// The declared type is StiNumberBoxColumn, which the max, sum and cell nodes require of
        /// their column operand.
        /// </summary>
        public override System.Type Type => typeof(StiNumberBoxColumn);
        public StiExpression Table { get; }
        public StiExpression ColumnIndex { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            => visitor.VisitNumberColumn(this);

        /// <summary>
        /// Creates a StiNumberColumnExpression node from the specified table
        /// containing it and an expression evaluating into a zero-based number
        /// column index.
        /// </summary>
        public StiNumberColumnExpression(StiExpression table, StiExpression columnIndex)
        {
            // The null checks come before the type checks, because the type check reads the
            // operand's Type.
            EnsureArgumentNonNull(table, nameof(table));
            EnsureArgumentNonNull(columnIndex, nameof(columnIndex));
            // Assignability is checked, so a table expression whose Type derives from
            // StiTableElement also passes.
            EnsureArgumentExpressionType(table, typeof(StiTableElement), nameof(table));
            EnsureArgumentExpressionType(columnIndex, typeof(int), nameof(columnIndex));

            Table = table;
            ColumnIndex = columnIndex;
        }
    }

    public class StiNumberColumnMaxExpression : StiExpression
    {
        public override System.Type Type => typeof(decimal);
        public StiExpression NumberColumn { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            => visitor.VisitNumberColumnMax(this);

        public StiNumberColumnMaxExpression(StiExpression numberColumn)
        {
            EnsureArgumentNonNull(numberColumn, nameof(numberColumn));
            // Accepts only nodes typed as a number column, such as StiNumberColumnExpression.
            EnsureArgumentExpressionType(numberColumn, typeof(StiNumberBoxColumn), nameof(numberColumn));

            NumberColumn = numberColumn;
        }
    }

    public class StiNumberColumnSumExpression : StiExpression
    {
        public override System.Type Type => typeof(decimal);
        public StiExpression NumberColumn { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            => visitor.VisitNumberColumnSum(this);

        public StiNumberColumnSumExpression(StiExpression numberColumn)
        {
            EnsureArgumentNonNull(numberColumn, nameof(numberColumn));
            EnsureArgumentExpressionType(numberColumn, typeof(StiNumberBoxColumn), nameof(numberColumn));

            NumberColumn = numberColumn;
        }
    }

    public class StiNumberCellExpression : StiExpression
    {
        /// <summary>
        /// Typed as a number-box cell rather than a general table cell, so
        /// StiNumberCellValueExpression can accept it as its operand.
        /// </summary>
        public override System.Type Type => typeof(StiNumberBoxTableCell);
        public StiExpression NumberColumn { get; }
        public StiExpression RowIndex { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            => visitor.VisitNumberCell(this);

        /// <summary>
        /// Creates a StiNumberCellExpression node from the specified number column
        /// containing it and an expression evaluating into a zero-based cell row index.
        /// </summary>
        public StiNumberCellExpression(StiExpression numberColumn, StiExpression rowIndex)
        {
            EnsureArgumentNonNull(numberColumn, nameof(numberColumn));
            EnsureArgumentNonNull(rowIndex, nameof(rowIndex));
            EnsureArgumentExpressionType(numberColumn, typeof(StiNumberBoxColumn), nameof(numberColumn));
            // The row index must be an int expression. For example, new StiConstantExpression(2)
            // selects the third row.
            EnsureArgumentExpressionType(rowIndex, typeof(int), nameof(rowIndex));

            NumberColumn = numberColumn;
            RowIndex = rowIndex;
        }
    }

    public class StiNumberCellValueExpression : StiExpression
    {
        public override System.Type Type => typeof(decimal);
        public StiExpression NumberCell { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            => visitor.VisitNumberCellValue(this);

        /// <summary>
        /// Creates a StiNumberCellValueExpression node from the specified StiExpression
        /// evaluating into a StiNumberBoxTableCell.
        /// </summary>
        public StiNumberCellValueExpression(StiExpression numberCell)
        {
            EnsureArgumentNonNull(numberCell, nameof(numberCell));
            EnsureArgumentExpressionType(numberCell, typeof(StiNumberBoxTableCell), nameof(numberCell));

            NumberCell = numberCell;
        }
    }
}
