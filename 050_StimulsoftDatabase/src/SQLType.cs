/*
 * Defines SQL data type nodes. SQLType is an empty base. SQLTypeWithTypeBase holds a nested type
 * as an AST field, and SQLTypeStandard keeps the type's tokens, such as a name and a size, in a
 * token list written as a plain sequence. SQLTypeUser writes a user-defined qualified type name.
 * The Add helpers on SQLTypeStandard append tokens in call order, each optionally preceded by a
 * space node.
 */
using System.Reflection;

namespace Stimulsoft.Database;
public class SQLType : AstNode
{
     public SQLType(BaseSyntaxProvider sp) : base(sp)
    { }

}

public class SQLTypeWithTypeBase : SQLType
{
    public SQLType SQLType;
    public SQLTypeWithTypeBase(BaseSyntaxProvider sp) : base(sp)
    { }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLTypeWithTypeBase).GetField("SQLType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }
}
public class SQLTypeStandard : SQLType
{

    public AstNodeWithList Tokens;

    public SQLTypeStandard(BaseSyntaxProvider sp) : base(sp)
    {
        // Created here so the Add helpers can append without a null check; the null test in
        // BuildSQLDirect matters only if Tokens is reassigned.
        Tokens = new AstNodeWithList(sp);
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLTypeStandard).GetField("Tokens", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    /// <summary>
    /// BuildPlainList writes the tokens in order; the spacing comes from the space nodes the Add
    /// helpers inserted.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        if (Tokens != null)
            Tokens.BuildPlainList(Builder, Format);
    }

    public void AddSpace(int ANewLineIndex)
    {
        this.Tokens.Add(new AstNodeSpace(SyntaxProvider, ANewLineIndex));
    }

    public void AddNode(AstNode ANode, bool SpaceBefore, int ANewLineIndex)
    {
        // adds ANode to current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(ANode);
    }

    public void AddKeyword(string AKeyword, bool SpaceBefore, int ANewLineIndex)
    {
        // adds AKeyword to the current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(new AstTokenKeyword(SyntaxProvider, AKeyword));
    }

    public void AddIdentifier(string AIdentifier, bool SpaceBefore, int ANewLineIndex)
    {
        // adds AIdentifier to the current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(new AstTokenIdentifier(SyntaxProvider, AIdentifier));
    }

    public void AddSymbol(string ASymbol, bool SpaceBefore, int ANewLineIndex)
    {
        // adds ASymbol to the current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(new AstTokenSymbol(SyntaxProvider, ASymbol));
    }

    public void AddNumber(string ANumber, bool SpaceBefore, int ANewLineIndex)
    {
        // adds ANumber to the current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(new AstTokenNumber(SyntaxProvider, ANumber));
    }

    public void AddString(string AString, bool SpaceBefore, int ANewLineIndex)
    {
        // adds AString to the current Tokens
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Tokens.Add(new AstTokenString(SyntaxProvider, AString));
    }
}

public class SQLTypeUser : SQLType
{
    public SQLQualifiedName TypeName;
public SQLTypeUser(BaseSyntaxProvider sp) : base(sp)
{
}

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLTypeUser).GetField("TypeName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public));
    }

    /// <summary>
    /// The qualified type name is written through BuildASTField with no surrounding symbols.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(TypeName, Builder, Format, false);
    }
}
