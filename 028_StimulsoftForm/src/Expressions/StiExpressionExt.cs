using System.Linq.Expressions;

namespace Stimulsoft.Form.Expressions
{
    /// <summary>
    /// Helpers of the expressions compiled to .NET expression trees.
    /// </summary>
    internal static class StiExpressionExt
    {
        /// <summary>
        /// The body of the lambda (or the expression) with the parameter replaced by the value: the lambda
        /// applied to one of its arguments. The result may be applied again to another parameter of the lambda.
        /// </summary>
        internal static Expression PartiallyApply(this Expression expression, ParameterExpression parameter, Expression value)
        {
            var body = expression is LambdaExpression lambda ? lambda.Body : expression;
            return new ParameterReplacer(parameter, value).Visit(body);
        }

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression parameter;
            private readonly Expression value;

            internal ParameterReplacer(ParameterExpression parameter, Expression value)
            {
                this.parameter = parameter;
                this.value = value;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == parameter ? value : base.VisitParameter(node);
            }
        }
    }
}
