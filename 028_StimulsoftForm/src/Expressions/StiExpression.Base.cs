/*
 * Provides the base for this program's expression nodes. Each node is a LINQ extension node
 * dispatched through a typed visitor, and the class supplies argument-check helpers that throw
 * standard exceptions carrying the argument name.
 */
using System;
using System.Linq.Expressions;

using Stimulsoft.Form.Elements;


namespace Stimulsoft.Form.Expressions
{
    public abstract class StiExpression : Expression
    {
        public sealed override ExpressionType NodeType => ExpressionType.Extension;

        public abstract TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor);

        protected static void EnsureArgumentExpressionType(StiExpression expression, Type required, string argumentName)
        {
            // IsAssignableFrom lets derived types pass. The expression itself must already be
            // non-null, because its Type is read here.
            if (required.IsAssignableFrom(expression.Type))
                return;

            var safeArgumentName = argumentName ?? "expression";

            throw new ArgumentException($"Expression \"{safeArgumentName}\" should have its Type " +
                $"at least assignable to type \"{required}\". Type \"{expression.Type}\" found instead.", safeArgumentName);
        }

        protected static void EnsureArgumentNonNull(object value, string argumentName)
        {
            if (value != null)
                return;

            var safeArgumentName = argumentName ?? "value";

            throw new ArgumentNullException(safeArgumentName, $"Argument \"{safeArgumentName}\" should not be null.");
        }
    }
}
