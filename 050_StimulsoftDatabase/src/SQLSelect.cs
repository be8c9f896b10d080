/*
 * AST nodes for the parts of a SELECT statement: select-list items and their aliases, union
 * operators, GROUP BY, ORDER BY, WITH (common table expression) items, FROM sources with aliases,
 * and the join kinds. Each node writes itself in BuildSQLDirect through an SQLBuilder, following
 * the format options for new lines and indentation. The prepare pass fills metadata field lists.
 * SQLWithClause registers each CTE item in ACTEList before preparing its other children. Each
 * SQLFromSource adds itself to AFromSourceList and loads its columns through a query that returns
 * no rows. A CTE item copies the columns of the first SELECT in its subquery and then renames them
 * from an explicit column list. SimpleUnionOperator and SimpleExpression render a fragment to text
 * through the shared Helpers.InternalSQLBuilder.
 */
using System;

namespace Stimulsoft.Database
{
    /// <summary>
    /// An alias attached to a select-list expression. This base form writes only the Alias token,
    /// and the subclasses choose where the alias goes and which keyword comes with it.
    /// </summary>
    public class SQLAliasExpression : AstNode
    {
        #region Fields
        public AstToken Alias;
        #endregion

        public SQLAliasExpression(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLAliasExpression).GetField("Alias", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(Alias, Builder, Format, false);
        }
    }

    /// <summary>
    /// The "alias = expression" form. SQLSelectItemExpression places it before the expression,
    /// while the node itself still writes only the bare token.
    /// </summary>
    public class SQLAliasEqualsExpression : SQLAliasExpression
    {
        public SQLAliasEqualsExpression(BaseSyntaxProvider sp) : base(sp)
        { }
    }

    public class SQLAliasExpressionAlias : SQLAliasExpression
    {
        public SQLAliasExpressionAlias(BaseSyntaxProvider sp) : base(sp)
        { }
    }

    public class SQLAliasExpressionAsAlias : SQLAliasExpression
    {
        public SQLAliasExpressionAsAlias(BaseSyntaxProvider sp) : base(sp)
        { }

