/*
 * Renders a function call as its name followed by a parenthesised argument list. The argument
 * nodes come from the inherited list and are written by the base BuildSQLDirect. A one-part name
 * goes through BuildQualifiedName with quoting only if needed; a multi-part, schema-owned name is
 * written as an AST field.
 */
using System.Reflection;

namespace Stimulsoft.Database;

public class SQLFunction : AstNodeWithList
{
    public SQLDatabaseObject FunctionName;

    public SQLFunction(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLFunction).GetField("FunctionName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        // With no name, only "(args)" is written.
        if (FunctionName != null)
        {
            if (FunctionName.Count == 1)
            {
                FunctionName.BuildQualifiedName(Builder, Format, IdentQuotation.IfNeed);
            }
            else
            {  // schema-owned function
                BuildASTField(FunctionName, Builder, Format, false);
            }
        }
        Builder.WriteSymbol("(");
        base.BuildSQLDirect(Builder, Format);
        Builder.WriteSymbol(")");
    }
}
