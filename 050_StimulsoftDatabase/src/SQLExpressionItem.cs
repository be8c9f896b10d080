/*
 * Defines the expression nodes of the SQL syntax tree and how each writes itself back to SQL text
 * through SQLBuilder. Each node class overrides BuildSQLDirect to emit its own keywords and
 * symbols, and calls BuildASTField or BuildSQL on its child nodes, so rendering recurses down the
 * tree. Classes with single children register those fields in GetASTFields by reflecting on the
 * field name. List-based classes keep their children in Items, copy them in Assign and expose them
 * through GetMyChildren. SQLExpressionParameter also records which column and operator a parameter
 * is compared with; LoadParameterProps fills these in once the columns are bound to their data
 * sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Stimulsoft.Database;
/// <summary>
/// Base of the expression node classes below. Its virtual hooks return neutral defaults: removal
/// and restore do nothing, and IsLogical reports false. Subclasses override only the hooks they
/// need.
/// </summary>
public class SQLExpressionItem : AstNode
{

    public SQLExpressionItem(BaseSyntaxProvider sp) : base(sp)
    { }

    /// <summary>
    /// Adds nothing to the base clone and returns the object produced by AstNode.Clone unchanged.
    /// </summary>
    public override object Clone()
    {
        var result =  base.Clone();
        return  result;
    }

    /// <summary>
    /// Both hooks are empty here, so callers can invoke them on any expression item; only an
    /// overriding subclass acts on e.
    /// </summary>
    public virtual void RemoveLExpression(SQLExpressionItem e)
    {
    }

    public virtual void RestoreLExpression(SQLExpressionItem e)
    {
    }

    /// <summary>
    /// Return true when this is a logical expression (and/or/not/expr = expr/...).
    /// If not supported returns false.
    /// </summary>
    public virtual bool IsLogical()
    {

        return false;
    }

    /// <summary>
    /// Returns an expression comparing this item with the constant True.
    /// </summary>
    /// <param name="ei"> receives this item. </param>
    /// <returns>
    /// The '= True' expression whose left side is this item.
    /// </returns>
    public virtual SQLExpressionItem FindExpressionItem(out SQLExpressionItem ei)
    {
        SQLExpressionItem OpB;
        SQLExpressionConstant K;

        // The new binary node takes this item as its left operand, and ei reports that same item,
        // so the caller gets both the new root and the node it wraps.
        OpB =  new SQLExpressionOperatorBinary(SyntaxProvider, this, "=");
        K = new SQLExpressionConstant(SyntaxProvider);
        // SpaceBefore is false, so AddSpace is skipped and the newline index 2 has no effect; the
        // constant holds just the one keyword token.
        K.AddKeyword("True",  false, 2);
        ((SQLExpressionOperatorBinary)OpB).RExpression = K;
        ei = this;
        return OpB;
    }

    /// <summary>
    /// Used for syntax highlighting.
    /// </summary>
    public virtual void BuildSQLCosmetic(SQLBuilder Builder, SQLBuilderSelectFormat SelectFormat, SQLBuilderConditionFormat Format, int Level)
    {
        // The base version ignores the condition format and the level, and renders exactly as
        // BuildSQL does with the select format alone.
        BuildSQL(Builder, SelectFormat);
    }

}

/// <summary>
/// Expression node whose children sit in the ordered Items list. Its default rendering is a
/// comma-separated list, which subclasses such as the constant and CASE nodes replace with their
/// own layout.
/// </summary>
public class SQLExpressionItemWithList : SQLExpressionItem
{
    /// <summary>
    /// readonly fixes the list object, not its contents; every mutator below changes this same list
    /// in place.
    /// </summary>
    public readonly List<AstNode> Items;
    /// <summary>
    /// The setter resizes the list through SetCount rather than only reporting the size.
    /// </summary>
    public int Count {
        get {
                return Items.Count;
        }
        set {
            SetCount(value);
        }
    }

    /// <summary>
    /// Gives raw slot access with no type check, so any AstNode can be stored at an existing index.
    /// </summary>
    public AstNode this[int i] {
        get {
                return Items[i];
        }
        set {
            Items[i] = value;
        }
    }

    public SQLExpressionItemWithList(BaseSyntaxProvider sp) : base(sp)
    {
        Items = new List<AstNode>();
    }

    /// <summary>
    /// Trims from the end or pads with plain AstNode placeholders. For example, going from 5 items
    /// to 3 removes indexes 4 then 3, and going from 2 to 4 appends two new empty nodes. An equal
    /// length changes nothing.
    /// </summary>
    void SetCount(int newLength)
    {
        if (newLength < Items.Count) {
            for (int i = Items.Count - 1; i >= newLength; i--) {
                Items.RemoveAt(i);
            }
        } else if (newLength > Items.Count) {
            for (int i = Items.Count; i < newLength; i++) {
                Items.Add(new AstNode(SyntaxProvider));
            }
        }
    }

    public int IndexOf(AstNode AItem)
    {
        return Items.IndexOf(AItem);
    }

    /// <summary>
    /// After the base copy, any existing items are cleared and each source item's Clone() result is
    /// added in order. The target therefore receives the cloned objects rather than the source's
    /// own item references.
    /// </summary>
    public override void Assign(object Source)
    {
        base.Assign(Source);
        if (Source is SQLExpressionItemWithList) {
            Clear();
            for (int i = 0; i < ((SQLExpressionItemWithList)Source).Count; i++) {
                Add((AstNode)((SQLExpressionItemWithList)Source).Items[i].Clone());
            }
        }
    }

    /// <summary>
    /// List items are appended after whatever the base class contributes, keeping their Items
    /// order.
    /// </summary>
    public override void GetMyChildren(ArrayList l)
    {
        base.GetMyChildren(l);
        for (int i = 0; i < Count; i++) {
            l.Add(Items[i]);
        }
    }

    /// <summary>
    /// Writes a comma and a spacing call after every item except the last. For items a, b, c this
    /// gives "a," space "b," space "c", and an empty list writes nothing.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        for (int i = 0; i < Count; i++) {
            Items[i].BuildSQL(Builder, Format);
            if (i < Count - 1) {
                Builder.WriteSymbol(",");
                Builder.Space(3);
            }
        }
    }

    /// <summary>
    /// Removes an item. Return -1, when AItem doesn't exist.
    /// Returns the index when AItem was found.
    /// </summary>
    public int Remove(AstNode AItem)
    {
        // When the same node appears twice, only its first occurrence is removed, because IndexOf
        // stops at the first match.
        int i = Items.IndexOf(AItem);
        if (i != -1) {
            Items.RemoveAt(i);
        }
        return i;
    }

    /// <summary>
    /// Deletes the AItem.
    /// </summary>
    public void Delete(int Index)
    {
        // Index must lie in 0..Count-1, otherwise List.RemoveAt throws
        // ArgumentOutOfRangeException.
        Items.RemoveAt(Index);
    }

    /// <summary>
    /// Deletes the AItem. Does nothing when item is NULL.
    /// </summary>
    public void Delete(AstNode AItem)
    {
        // List.Remove drops only the first match and silently returns false when the item is
        // absent.
        Items.Remove(AItem);
    }

    /// <summary>
    /// Removes and returns the QueryTreeNode.
    /// </summary>
    public AstNode Extract(AstNode AItem)
    {
        // AItem must be in the list: IndexOf would return -1 and Items[-1] throws
        // ArgumentOutOfRangeException before anything is removed.
        AstNode result = Items[Items.IndexOf(AItem)];
        Items.Remove(AItem);
        return result;
    }

    /// <summary>
    /// Removes and returns the QueryTreeNode.
    /// </summary>
    public AstNode Extract(int i)
    {
        var result = Items[i];
        Items.RemoveAt(i);
        return result;
    }

    /// <summary>
    /// Adds an item at the end of the list. Returns the index.
    /// </summary>
    public int Add(AstNode AItem)
    {
        Items.Add(AItem);
        // The returned value is the new item's position; with 2 items already present it returns
        // 2.
        return Items.Count - 1;
    }

    /// <summary>
    /// Inserts an item at an index in the list.
    /// </summary>
    public void Insert(int i, AstNode AItem)
    {
        // i may equal Count, which appends; any larger value makes List.Insert throw.
        Items.Insert(i, AItem);
    }

    /// <summary>
    /// Removes all items from the list.
    /// </summary>
    public void Clear()
    {
        Items.Clear();
    }

}

/// <summary>
/// Typed view over the same Items list, for lists that are meant to hold only expression items.
/// </summary>
public class SQLExpressionItemWithExpressionList : SQLExpressionItemWithList
{
    public SQLExpressionItemWithExpressionList(BaseSyntaxProvider sp) : base(sp)
    { }

    public SQLExpressionItem this[int index] {
        // The cast throws InvalidCastException when a slot holds a node that is not a
        // SQLExpressionItem, such as a placeholder added by the Count setter.
        get { return (SQLExpressionItem)Items[index]; }
        set { Items[index] = value; }
    }

    /// <summary>
    /// Only forwards to the base Add. The untyped Add(AstNode) stays callable, so the list itself
    /// does not enforce the element type.
    /// </summary>
    public int Add(SQLExpressionItem AItem)
    {
        return base.Add(AItem);
    }

    /// <summary>
    /// Removes and returns the QueryTreeNode.
    /// </summary>
    public new SQLExpressionItem Extract(AstNode AItem)
    {
        return (SQLExpressionItem)base.Extract(AItem);
    }

    /// <summary>
    /// Removes and returns the QueryTreeNode.
    /// </summary>
    public new SQLExpressionItem Extract(int i)
    {
        return (SQLExpressionItem)base.Extract(i);
    }



}

/// <summary>
/// Holds a literal as a flat sequence of tokens and space nodes that are written back to back.
/// </summary>
public class SQLExpressionConstant : SQLExpressionItemWithList
{
    public SQLExpressionConstant(BaseSyntaxProvider sp) : base(sp)
    { }

    /// <summary>
    /// Unlike the base list, no comma is written; any spacing comes only from the AstNodeSpace
    /// items inserted by the Add helpers.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        for (int i = 0; i < Count; i++) {
            Items[i].BuildSQL(Builder, Format);
        }
    }

    /// <summary>
    /// Adds a space node carrying the newline index; the Add helpers below call this first when
    /// SpaceBefore is true, so the space lands directly before their token.
    /// </summary>
    public void AddSpace(int ANewLineIndex)
    {
        Add(new AstNodeSpace(SyntaxProvider, ANewLineIndex));
    }

    public void AddNode(AstNode ANode, bool SpaceBefore, int ANewLineIndex)
    {
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Add(ANode);
    }

    /// <summary>
    /// Each typed helper wraps the text in the matching token class and appends it, so the order of
    /// calls becomes the output order.
    /// </summary>
    public void AddKeyword(string AKeyword, bool SpaceBefore = false, int ANewLineIndex = 0)
    {
        if (SpaceBefore)
            AddSpace( ANewLineIndex);
        Add(new AstTokenKeyword(SyntaxProvider, AKeyword));
    }

    public void AddIdentifier(string AIdentifier, bool SpaceBefore, int ANewLineIndex)
    {
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Add(new AstTokenIdentifier(SyntaxProvider, AIdentifier));
    }

    public void AddSymbol(string ASymbol, bool SpaceBefore, int ANewLineIndex)
    {
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Add(new AstTokenSymbol(SyntaxProvider, ASymbol));
    }

    public void AddNumber(string ANumber, bool SpaceBefore = false, int ANewLineIndex = 0)
    {
        if (SpaceBefore)
            AddSpace(ANewLineIndex);
        Add(new AstTokenNumber(SyntaxProvider, ANumber));
    }

    public void AddString(string AString, bool SpaceBefore = false, int ANewLineIndex = 0)
    {
        if (SpaceBefore)
            AddSpace( ANewLineIndex);
        Add(new AstTokenString(SyntaxProvider, AString));
    }

}

/// <summary>
/// Parameter reference that also carries metadata about the comparison it appears in: the operator,
/// the compared column and its owner, and the column's data type.
/// </summary>
public class SQLExpressionParameter : SQLExpressionItem
{
    // instance attributes
    DbType fDataType;
    /// <summary>
    /// The operator text passed in by LoadParameterProps.
    /// </summary>
    string fCompareOperator;
    /// <summary>
    /// Name of the compared column: taken from metadata when the column was found there, otherwise
    /// from the column's own name part.
    /// </summary>
    string fComparedField;
    /// <summary>
    /// Alias, table name or function name of the compared column's data source, or an empty string
    /// for other sources.
    /// </summary>
    string fComparedObject;
    
    public DbType DataType {
        get {
            return fDataType;
        }
        set {
            fDataType = value;
        }
    }

    public string CompareOperator {
        get {
            return fCompareOperator;
        }
        set {
            fCompareOperator = value;
        }
    }

    public string ComparedField {
        get {
            return fComparedField;
        }
        set {
            fComparedField = value;
        }
    }

    public string ComparedObject {
        get {
            return fComparedObject;
        }
        set {
            fComparedObject = value;
        }
    }

    public AstTokenSymbol Symbol;
    public AstToken Name;


    /// <summary>
    /// DbType.Object is the default until a matching metadata field supplies the real type.
    /// </summary>
    public SQLExpressionParameter(BaseSyntaxProvider sp) : base(sp)
    {
        fDataType = DbType.Object;
    }

    public SQLExpressionParameter(BaseSyntaxProvider sp, AstTokenIdentifier AName) : base(sp)
    {
        fDataType = DbType.Object;
        Name = AName;
    }

    /// <summary>
    /// GetField looks fields up by their string names, so renaming Symbol or Name without changing
    /// these strings makes GetField return null.
    /// </summary>
    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionParameter).GetField("Symbol", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        l.Add(typeof(SQLExpressionParameter).GetField("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    /// <summary>
    /// Writes the symbol token followed immediately by the name token, with no space between them.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(Symbol, Builder, Format, false);
        BuildASTField(Name, Builder, Format, false);
    }

    /// <summary>
    /// Copies the four comparison values; the Symbol and Name nodes are left to the base Assign.
    /// </summary>
    public override void Assign(object ASource)
    {
        base.Assign(ASource);
        if (ASource is SQLExpressionParameter)
        {
            fDataType = ((SQLExpressionParameter)ASource).DataType;
            fCompareOperator = ((SQLExpressionParameter)ASource).CompareOperator;
            fComparedField = ((SQLExpressionParameter)ASource).ComparedField;
            fComparedObject =((SQLExpressionParameter)ASource).ComparedObject;
        }
    }

    /// <summary>
    /// Function used by comparison procedures to fill in the internal
    /// parameters.
    ///	Used to get the data type of the parameter's compared field.
    /// </summary>
    public void LoadParameterProps(string AOperator, SQLObjectColumn AColumn)
    {
        // The operator is stored even when AColumn is null, in which case nothing else changes.
        fCompareOperator = AOperator;
        if (AColumn != null)
        {
            // A bound data source gives an owner name and possibly metadata; an unbound column
            // gets only its field name.
            if (AColumn.Datasource != null)
            {
                // the comparison between parameters and columns was already
                // processed by PrepareAndFixup, thus the datasource
                // properties are there
                if (AColumn.Datasource.Alias != null)
                    fComparedObject = AColumn.Datasource.Alias.Alias.IdToken;
                else if (AColumn.Datasource is SQLFromObject)
                    fComparedObject = ((SQLFromObject)AColumn.Datasource).FromObj.QualifiedName;
                else if (AColumn.Datasource is SQLFromFunction)
                    fComparedObject = ((SQLFromFunction)AColumn.Datasource).FromFunc.FunctionName.QualifiedName;
                else
                    fComparedObject = "";

                MetadataFieldList l = AColumn.Datasource.FieldList;
                int i = l.FindFieldByName(AColumn);
                // When the field is not found in the metadata, fDataType keeps its previous value
                // (DbType.Object unless set earlier) and only the name is filled in.
                if (i != -1)
                {
                    fDataType = l[i].FieldType;
                    fComparedField = l[i].Name.QualifiedName;
                }
                else
                {
                    // Index 0 holds the column's own name part, because column parts are stored
                    // innermost first and prefixes sit at higher indexes.
                    fComparedField = AColumn[0].SimpleSQL(IdentQuotation.IfNeed,
                                        ObjectPrefixSkippingEnum.SkipNothing);
                }
            }
            else
                fComparedField = AColumn[0].SimpleSQL(IdentQuotation.IfNeed, 
                                  ObjectPrefixSkippingEnum.SkipNothing);
        }
    }

}

/// <summary>
/// Expression made of a single identifier token, registered as an AST field and written as is.
/// </summary>
public class SQLExpressionVariable : SQLExpressionItem
{
    public AstTokenIdentifier Variable;

    public SQLExpressionVariable(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionVariable).GetField("Variable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(Variable, Builder, Format, false);
    }

}

/// <summary>
/// Wraps a column reference; the SQLObjectColumn renders its own prefix from the bound data source.
/// </summary>
public class SQLExpressionColumn : SQLExpressionItem
{
    public SQLObjectColumn Column;

    public SQLExpressionColumn(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionColumn).GetField("Column", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(Column, Builder, Format, false);
    }

}

/// <summary>
/// A function written by name alone, with no parentheses.
/// </summary>
public class SQLExpressionParameterlessFunction : SQLExpressionItem
{
    public AstTokenIdentifier Name;

    public SQLExpressionParameterlessFunction(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionParameterlessFunction).GetField("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(Name, Builder, Format, false);
    }

}

/// <summary>
/// Wraps a SQLFunction node, which writes its own name and parenthesised argument list.
/// </summary>
public class SQLExpressionFunction : SQLExpressionItem
{
    public SQLFunction SQLFunction;

    public SQLExpressionFunction(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionFunction).GetField("SQLFunction", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildASTField(SQLFunction, Builder, Format, false);
    }

}

/// <summary>
/// Subquery used as an expression value, written inside parentheses.
/// </summary>
public class SQLExpressionSelect : SQLExpressionItem
{
    public SQLSubSelectStatement SubQuery;

    public SQLExpressionSelect(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionSelect).GetField("SubQuery", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        Builder.WriteSymbol("(");
        // The builder's ExpressionsSubQueryFormat is used instead of the caller's Format, so
        // nested selects take their own layout settings.
        BuildASTField(SubQuery, Builder, Builder.ExpressionsSubQueryFormat, false);
        Builder.WriteSymbol(")");
    }

}

/// <summary>
/// ExpressionItem used in a case functions list.
/// </summary>
public class SQLCaseFunctionItem : AstNode
{
    /// <summary>
    /// The test item. e.g. In place of ... WHEN (dummy='dummy') ... 'dummy' will be the Test expression.
    /// </summary>
    public SQLExpressionItem Test;

    /// <summary>
    /// The start result item. e.g. In place of ... WHEN dummy='dummy' THEN 'fake' ELSE ... 'fake' will be start result expression item.
    /// </summary>
    public SQLExpressionItem Result;


    public SQLCaseFunctionItem(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLCaseFunctionItem).GetField("Test", BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance));
        l.Add(typeof(SQLCaseFunctionItem).GetField("Result", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    /// <summary>
    /// Writes "When &lt;test&gt; Then &lt;result&gt;" with a spacing call around each part; the
    /// surrounding CASE node adds the line breaks.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        Builder.WriteKeyword("When");
        Builder.Space(3);
        BuildASTField(Test, Builder, Format, false);
        Builder.Space(3);
        Builder.WriteKeyword("Then");
        Builder.Space(3);
        BuildASTField(Result, Builder, Format, false);
    }

}

/// <summary>
/// Case function which is similar to a list of 'ExpressionItems' interleaved with AST separators, containing values.
/// </summary>
public class SQLExpressionCaseFunction : SQLExpressionItemWithList
{
    /// <summary>
    /// The 'Item' compare item. In place of ... CASE T.VALUE_TYPE ... 'T.VALUE_TYPE' will be the compare item.
    /// </summary>
    public SQLExpressionItem Value;

    /// <summary>
    /// The else expression. In place of ...ELSE 'ETC' ... 'ETC' will be this expression.
    /// </summary>
    public SQLExpressionItem ElseExpression;

    /// <summary>
    /// Items holds the WHEN/THEN nodes in order, while Value and ElseExpression are separate AST
    /// fields.
    /// </summary>
    public SQLExpressionCaseFunction(BaseSyntaxProvider sp) : base(sp)
    {
    }

    /// <summary>
    /// Returns the AST fields.
    /// </summary>
    /// <param name="l">Ast Fields params.</param>
    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionCaseFunction).GetField("Value", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        l.Add(typeof(SQLExpressionCaseFunction).GetField("ElseExpression", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
    }

    /// <summary>
    /// Builds the passed sql 'Case Function'by passing the SQLBuilder and AST format options.
    /// </summary>
    /// <param name="Builder">The SQLBuilder.</param>
    /// <param name="Format">The AST format output.</param>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        // Produces "Case [value] When ... Then ... [Else x] End". The indent opened here is closed
        // just before End, so the WHEN and ELSE lines sit inside it. Else is written only when
        // ElseExpression is non-null.
        Builder.WriteKeyword("Case");
        Builder.Space(3);
        Builder.AddIndent(Format.IndentInPart);
        BuildASTField(Value, Builder, Format, false);
        for (int i = 0; i < Count; i++) {
            Builder.Space(0);
            Items[i].BuildSQL(Builder, Format);
            Builder.GoodNewLinePos(0);
        }
        if (ElseExpression != null) {
            Builder.Space(0);
            Builder.WriteKeyword("Else");
            Builder.Space(3);
            ElseExpression.BuildSQL(Builder, Format);
            Builder.GoodNewLinePos(0);
        }
        Builder.Space(0);
        Builder.EndIndent();
        Builder.WriteKeyword("End");
    }

}

/// <summary>
/// Aggregate call whose base form is "name(*)", such as a count of all rows. Subclasses reuse
/// BuildFunctionName and replace what goes inside the parentheses.
/// </summary>
public class SQLExpressionAggregate : SQLExpressionItem
{
    public SQLQualifiedName FuncName;

    public SQLExpressionAggregate(BaseSyntaxProvider sp) : base(sp)
    {
    }

    protected void BuildFunctionName(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        // Normalizes the name when the provider recognizes it as one of three aggregate kinds, or
        // when there is no provider and the name has a single part. Any other name is written
        // verbatim as an AST field.
        if (FuncName != null && ((SyntaxProvider !=null && (SyntaxProvider.IsNameOfPrefixedAggregate(FuncName) || SyntaxProvider.IsNameOfAggregate(FuncName) || SyntaxProvider.IsNameOfStarAggregate(FuncName))) ||
            (SyntaxProvider==null && FuncName.Count == 1))) {
            // A clone is normalized, so FuncName itself keeps its original spelling for later
            // builds.
            SQLQualifiedName normalized = (SQLQualifiedName)FuncName.Clone();
            if (SyntaxProvider != null)
                SyntaxProvider.AggregateNormalize(normalized);
            normalized.BuildQualifiedName(Builder, Format, IdentQuotation.IfNeed);
        } else
            BuildASTField(FuncName, Builder, Format, false);
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionAggregate).GetField("FuncName", BindingFlags.NonPublic |  BindingFlags.Public | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildFunctionName(Builder, Format);
        Builder.WriteSymbol("(*)");
    }

}

public class SQLExpressionAggregate1Param : SQLExpressionAggregate
{
    public SQLExpressionItem Param;

    public SQLExpressionAggregate1Param(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionAggregate1Param).GetField("Param", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
    }

    /// <summary>
    /// Writes "name(param)" with the single argument.
    /// </summary>
    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildFunctionName(Builder, Format);
        Builder.WriteSymbol("(");
        BuildASTField(Param, Builder, Format, false);
        Builder.WriteSymbol(")");
    }

}


/// <summary>
/// Single-argument aggregate with an optional Distinct or Unique keyword inside the parentheses.
/// Prefix is a plain value, so it is copied in Assign rather than registered as an AST field.
/// </summary>
public class SQLExpressionAggregate1ParamWPrefix : SQLExpressionAggregate1Param
{
    public SQLAggregateParamPrefixes Prefix;

    public SQLExpressionAggregate1ParamWPrefix(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void Assign(object Source)
    {
        base.Assign(Source);
        if (Source is SQLExpressionAggregate1ParamWPrefix) {
            Prefix = ((SQLExpressionAggregate1ParamWPrefix)Source).Prefix;
        }
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildFunctionName(Builder, Format);
        Builder.WriteSymbol("(");
        // Any other Prefix value writes nothing, leaving "name(param)".
        switch (Prefix) {
        case SQLAggregateParamPrefixes.Distinct:
            Builder.WriteKeyword("Distinct");
            Builder.Space(3);
            break;
        case SQLAggregateParamPrefixes.Unique:
            Builder.WriteKeyword("Unique");
            Builder.Space(3);
            break;
        }
        BuildASTField(Param, Builder, Format, false);
        Builder.WriteSymbol(")");
    }

}


/// <summary>
/// Aggregate with an argument list; the list node writes its own separators between the
/// parentheses.
/// </summary>
public class SQLExpressionAggregateWParams : SQLExpressionAggregate
{
    public SQLExpressionList Params;

    public SQLExpressionAggregateWParams(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override void GetASTFields(AstFieldList l)
    {
        base.GetASTFields(l);
        l.Add(typeof(SQLExpressionAggregateWParams).GetField("Params", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance));
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        BuildFunctionName(Builder, Format);
        Builder.WriteSymbol("(");
        BuildASTField(Params, Builder, Format, false);
        Builder.WriteSymbol(")");
    }

}