        /// <summary>
        /// Writes "As" followed by the alias token.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("As");
            Builder.Space(3);
            base.BuildSQLDirect(Builder, Format);
        }
    }

    public class SQLSelectItem : AstNode
    {
        public SQLSelectItem(BaseSyntaxProvider sp) : base(sp)
        { }
    }

    public class SQLSelectItems : AstNodeWithList
    {
        public SQLSelectItems(BaseSyntaxProvider sp) : base(sp)
        { }

        private SQLSelectItem GetItem(int i)
        {
            return (SQLSelectItem) this[i];
        }

        /// <summary>
        /// The typed Add hides the base Add. It applies only when the call is made through a
        /// reference typed as SQLSelectItems.
        /// </summary>
        public new int Add(SQLSelectItem ASelectItem)
        {
            return base.Add(ASelectItem);
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // A line break comes before the first item only when NewLineAfterPartKeywords is set.
            // Between items there is a comma, then a new line or a space depending on
            // SelectListFormat.NewLineAfterItem.
            if (Format.NewLineAfterPartKeywords)
            {
                Builder.NewLine();
            }
            for (var i = 0; i < Count; i++)
            {
                this[i].BuildSQL(Builder, Format);
                if (i < Count - 1)
                {
                    Builder.WriteSymbol(",");
                    Builder.NewLineOrSpace(Format.SelectListFormat.NewLineAfterItem, 1);
                }
            }
        }
    }

    public class SQLSelectItemAllColumns : SQLSelectItem
    {
        public SQLSelectItemAllColumns(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteSymbol("*");
        }
    }

    /// <summary>
    /// The "object.*" form: the database object is written, followed by ".*".
    /// </summary>
    public class SQLSelectItemAllTableColumns : SQLSelectItem
    {
        #region Fields
        public SQLDatabaseObject DatabaseObject;
        #endregion

        public SQLSelectItemAllTableColumns(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLSelectItemAllTableColumns).GetField("DatabaseObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(DatabaseObject, Builder, Format, false);
            Builder.WriteSymbol(".*");
        }
    }

    public class SQLSelectItemExpression : SQLSelectItem
    {
        #region Fields
        public SQLAliasExpression Alias;
        public SQLExpressionItem Expression;
        #endregion

        public SQLSelectItemExpression(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLSelectItemExpression).GetField("Alias", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSelectItemExpression).GetField("Expression", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        /// <summary>
        /// Example: for expression a+b with alias x, an equals alias gives "x = a+b", an As alias
        /// gives "a+b As x", and a plain alias gives "a+b x". Without an alias, only the expression
        /// is written.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if ((Alias != null) && ((object) Alias is SQLAliasEqualsExpression))
            {
                Alias.BuildSQL(Builder, Format);
                Builder.Space(3);
                Builder.WriteSymbol("=");
                Builder.Space(3);
            }
            BuildASTField(Expression, Builder, Format, false);
            if ((Alias != null) && !((object)Alias is SQLAliasEqualsExpression))
            {
                Builder.Space(3);
                Alias.BuildSQL(Builder, Format);
            }
        }
    }

    /// <summary>
    /// Holds the set-operator text and the All flag that BuildUnionOperator writes. The operator
    /// starts as "Union".
    /// </summary>
    public class SQLSubQueryExpression : AstNode
    {
        #region Fields
        private string fUnionOperator;
        private bool fAll;
        #endregion

        #region Accessors
        public string UnionOperator { get { return fUnionOperator; } set { fUnionOperator = value; } }
        public bool All { get { return fAll; } set { fAll = value; } }
        public string SimpleUnionOperator { get { return GetSimpleUnionOperator(); } }
        #endregion

        public SQLSubQueryExpression(BaseSyntaxProvider sp) : base(sp)
        {
            fUnionOperator = "Union";
        }

        /// <summary>
        /// Uses the shared internal builder. The text is read from Result right after the
        /// BeginBuild/EndBuild pair, using that builder's MainQueryFormat rather than any caller's
        /// format.
        /// </summary>
        private string GetSimpleUnionOperator()
        {
            Helpers.InternalSQLBuilder.BeginBuild();
            BuildUnionOperator(Helpers.InternalSQLBuilder, Helpers.InternalSQLBuilder.MainQueryFormat);
            Helpers.InternalSQLBuilder.EndBuild();
            return Helpers.InternalSQLBuilder.Result;
        }

        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLSubQueryExpression)
            {
                fUnionOperator = ((SQLSubQueryExpression)Source).UnionOperator;
                fAll = ((SQLSubQueryExpression)Source).All;
            }
        }

        /// <summary>
        /// Writes "Union", or "Union All" when All is set. Any other UnionOperator text is written
        /// the same way.
        /// </summary>
        public void BuildUnionOperator(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword(UnionOperator);
            if (All)
            {
                Builder.Space(3);
                Builder.WriteKeyword("All");
            }
        }
    }

    public class SQLGroupByList : SQLExpressionList
    {
        public SQLGroupByList(BaseSyntaxProvider sp) : base(sp)
        { }

        /// <summary>
        /// Writes "Group By" on a new line or after a space, depending on MainPartsFromNewLine, and
        /// indents the items by IndentInPart. The items are written through BuildSQLList with
        /// GroupByFormat, and EndIndent closes the indent that AddIndent opened.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            Builder.WriteKeyword("Group");
            Builder.Space(3);

            Builder.WriteKeyword("By");
            Builder.AddIndent(Format.IndentInPart);
            Builder.NewLineOrSpace(Format.NewLineAfterPartKeywords, 1);
            BuildSQLList(Builder, Format, Format.GroupByFormat);
            Builder.EndIndent();
        }
    }

    public class SQLOrderByItem : AstNode
    {
        #region Fields
        /// <summary>
        /// Only Expression is registered as an AST field. Sort is a plain value that only Assign
        /// copies.
        /// </summary>
        public SQLExpressionItem Expression;
        public SQLOrderByOrders Sort;
        #endregion

        public SQLOrderByItem(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLOrderByItem).GetField("Expression", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLOrderByItem)
            {
                Sort = ((SQLOrderByItem) Source).Sort;
            }
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(Expression, Builder, Format, false);
            // Any Sort other than Asc writes "Desc", while Asc writes nothing, so the output is
            // "col" or "col Desc".
            if (Sort != SQLOrderByOrders.Asc)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Desc");
            }
        }
    }

    public class SQLOrderByClause : AstNodeWithList
    {
        /// <summary>
        /// A typed indexer that hides the base indexer and casts each element to SQLOrderByItem. A
        /// non-SQLOrderByItem element makes the cast throw.
        /// </summary>
        public new SQLOrderByItem this[int i]
        {
            get
            {
                return GetItem(i);
            }
            set
            {
                SetItem(i, value);
            }
        }

        public SQLOrderByClause(BaseSyntaxProvider sp) : base(sp)
        { }

        public new SQLOrderByItem GetItem(int i)
        {
            return (SQLOrderByItem) base[i];
        }

        public new void SetItem(int i, SQLOrderByItem Value)
        {
            base[i] = Value;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // Same layout as the select list, except that the line-or-space choice between items
            // comes from OrderByFormat.NewLineAfterItem.
            if (Format.NewLineAfterPartKeywords)
            {
                Builder.NewLine();
            }
            for (var i = 0; i < Count; i++)
            {
                this[i].BuildSQL(Builder, Format);
                if (i < Count - 1)
                {
                    Builder.WriteSymbol(",");
                    Builder.NewLineOrSpace(Format.OrderByFormat.NewLineAfterItem, 1);
                }
            }
        }
    }

    /// <summary>
    /// One common table expression, written as Name, an optional (column list), then As (subquery).
    /// FieldsList holds its resulting columns. It is computed in PrepareAndFixup and is not
    /// registered as an AST field.
    /// </summary>
    public class SQLWithClauseItem : AstNode
    {
        #region Fields
        public AstTokenIdentifier Name;
        public SQLSubSelectStatement SubQuery;

        public MetadataFieldList FieldsList = null;
        public AstIdentifierList ColumnNamesList = null;
        #endregion

        public SQLWithClauseItem(BaseSyntaxProvider sp) : base(sp)
        {
            // FieldsList is created with a null argument and then given this node's syntax
            // provider.
            this.FieldsList = new MetadataFieldList(null);
            this.FieldsList.SyntaxProvider = this.SyntaxProvider;
        }
        
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLWithClauseItem).GetField("Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLWithClauseItem).GetField("ColumnNamesList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLWithClauseItem).GetField("SubQuery", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(Name, Builder, Format, false);

            // The column names are written in parentheses. The separator passed to BuildList is a
            // small token list holding a comma symbol followed by a space.
            if (ColumnNamesList != null)
            {
                Builder.WriteSymbol("(");
                Builder.AddIndent(Format.IndentInPart);
                AstNodeWithList list = new AstTokenList(SyntaxProvider);
                list.AddSymbol(",", false, 2);
                list.AddSpace(2);
                ColumnNamesList.BuildList(Builder, Format, list);
                Builder.EndIndent();
                Builder.WriteSymbol(")");
            }

            Builder.Space(2);
            Builder.WriteKeywordAndSpace("As", 3);

            Builder.WriteSymbol("(");
            Builder.AddIndent(Format.IndentInPart);
            // The subquery is written with Builder.FromSubQueryFormat instead of the caller's
            // Format, indented inside the parentheses.
            BuildASTField(SubQuery, Builder, Builder.FromSubQueryFormat, false);
            Builder.EndIndent();
            Builder.WriteSymbol(")");
        }

        /// <summary>
        /// A depth-first search for the first plain SELECT part. It descends into nested
        /// SQLSubQueryExpressions, moves on to the next item when a nested group yields nothing,
        /// and returns null when none is found. Any other entry is returned at once as the result.
        /// </summary>
        private SQLSubQuerySelectExpression FindFirstUnionSubQuery(SQLSubQueryExpressions AQuery)
        {
            SQLSubQueryExpression se;
            SQLSubQuerySelectExpression result = null;
            for (var i = 0; i < AQuery.Count; i++)
            {
                se = AQuery[i];
                if (se is SQLSubQueryExpressions)
                {
                    result = FindFirstUnionSubQuery(((SQLSubQueryExpressions)se));
                    if (result != null)
                    {
                        return result;
                    }
                }
                else
                {
                    result = (SQLSubQuerySelectExpression)se;
                    return result;
                }
            }
            return result;
        }

        public override void PrepareAndFixup(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            // FieldsList is rebuilt on every call: it is cleared, then copied from the first
            // SELECT found in the subquery.
            FieldsList.Clear();
            if (this.SubQuery != null)
            {
                SQLSubQuerySelectExpression se = FindFirstUnionSubQuery(SubQuery);
                FieldsList.Assign(se.FieldList);
            }
            // Names are applied by position. Example: a subquery with two columns and the list (a,
            // b, c) renames the two existing fields to a and b and adds a third field named c. A
            // shorter list leaves the remaining fields with their own names.
            if (ColumnNamesList != null)
            {
                MetadataField f;
                for (var i = 0; i < ColumnNamesList.Count; i++)
                {
                    if (i < FieldsList.Count)
                        f = FieldsList[i];
                    else
                        f = FieldsList.Add();
                    f.SetNameToken(ColumnNamesList[i]);
                }
            }
        }
    }

    /// <summary>
    /// The WITH clause: a list of SQLWithClauseItem nodes written after the "With" keyword.
    /// </summary>
    public class SQLWithClause : AstNodeWithList
    {
        public SQLWithClause(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("With");
            if (Format.NewLineAfterPartKeywords)
            {
                Builder.NewLine();
            }
            else
            {
                Builder.Space(3);
            }

            Builder.AddIndent(Format.IndentInPart);
            // The finally block closes the indent even if building an item throws, so the
            // builder's indent level stays balanced.
            try
            {
                for (var i = 0; i < Count; i++)
                {
                    this[i].BuildSQL(Builder, Format);
                    if (i < Count - 1)
                    {
                        Builder.WriteSymbol(",");
                        Builder.NewLine();
                    }
                }
            }
            finally
            {
                Builder.EndIndent();
            }
        }

        /// <summary>
        /// Replaces the usual recursion so the order is fixed. Each item is prepared in full and
        /// only then added to ACTEList, so while it is being prepared an item can find the items
        /// before it, but not itself. The remaining children are prepared after all items are
        /// registered, and this node's own PrepareAndFixup runs last.
        /// </summary>
        public override void PrepareAndFixupRecursive(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            SQLWithClauseItem withitem;
            System.Collections.ArrayList childs = new System.Collections.ArrayList();
            for (var i = 0; i < this.Count; i++)
            {
                withitem = (SQLWithClauseItem)this[i];
                withitem.PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);
                ACTEList.Add(withitem);
            }
            this.GetMyChildren(childs);
            // The items are taken out of the child list so they are not prepared a second time.
            for (var i = Count - 1; i >= 0; i--)
                childs.Remove(this[i]);
            for (var i = 0; i < childs.Count; i++)
                ((AstNodeBase)childs[i]).PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);
            this.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
        }
    }

    /// <summary>
    /// An alias for a FROM source. BuildSQLDirect and BuildAliasName both write only the identifier
    /// here.
    /// </summary>
    public class SQLAliasObjectAlias : AstNode
    {
        #region Fields
        public AstTokenIdentifier Alias;
        #endregion

        public SQLAliasObjectAlias(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLAliasObjectAlias).GetField("Alias", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(Alias, Builder, Format, false);
        }

        /// <summary>
        /// Not virtual, so it writes the bare name even for SQLAliasObjectAsAlias, whose
        /// BuildSQLDirect adds "As".
        /// </summary>
        public void BuildAliasName(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(Alias, Builder, Format, false);
        }
    }

    public class SQLAliasObjectAsAlias : SQLAliasObjectAlias
    {
        public SQLAliasObjectAsAlias(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("As");
            Builder.Space(3);
            BuildASTField(Alias, Builder, Format, false);
        }
    }

    /// <summary>
    /// The abstract base of FROM-clause sources. Subclasses write the source itself in
    /// BuildExpression, and BuildSQLDirect then appends the alias. FieldList holds the source's
    /// columns as found by CalcFieldList. JoinKind and JoinOn describe how this source joins the
    /// one before it.
    /// </summary>
    public abstract class SQLFromSource : AstNode
    {
        #region Fields
        public MetadataFieldList FieldList;
        public SQLJoinKind JoinKind;
        public SQLExpressionItem JoinOn;
        public SQLAliasObjectAlias Alias;
        #endregion

        #region Methods
        public abstract void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format);
        #endregion

        public SQLFromSource(BaseSyntaxProvider sp) : base(sp)
        {
            // FieldList takes this node's syntax provider. SetSyntaxProvider keeps the two in step
            // when the provider changes later.
            this.FieldList = new MetadataFieldList(null);
            this.FieldList.SyntaxProvider = this.SyntaxProvider;
        }

        /// <summary>
        /// Renders only the source expression, without the alias, through the shared internal
        /// builder and its MainQueryFormat.
        /// </summary>
        private string GetSimpleExpression()
        {
            Helpers.InternalSQLBuilder.BeginBuild();
            BuildExpression(Helpers.InternalSQLBuilder, Helpers.InternalSQLBuilder.MainQueryFormat);
            Helpers.InternalSQLBuilder.EndBuild();
            return Helpers.InternalSQLBuilder.Result;
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);

            l.Add(typeof(SQLFromSource).GetField("JoinKind", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLFromSource).GetField("JoinOn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLFromSource).GetField("Alias", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            this.FieldList.SyntaxProvider = this.SyntaxProvider;
        }

        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLFromSource)
            {
                this.FieldList.Assign(((SQLFromSource) Source).FieldList);
            }
        }

        public override void PrepareAndFixupRecursive(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // The source adds itself before recursing, so an enclosing source comes before any
            // source nested inside it in AFromSourceList.
            AFromSourceList.Add(this);
            base.PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildExpression(Builder, Format);
            BuildAlias(Builder, Format);
        }

        /// <summary>
        /// With no JoinKind, a comma is written, as in an old-style comma list. Otherwise the join
        /// keyword is written, for example "Left Outer Join".
        /// </summary>
        public void BuildJoinOperator(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (JoinKind != null)
            {
                JoinKind.BuildSQL(Builder, Format);
            }
            else
            {
                Builder.WriteSymbol(",");
            }
        }

        public void BuildAlias(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (Alias != null)
            {
                Builder.Space(3);
                Alias.BuildSQL(Builder, Format);
            }
        }

        public string SimpleExpression { get { return GetSimpleExpression(); } }

        /// <summary>
        /// Discovers columns by running a query that returns no rows. Example: if SimpleSQL returns
        /// "Orders", the query "select * from Orders where 0&lt;&gt;0" is passed to
        /// LoadFieldsForQuery to fill FieldList. An empty SimpleSQL result leaves FieldList empty.
        /// </summary>
        public virtual void CalcFieldList(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            this.FieldList.Clear();
            string query = SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipNothing, null, null);
            if (query != "")
            {
                query = "select * from " + query + " where 0<>0";
                AMetadataContainer.LoadFieldsForQuery(query, this.FieldList);
            }
        }

        public override void PrepareAndFixup(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // The base preparation runs first, then the field list is recalculated, which discards
            // whatever columns were there before.
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            CalcFieldList(ACTEList, AFromSourceList, AMetadataContainer);
        }
    }

    /// <summary>
    /// The base for join keywords. By default it reports neither side as outer. Cross and Inner
    /// keep that default, Left and Right each report their own side, and Full reports both.
    /// </summary>
    public class SQLJoinKind : AstNode
    {
        public SQLJoinKind(BaseSyntaxProvider sp) : base(sp)
        { }

        public virtual bool IsLeftOuter()
        {
            return false;
        }

        public virtual bool IsRightOuter()
        {
            return false;
        }
    }

    public class SQLJoinKindCross : SQLJoinKind
    {
        public SQLJoinKindCross(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Cross");
            Builder.Space(3);
            Builder.WriteKeyword("Join");
        }
    }

    public class SQLJoinKindInner : SQLJoinKind
    {
        public SQLJoinKindInner(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Inner");
            Builder.Space(3);
            Builder.WriteKeyword("Join");
        }
    }

    public class SQLJoinKindOuter : SQLJoinKind
    {
        #region Fields
        /// <summary>
        /// Controls only whether the optional "Outer" keyword is written, as in "Left Outer Join"
        /// versus "Left Join". IsLeftOuter and IsRightOuter do not depend on it.
        /// </summary>
        public bool Outer;
        #endregion

        public SQLJoinKindOuter(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLJoinKindOuter)
            {
                Outer = ((SQLJoinKindOuter)Source).Outer;
            }
        }
    }

    public class SQLJoinKindLeft : SQLJoinKindOuter
    {
        public SQLJoinKindLeft(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Left");
            if (Outer)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Outer");
            }
            Builder.Space(3);
            Builder.WriteKeyword("Join");
        }

        public override bool IsLeftOuter()
        {
            return true;
        }
    }

    public class SQLJoinKindRight : SQLJoinKindOuter
    {
        public SQLJoinKindRight(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Right");
            if (Outer)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Outer");
            }
            Builder.Space(3);
            Builder.WriteKeyword("Join");
        }

        public override bool IsRightOuter()
        {
            return true;
        }
    }

    public class SQLJoinKindFull : SQLJoinKindOuter
    {
        public SQLJoinKindFull(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Full");
            if (Outer)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Outer");
            }
            Builder.Space(3);
            Builder.WriteKeyword("Join");
        }

        /// <summary>
        /// A full join keeps unmatched rows from both sides, so it reports both sides as outer.
        /// </summary>
        public override bool IsLeftOuter()
        {
            return true;
        }

        public override bool IsRightOuter()
        {
            return true;
        }
    }
}
