/*
 * Pairs with IStiExpressionVisitor. Each method builds one concrete expression node kind from a
 * TSource value, and ReverseVisit returns the general StiExpression. Implementations decide which
 * node kind a given source maps to.
 */
using Stimulsoft.Form.Expressions.Ast;

namespace Stimulsoft.Form.Expressions
{
    public interface IStiExpressionReverseVisitor<TSource>
    {
        StiExpression ReverseVisit(TSource source);
        StiConstantExpression ReverseVisitConstant(TSource source);
        StiParameterExpression ReverseVisitParameter(TSource source);
        StiNumberColumnExpression ReverseVisitNumberColumn(TSource source);
        StiNumberColumnMaxExpression ReverseVisitNumberColumnMax(TSource source);
        StiNumberColumnSumExpression ReverseVisitNumberColumnSum(TSource source);
        StiNumberCellExpression ReverseVisitNumberCell(TSource source);
        StiNumberCellValueExpression ReverseVisitNumberCellValue(TSource source);
        StiFunctionExpression ReverseVisitFunction(TSource source);
    }
}
