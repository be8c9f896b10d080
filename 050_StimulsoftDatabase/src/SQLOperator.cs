/*
 * SQL operator node that stores its operator text as a string, writes that text as a single
 * symbol, and copies it in Assign.
 */
namespace Stimulsoft.Database;

public class SQLOperator : AstNode
{
    public string OperatorName;


    public SQLOperator(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public SQLOperator(BaseSyntaxProvider sp, string AOperatorName) : this(sp)
    {
        OperatorName = AOperatorName;
    }

    public override void Assign(object Source)
    {
        base.Assign(Source);
        if (Source is SQLOperator)
            OperatorName = ((SQLOperator)Source).OperatorName;
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        Builder.WriteSymbol(OperatorName);
    }
}
