/*
 * Represents a typed placeholder for a function argument. Each instance is a distinct parameter,
 * even when two instances share a Type.
 */
using System;
using System.Linq.Expressions;


namespace Stimulsoft.Form.Expressions.Ast
{
    public class StiParameterExpression : StiExpression
    {
        public override Type Type { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            { return visitor.VisitParameter(this); }

        public StiParameterExpression(Type type)
        {
            EnsureArgumentNonNull(type, nameof(type));

            Type = type;
        }
    }
}
