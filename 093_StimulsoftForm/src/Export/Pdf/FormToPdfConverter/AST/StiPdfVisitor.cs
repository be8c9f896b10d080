/*
 * Turns a table-totals calculation expression tree into JavaScript for a PDF form field. Each
 * Visit method renders one node kind and recurses into its children, and cell access becomes
 * this.getField calls on cell names. JSCompile renders the root function and emits a script that
 * declares an array of cell-name arrays, defines the function and assigns its result to the target
 * field.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Expressions;
using Stimulsoft.Form.Expressions.Ast;
using Stimulsoft.Form.Properties.Table;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

namespace Stimulsoft.Form.Export.Pdf.FormToPdfConverter.AST
{
    public class StiPdfVisitor : IStiExpressionVisitor<string>
    {
        /// <summary>
        /// Parameter and function nodes map to generated names, so a node seen twice reuses its
        /// name; each map's count gives the next number, starting at 0.
        /// </summary>
        private readonly Dictionary<StiParameterExpression, string> parameterSubstitutions =
            new Dictionary<StiParameterExpression, string>();
        private readonly Dictionary<StiFunctionExpression, string> functionNamesSubstitutions =
            new Dictionary<StiFunctionExpression, string>();

        public string Visit(StiExpression expression)
        {
            return expression.Accept(this);
        }

        public string VisitConstant(StiConstantExpression constant)
        {
            // Only int and decimal constants are supported, written with the invariant culture so
            // 2.5 never becomes 2,5. Any other type throws NotImplementedException.
            if (constant.Type == typeof(int) || constant.Type == typeof(decimal))
            {
                return Convert.ToString(constant.Value, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public string VisitNumberCell(StiNumberCellExpression numberCell)
        {
            var columnExpression = Visit(numberCell.NumberColumn);
            var rowIndexExpression = Visit(numberCell.RowIndex);

            return $"this.getField({columnExpression}[{rowIndexExpression}])";
        }

        public string VisitNumberCellValue(StiNumberCellValueExpression numberCellValue)
        {
            var expression = Visit(numberCellValue.NumberCell);

            return $"{expression}.value";
        }

        /// <summary>
        /// The table renders as the names array, so indexing it by column gives that column's cell
        /// names, which VisitNumberCell then indexes by row.
        /// </summary>
        public string VisitNumberColumn(StiNumberColumnExpression numberColumn)
        {
            var tableExpression = Visit(numberColumn.Table);
            var columnIndexExpression = Visit(numberColumn.ColumnIndex);

            return $"{tableExpression}[{columnIndexExpression}]";
        }

        public string VisitNumberColumnMax(StiNumberColumnMaxExpression numberColumnMax)
        {
            var expression = Visit(numberColumnMax.NumberColumn);
            var mapExpression = $"{expression}.map(name => this.getField(name).value)";

            return $"Math.max.apply(null, {mapExpression})";
        }

        /// <summary>
        /// Each value goes through Number() and the reduce starts at 0, so an empty column sums to
        /// 0.
        /// </summary>
        public string VisitNumberColumnSum(StiNumberColumnSumExpression numberColumnSum)
        {
            var expression = Visit(numberColumnSum.NumberColumn);
            var mapExpression = $"{expression}.map(name => Number(this.getField(name).value))";

            return $"{mapExpression}.reduce((accumulator, currentValue) => accumulator + currentValue, 0)";
        }

        public string VisitParameter(StiParameterExpression parameter)
        {
            if (!parameterSubstitutions.ContainsKey(parameter))
            {
                parameterSubstitutions[parameter] = GenerateParameterName();
            }

            return parameterSubstitutions[parameter];
        }

        public string VisitFunction(StiFunctionExpression function)
        {
            // Argument and body are rendered before this function is named, so functions nested in
            // the body are numbered first: with one inner function, the inner gets Func_0 and the
            // outer Func_1.
            var argumentExpression = Visit(function.Argument);
            var bodyExpression = Visit(function.Body);
            if (!functionNamesSubstitutions.ContainsKey(function))
            {
                functionNamesSubstitutions[function] = GenerateFunctionName();
            }
            return $"function {functionNamesSubstitutions[function]}({argumentExpression}) {{ return {bodyExpression}; }}";
        }

        private string GenerateParameterName()
        {
            return $"param_{parameterSubstitutions.Count}";
        }

        private string GenerateFunctionName()
        {
            return $"Func_{functionNamesSubstitutions.Count}";
        }

        public string JSCompile(StiTableElement table, StiTotalsField field, string fieldName)
        {
            // Clearing restarts numbering at param_0 and Func_0 for each compiled field.
            parameterSubstitutions.Clear();
            functionNamesSubstitutions.Clear();
            var functionExpression = Visit(field.CalculationAlgoritm);
            var namesString = string.Empty;

            // Columns with cells a, b and c give [ "a", "b" ], [ "c" ], which the declaration
            // below turns into var namesArray = [ [ "a", "b" ], [ "c" ]];
            foreach (var column in table.ColumnCollection)
            {
                var rows = string.Empty;
                foreach (var cell in column.Cells)
                {
                    rows += "\"" + cell.Id + "\", ";
                }
                namesString += "[ " + rows.TrimEnd(',', ' ') + " ], ";
            }

            var namesArray = "namesArray";
            // The Visit call above registered the root function, so this lookup finds the name its
            // definition uses.
            var jsFunctionName = functionNamesSubstitutions[field.CalculationAlgoritm];

            var namesToFunctionArg = $"var {namesArray} = [ {namesString.TrimEnd(',', ' ')}];";

            var calculationString = $"{namesToFunctionArg}{functionExpression}this.getField(\"{fieldName}\").value = {jsFunctionName}({namesArray})";

            return calculationString;
        }
    }
}
