/*
 * Represents a one-argument function whose Type is Func of the argument's type and the body's
 * type.
 */
using System;
using System.Linq.Expressions;


namespace Stimulsoft.Form.Expressions.Ast
{
    public class StiFunctionExpression : StiExpression
    {
        public override Type Type { get; }
        public StiParameterExpression Argument { get; }
        public StiExpression Body { get; }

        public override TResult Accept<TResult>(IStiExpressionVisitor<TResult> visitor)
            { return visitor.VisitFunction(this); }

        public StiFunctionExpression(StiParameterExpression argument, StiExpression body)
        {
            EnsureArgumentNonNull(argument, nameof(argument));
            EnsureArgumentNonNull(body, nameof(body));

            Argument = argument;
            Body = body;
            // A StiTableElement argument with a decimal body gives Func<StiTableElement, decimal>,
            // the exact type CompileInto requires.
            Type = typeof(Func<,>).MakeGenericType(argument.Type, body.Type);
        }
    }
}
