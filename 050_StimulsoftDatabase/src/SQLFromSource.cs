/*
 * Models the sources a SELECT can read rows from: derived subqueries, table functions, tables or
 * views or CTE references, variables, and join lists. Each source writes its own SQL text and
 * fills its inherited FieldList in CalcFieldList. A subquery copies the columns of the first
 * SELECT in its union tree. A function loads the columns of a probe query that returns no rows. An
 * object reference uses the CTE or metadata object that PrepareAndFixup resolved earlier, so
 * PrepareAndFixup has to run before CalcFieldList. SQLFromItem keeps sources in join order with
 * their ON conditions; it exposes no columns itself, so star expansion walks its children.
 */
namespace Stimulsoft.Database
{
    #region SQLFromQuery
    /// <summary>
    /// A derived table: a parenthesized subquery used as a row source, whose columns come from that
    /// subquery.
    /// </summary>
    public class SQLFromQuery : SQLFromSource
    {
        /// <summary>
        /// The wrapped query; CalcFieldList takes this source's columns from its first SELECT
        /// branch.
        /// </summary>
        public SQLSubSelectStatement SubQuery;
        public AstIdentifierList ColumnNamesList;

        public SQLFromQuery(BaseSyntaxProvider sp) : base(sp)
        {
        }
        /// <summary>
        /// Appends the reflected FieldInfo of SubQuery and ColumnNamesList after the base class's
        /// entries; the name strings must match the declarations, since GetField returns null for a
        /// name it cannot find.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLFromQuery).GetField("SubQuery", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLFromQuery).GetField("ColumnNamesList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }
        public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // The parentheses are written here, and the subquery is laid out with
            // Builder.FromSubQueryFormat rather than the Format passed in.
            Builder.WriteSymbol("(");
            BuildASTField(SubQuery, Builder, Builder.FromSubQueryFormat, false);
            Builder.WriteSymbol(")");
        }

