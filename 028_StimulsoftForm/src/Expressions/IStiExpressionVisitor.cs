/*
 * Visitor over expression nodes that produces a TResult. Visit accepts any StiExpression, and each
 * other method handles one concrete node kind: constants, parameters, number column and cell
 * nodes, and functions.
 */
using Stimulsoft.Form.Expressions.Ast;

namespace Stimulsoft.Form.Expressions
{
    public interface IStiExpressionVisitor<TResult>
    {
        TResult Visit(StiExpression expression);
        TResult VisitConstant(StiConstantExpression constant);
        TResult VisitParameter(StiParameterExpression parameter);
        TResult VisitNumberColumn(StiNumberColumnExpression numberColumn);
        TResult VisitNumberColumnMax(StiNumberColumnMaxExpression numberColumnMax);
        TResult VisitNumberColumnSum(StiNumberColumnSumExpression numberColumnSum);
        TResult VisitNumberCell(StiNumberCellExpression numberCell);
        TResult VisitNumberCellValue(StiNumberCellValueExpression numberCellValue);
        TResult VisitFunction(StiFunctionExpression function);
    }
}
