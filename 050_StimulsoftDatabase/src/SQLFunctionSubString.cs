/*
 * Writes a substring call in the keyword form "SUBSTRING(a FROM 1 FOR 2)". Arguments 0, 1 and 2
 * take the source, start and length positions. FROM is always written, while FOR and the third
 * argument appear only when at least three arguments exist.
 */
namespace Stimulsoft.Database;
public class SQLFunctionSubString : SQLFunction
{
    public SQLFunctionSubString(BaseSyntaxProvider sp) : base(sp)
    { }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        // Without a parsed name, the keyword is written so the call still starts with the function
        // name.
        if (FunctionName == null)
            Builder.WriteKeyword("SUBSTRING");
        BuildASTField(FunctionName, Builder, Format, false);
        Builder.WriteSymbol("(");
        if (Count > 0)
            BuildASTField(this[0], Builder, Format, true);
    // substring(a from 1 for 2)    note 'from 1 for 2'
        Builder.WriteKeyword("FROM");
        Builder.Space(3);
        if (Count > 1)
            BuildASTField(this[1], Builder, Format, false);
        // A two-argument call ends after the start value, for example "(a FROM 1)".
        if (Count > 2)
        {
            Builder.Space(3);
            Builder.WriteKeyword("FOR");
            Builder.Space(3);
            BuildASTField(this[2], Builder, Format, true);
        }
        Builder.WriteSymbol(")");
    }

}
