/*
 * Represents a fixed, non-null value as an expression node. Its Type is either given explicitly or
 * taken from the value's runtime type.
 */
using System;
using System.Linq.Expressions;


namespace Stimulsoft.Form.Expressions.Ast
{
    public class StiConstantExpression : StiExpression
    {
        public override Type Type { get; }
        public object Value { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            { return visitor.VisitConstant(this); }

        /// <summary>
        /// The explicit type is not checked against the value here.
        /// </summary>
        public StiConstantExpression(object value, Type valueType)
        {
            EnsureArgumentNonNull(value, nameof(value));
            EnsureArgumentNonNull(valueType, nameof(valueType));

            Value = value;
            Type = valueType;
        }

        /// <summary>
        /// For example, passing 5 gives Type int.
        /// </summary>
        public StiConstantExpression(object value)
        {
            EnsureArgumentNonNull(value, nameof(value));

            Value = value;
            Type = value.GetType();
        }
    }
}
