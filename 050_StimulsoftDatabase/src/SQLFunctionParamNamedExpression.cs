/*
 * Writes a function argument as "name=expression", as in a named parameter. Either part may be
 * null and is then skipped, so only the expression, only "name=", or nothing may be written.
 */
using System.Reflection;

namespace Stimulsoft.Database;

public class SQLFunctionParamNamedExpression : AstNode
{
    public AstTokenIdentifier Name;
    public SQLExpressionItem Expression;


    public SQLFunctionParamNamedExpression(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLFunctionParamNamedExpression).GetField("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        l.Add(typeof(SQLFunctionParamNamedExpression).GetField("Expression",  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        if (Name != null)
        {
            Name.BuildSQL(Builder, Format);
            Builder.WriteSymbol("=");
        }
        if (Expression != null)
        {
            Expression.BuildSQL(Builder, Format);
        }
    }

}