        /// <summary>
        /// Returns true as soon as the tree holds a source that is not itself a SQLFromItem,
        /// searching nested join groups depth first; an empty item, or one holding only empty
        /// nested groups, gives false.
        /// </summary>
        private bool CheckSelectHaveFrom(SQLFromItem s)
        {
            var result = false;
            for (int i = 0; i < s.Count; i++)
            {
                if (s[i] is SQLFromItem item)
                    result = CheckSelectHaveFrom(item);
                else result = true;

                if (result)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns true only if every SELECT branch in the union tree has a real FROM source and a
        /// non-empty select list; the loop stops at the first failing branch, and an empty tree
        /// gives true.
        /// </summary>
        private bool CheckHaveFromAndSelect(SQLSubQueryExpressions s)
        {
            var result = true;
            for (int i = 0; i < s.Count; i++)
            {
                if (s[i] is SQLSubQueryExpressions expressions)
                    result = CheckHaveFromAndSelect(expressions);
                else if (s[i] is SQLSubQuerySelectExpression selectExpression)
                {
                    result = CheckSelectHaveFrom(selectExpression.From);

                    if (result)
                        result = selectExpression.SelectItems.Count > 0;
                }

                if (!result)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Find in AQuery first SQLSubQuerySelectExpression
        /// </summary>
        private SQLSubQuerySelectExpression FindFirstUnionSubQuery(SQLSubQueryExpressions AQuery)
        {
            // Depth first: a nested group holding no SELECT returns null and the search moves on
            // to the next sibling, while the first non-group item ends the search at once. For
            // example, for (X union Y) union Z the result is X.
            SQLSubQueryExpression vItem;
            SQLSubQuerySelectExpression result = null;
            for (int i = 0; i < AQuery.Count; i++)
            {
                vItem = AQuery[i];
                if (vItem is SQLSubQueryExpressions)
                {
                    result = FindFirstUnionSubQuery((SQLSubQueryExpressions)vItem);
                    if (result != null)
                        return result;
                }
                else
                {
                    result = (SQLSubQuerySelectExpression)vItem;
                    return result;
                }
            }
            return result;
        }
        public override void CalcFieldList(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // Cleared first, so a union tree with no SELECT leaves this source with no columns
            // instead of stale ones; a union's columns are taken from its first branch only.
            this.FieldList.Clear();
            SQLSubQuerySelectExpression q = FindFirstUnionSubQuery(SubQuery);
            if (q != null)
                this.FieldList.Assign(q.FieldList);
        }

    }
    #endregion
    #region SQLFromFunction
    /// <summary>
    /// A function called in FROM whose result set is treated as a table.
    /// </summary>
    public class SQLFromFunction : SQLFromSource
    {
        public SQLFunction FromFunc;

        public SQLFromFunction(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLFromFunction).GetField("FromFunc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }
        public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(FromFunc, Builder, Format, false);
        }

        public override void CalcFieldList(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // The clone is changed instead of this node, so the real arguments in FromFunc stay
            // untouched while they are swapped for placeholders.
            SQLFromFunction newSQL = (SQLFromFunction)Clone();
            this.FieldList.Clear();
            int oldcount = newSQL.FromFunc.Count;
            newSQL.FromFunc.Clear();
            // One Null per original argument keeps the call's arity: a call with two arguments
            // becomes fn(Null, Null) in the clone.
            for (int i = 0; i < oldcount; i++)
            {
                var c = new SQLExpressionConstant(this.SyntaxProvider);
                c.AddKeyword("Null", false, TokenFlags.tfSymbol);
                newSQL.FromFunc.Add(c);
            }
            // 0<>0 is never true, so the probe returns no rows and only its column layout is
            // loaded into FieldList, from text shaped like select * from fn(Null, Null) where
            // 0<>0.
            AMetadataContainer.LoadFieldsForQuery("select * from " + newSQL.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipNothing) + " where 0<>0", this.FieldList);
        }


    }
    #endregion
    #region SQLFromBuiltInFunction
    /// <summary>
    /// Adds nothing to SQLFromFunction; it writes SQL and loads its columns the same way.
    /// </summary>
    public class SQLFromBuiltInFunction : SQLFromFunction
    {
        public SQLFromBuiltInFunction(BaseSyntaxProvider sp) : base(sp)
        {
        }
    }
    #endregion
    #region SQLFromObject
    /// <summary>
    /// A named table or view, or a reference to a WITH item, resolved by PrepareAndFixup.
    /// </summary>
    public class SQLFromObject : SQLFromSource
    {

        /// <summary>
        /// Set by PrepareAndFixup when the name matches a WITH item; when set, CalcFieldList uses
        /// it and ignores the metadata object.
        /// </summary>
        internal SQLWithClauseItem CTEObject;
        /// <summary>
        /// Looked up by full name in the metadata container only when no CTE matched; set to null
        /// when a CTE did match.
        /// </summary>
        internal MetadataObject fMetadataObject;
        public SQLDatabaseObject FromObj;

        public MetadataObject MetadataObject
        {
            get
            {
                return this.fMetadataObject;
            }
        }

        public SQLFromObject(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLFromObject).GetField("FromObj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }
        public override void Assign(object Source)
        {
            base.Assign(Source);
            // The CTE binding is not copied, so the copy has none until PrepareAndFixup resolves
            // it again in its own scope.
            this.CTEObject = null;
        }

        public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            FromObj.BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
        }

        /// <summary>
        /// Find in AQuery first SQLSubQuerySelectExpression
        /// </summary>
        private SQLSubQuerySelectExpression FindFirstUnionSubQuery(SQLSubQueryExpressions AQuery)
        {
            SQLSubQueryExpression vItem;
            SQLSubQuerySelectExpression result = null;
            for (int i = 0; i < AQuery.Count; i++)
            {
                vItem = AQuery[i];
                if (vItem is SQLSubQueryExpressions)
                {
                    result = FindFirstUnionSubQuery((SQLSubQueryExpressions)vItem);
                    if (result != null)
                        return result;
                }
                else
                {
                    result = vItem as SQLSubQuerySelectExpression;
                    return result;
                }
            }
            return result;
        }

        public override void CalcFieldList(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // Three cases follow: a known metadata object, an unknown object, and a CTE reference.
            if (this.CTEObject == null)
            {
                if (this.MetadataObject != null)
                {

                    // Fields are loaded on first use and never in offline mode, where whatever is
                    // already loaded is copied as is.
                    if (!this.MetadataObject.Fields.Loaded && !AMetadataContainer.OfflineMode)
                        this.MetadataObject.LoadFields();
                    this.FieldList.Assign(this.MetadataObject.Fields);
                    this.FieldList.SyntaxProvider = this.SyntaxProvider;
                    for (int i = 0; i < this.FieldList.Count; i++)
                    {
                        MetadataField vResultField = this.FieldList[i];
                        vResultField.fUsedDatabaseObjects.AddObject(this.MetadataObject, this.MetadataObject.FullName);
                        // Index i is used on both lists, so this relies on Assign having copied
                        // MetadataObject.Fields in the same order and count: result field i
                        // describes column i of the object.
                        MetadataField vColumn = this.MetadataObject.Fields[i];
                        vResultField.fUsedDatabaseObjectColumns.AddColumn(this.MetadataObject, this.MetadataObject.FullName, vColumn, vColumn.Name);
                    }
                }
                else
                {
                    try
                    {
                        // Unknown object: the base class supplies the columns, and each is tagged
                        // with the FROM name alone because there is no metadata object; if any
                        // step throws, the source ends with no columns instead of passing the
                        // error on.
                        base.CalcFieldList(ACTEList, AFromSourceList, AMetadataContainer);
                        for (int i = 0; i < this.FieldList.Count; i++)
                        {
                            MetadataField vResultField = this.FieldList[i];
                            vResultField.fUsedDatabaseObjects.AddObject(null, this.FromObj);
                            vResultField.fUsedDatabaseObjectColumns.AddColumn(null, this.FromObj, null, vResultField.Name);
                        }
                    }
                    catch
                    {
                        this.FieldList.Clear();
                    }
                }
            }
            else
            {
                this.FieldList.Clear();
                // CTE reference: the columns are those of the first SELECT in the CTE's query, and
                // a CTE with no query yields none.
                if (this.CTEObject.SubQuery != null)
                {
                    var sSqlExp = FindFirstUnionSubQuery(this.CTEObject.SubQuery);
                    this.FieldList.Assign(sSqlExp.FieldList);
                }
            }
        }
        public override void PrepareAndFixup(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // Scans from the end of ACTEList, so of two entries with the same name the later one
            // wins. Only a name made of one plain identifier can match; a qualified name such as
            // s.t always goes to the metadata lookup.
            for (int i = ACTEList.Count - 1; i >= 0; i--)
            {
                if (this.FromObj != null && this.FromObj.Count == 1 && this.FromObj[0] is AstTokenIdentifier && this.SyntaxProvider.CompareIdentifiers(((SQLWithClauseItem)ACTEList[i]).Name, (AstTokenIdentifier)this.FromObj[0]) == 0)
                {
                    this.CTEObject = (SQLWithClauseItem)ACTEList[i];
                    break;
                }
            }
            if (this.CTEObject == null)
                this.fMetadataObject = AMetadataContainer.FindObjectByFullName((SQLQualifiedName)this.FromObj);
            else
                this.fMetadataObject = null;
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            // Links the name node back to this source; this runs after the base preparation on
            // every call.
            if (FromObj != null)
                FromObj.Datasource = this;
        }


    }
    #endregion
    #region SQLFromVariable
    /// <summary>
    /// A variable used as a row source; it writes only its name and keeps the base column
    /// computation.
    /// </summary>
    public class SQLFromVariable : SQLFromSource
    {

        public AstTokenIdentifier FromVar;

        public SQLFromVariable(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLFromVariable).GetField("FromVar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }
        public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(FromVar, Builder, Format, false);
        }
    }
    #endregion
    #region SQLFromItem
    /// <summary>
    /// Ordered list of sources: item 0 is the leading source, and each later item holds the
    /// JoinKind and JoinOn that link it to the items before it.
    /// </summary>
    public class SQLFromItem : SQLFromSource
    {
        private System.Collections.ArrayList fItems;
        public SQLFromItem(BaseSyntaxProvider sp) : base(sp)
        {
            fItems = new System.Collections.ArrayList();
        }
        private int GetCount()
        {
            return fItems.Count;
        }
        private SQLFromSource GetItem(int i)
        {
            return (SQLFromSource)fItems[i];
        }
        public override void Assign(object Source)
        {
            base.Assign(Source);
            // Deep copy: every child is cloned, so copy and source share no child nodes; a source
            // of another type leaves the current children unchanged.
            if (Source is SQLFromItem source)
            {
                this.Clear();
                for (int i = 0; i < source.Count; i++)
                {
                    this.Add((SQLFromSource)source.GetItem(i).Clone());
                }
            }
        }
        /// <summary>
        /// Children are reported after the base class's own, in join order, so recursive passes
        /// reach every joined source.
        /// </summary>
        public override void GetMyChildren(System.Collections.ArrayList l)
        {
            base.GetMyChildren(l);
            for (int i = 0; i < this.Count; i++)
                l.Add(this[i]);
        }
        /// <summary>
        /// Nested join groups are put in parentheses so their grouping survives in the text; plain
        /// sources are written bare.
        /// </summary>
        private void BuildItem(ref SQLBuilder Builder, ref SQLBuilderSelectFormat Format, SQLFromSource i)
        {
            if (i is SQLFromItem)
                Builder.WriteSymbol("(");
            Builder.AddIndent(Format.IndentInPart);
            i.BuildSQL(Builder, Format);
            Builder.EndIndent();
            if (i is SQLFromItem)
                Builder.WriteSymbol(")");
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // An item with a JoinKind gets a break or space before its join operator and then
                // NewLineAfterJoin after it; an item without one gets NewLineAfterDatasource only
                // after the operator.
                if (i > 0)
                {
                    if (this[i].JoinKind != null)
                        Builder.NewLineOrSpace(Format.FromClauseFormat.NewLineAfterDatasource, 1);
                    GetItem(i).BuildJoinOperator(Builder, Format);
                    if (this[i].JoinKind == null)
                        Builder.NewLineOrSpace(Format.FromClauseFormat.NewLineAfterDatasource, 1);
                    else Builder.NewLineOrSpace(Format.FromClauseFormat.NewLineAfterJoin, 1);
                }
                BuildItem(ref Builder, ref Format, GetItem(i));
                // The ON condition follows its source on the same line and uses the join condition
                // format's indentation for nested conditions.
                if (this[i].JoinOn != null)
                {
                    Builder.Space(3);
                    Builder.WriteKeyword("On");
                    Builder.Space(3);
                    Builder.AddIndent(Format.FromClauseFormat.JoinConditionFormat.IndentNestedConditions);
                    this[i].JoinOn.BuildSQLCosmetic(Builder, Format, Format.FromClauseFormat.JoinConditionFormat, 0);
                    Builder.EndIndent();
                }
            }
        }

        public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            this.BuildSQL(Builder, Format);
        }

        public int Count
        {
            get { return this.GetCount(); }
        }
        public SQLFromSource this[int index]
        {
            get { return this.GetItem(index); }
        }
        public int Add(SQLFromSource Joined)
        {
            return fItems.Add(Joined);
        }
        public int IndexOf(SQLFromSource fs)
        {
            return fItems.IndexOf(fs);
        }
        public void Delete(int i)
        {
            fItems.RemoveAt(i);
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException when _sql is not in the list, because IndexOf then
        /// gives -1.
        /// </summary>
        public SQLFromSource Extract(SQLFromSource _sql)
        {
            SQLFromSource result = (SQLFromSource)fItems[fItems.IndexOf(_sql)];
            fItems.Remove(_sql);
            return result;
        }
        public SQLFromSource Extract(int i)
        {
            SQLFromSource result = (SQLFromSource)fItems[i];
            fItems.RemoveAt(i);
            return result;
        }
        public void Clear()
        {
            fItems.Clear();
        }

        public override void CalcFieldList(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            // A join list exposes no columns of its own; SQLSubQuerySelectExpression expands a
            // star by descending into the children instead.
            this.FieldList.Clear();
        }


    }
    #endregion
    #region SQLFromClause
    /// <summary>
    /// The top-level FROM list of a SELECT; it behaves exactly as SQLFromItem.
    /// </summary>
    public class SQLFromClause : SQLFromItem
    {
        public SQLFromClause(BaseSyntaxProvider sp) : base(sp)
        {
        }
    }
    #endregion
}
