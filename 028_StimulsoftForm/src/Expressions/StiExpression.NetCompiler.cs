/*
 * Translates the program's expression trees into standard LINQ expression trees and compiles them
 * into delegates. Each Visit method translates its operands first, then fits them into a small
 * template lambda or builds the LINQ node directly. The parameterSubstitutions map is the class's
 * only field. It gives each StiParameterExpression a single LINQ ParameterExpression, so the
 * lambda's declared parameter and its uses in the body are the same object. CompileInto clears the
 * map before each run.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Expressions.Ast;
using Stimulsoft.Form.Properties.Table;
using Enumerable = System.Linq.Enumerable;
using Expression = System.Linq.Expressions.Expression;


namespace Stimulsoft.Form.Expressions
{
    public class StiExpressionNetCompiler : IStiExpressionVisitor<Expression>
    {
        private readonly Dictionary<StiParameterExpression, System.Linq.Expressions.ParameterExpression> parameterSubstitutions
            = new Dictionary<StiParameterExpression, System.Linq.Expressions.ParameterExpression>();

        public Expression Visit(StiExpression expression)
        {
            return expression.Accept(this);
        }

        public Expression VisitConstant(StiConstantExpression constant)
        {
            // Expression.Constant throws ArgumentException if Value is not assignable to the
            // node's declared Type.
            return Expression.Constant(constant.Value, constant.Type);
        }

        public Expression VisitParameter(StiParameterExpression parameter)
        {
            // The LINQ parameter is created on the first visit and reused afterwards, because LINQ
            // compilation rejects a body that refers to a parameter object other than the one the
            // lambda declares.
            if (!parameterSubstitutions.ContainsKey(parameter))
            {
                parameterSubstitutions[parameter] = Expression.Parameter(parameter.Type);
            }

            return parameterSubstitutions[parameter];
        }

        public Expression VisitNumberColumn(StiNumberColumnExpression numberColumn)
        {
            System.Linq.Expressions.Expression<Func<StiTableElement, int, StiTableColumn>> Get_Number_Column_By_Index =
                (table, columnIndex) => table.ColumnCollection[columnIndex];

            var compiled_table = Visit(numberColumn.Table);
            var compiled_column_index = Visit(numberColumn.ColumnIndex);

            // PartiallyApply is given the template's table parameter with the compiled table
            // first, then its index parameter with the compiled index.
            var result = Get_Number_Column_By_Index
                .PartiallyApply(Get_Number_Column_By_Index.Parameters[0], compiled_table)
                .PartiallyApply(Get_Number_Column_By_Index.Parameters[1], compiled_column_index);

            return result;
        }

        public Expression VisitNumberColumnMax(StiNumberColumnMaxExpression numberColumnMaxalue)
        {
            // DefaultIfEmpty makes an empty column yield 0 instead of Max throwing. Cells 3 and 7
            // give 7. Cast throws InvalidCastException at run time if any cell is not a number-box
            // cell.
            System.Linq.Expressions.Expression<Func<StiTableColumn, decimal>> Get_Max_Cell_Value_From_Column =
                column => Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Select(Enumerable.Cast<StiNumberBoxTableCell>(column.Cells), c => c.Number)));

            var compiled_number_column_expression = Visit(numberColumnMaxalue.NumberColumn);

            return Get_Max_Cell_Value_From_Column.PartiallyApply(
                Get_Max_Cell_Value_From_Column.Parameters[0],
                compiled_number_column_expression
            );
        }

        public Expression VisitNumberColumnSum(StiNumberColumnSumExpression numberColumnSum)
        {
            // The sum over an empty column is 0, and cells 2.5 and 4 give 6.5.
            System.Linq.Expressions.Expression<Func<StiTableColumn, decimal>> Get_Sum_Cell_Value_From_Column =
                column => Enumerable.Sum(Enumerable.Cast<StiNumberBoxTableCell>(column.Cells), c => c.Number);

            var compiled_number_column_expression = Visit(numberColumnSum.NumberColumn);

            return Get_Sum_Cell_Value_From_Column.PartiallyApply(
                Get_Sum_Cell_Value_From_Column.Parameters[0],
                compiled_number_column_expression
            );
        }

        public Expression VisitNumberCell(StiNumberCellExpression numberCell)
        {
            System.Linq.Expressions.Expression<Func<StiTableColumn, int, StiTableCell>> Get_Cell_By_Index =
                (column, rowIndex) => column.Cells[rowIndex];

            var compiled_number_column = Visit(numberCell.NumberColumn);
            var compiled_row_index = Visit(numberCell.RowIndex);

            var unboxedGetCellByIndex = Get_Cell_By_Index
                .PartiallyApply(Get_Cell_By_Index.Parameters[0], compiled_number_column)
                .PartiallyApply(Get_Cell_By_Index.Parameters[1], compiled_row_index);

            // The template yields a general table cell. The Convert downcasts it so that the
            // Number property lookup in VisitNumberCellValue finds the property, and it throws
            // InvalidCastException at run time for a cell of another kind.
            var boxedGetCellByIndex = Expression.Convert(unboxedGetCellByIndex, numberCell.Type);

            return boxedGetCellByIndex;
        }

        public Expression VisitNumberCellValue(StiNumberCellValueExpression numberCellValue)
        {
            var compiled_number_cell = Visit(numberCellValue.NumberCell);

            var numberCellValueGetter = Expression.Property(compiled_number_cell, nameof(StiNumberBoxTableCell.Number));

            return numberCellValueGetter;
        }

        public Expression VisitFunction(StiFunctionExpression function)
        {
            // The cast holds because VisitParameter only returns ParameterExpression objects. The
            // same object then appears inside the compiled body.
            var compiled_argument = (System.Linq.Expressions.ParameterExpression) Visit(function.Argument);
            var compiled_body = Visit(function.Body);

            return Expression.Lambda(
                body: compiled_body,
                parameters: compiled_argument
            );
        }

        public TDelegate CompileInto<TDelegate>(StiFunctionExpression function)
        {
            // The types must be exactly equal. Func<StiTableElement, decimal> passes for a
            // function of that type, while a merely compatible delegate type throws.
            if (typeof(TDelegate) != function.Type)
            {
                throw new Exception(
                    $"Cannot compile StiExpression into delegate: " +
                    $"function of type \"{function.Type}\" cannot be compiled into delegate " +
                    $"of type \"{typeof(TDelegate)}\"."
                );
            }

            // Clearing drops parameters left from an earlier compile, so they cannot leak into
            // this lambda.
            parameterSubstitutions.Clear();
            // The cast needs the lambda built by VisitFunction to have exactly TDelegate as its
            // type.
            var expression = (System.Linq.Expressions.Expression<TDelegate>) Visit(function);
            return expression.Compile();
        }
    }
}
