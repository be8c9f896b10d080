/*
 * Holds one row of a query-builder criteria grid: an expression tree, an optional alias, a list of
 * per-column condition trees, a select flag, a sort type and a group-by role. Text typed into the
 * grid arrives through the string properties. The setters parse it with the query builder's syntax
 * provider, bind names against the datasources of the owning list's FROM clause, rewrap or unwrap
 * aggregate nodes, and finish with NotifySQLUpdated. Sort order is shared state: an item's
 * position in the owning list's fOrderByItems is its sort order, and SetSortType, Clear,
 * CheckItemProperties and Dispose keep that membership in step with fSortType. Finished SQL leaves
 * through CreateResultAST, GetOrderByItem and GetASTChildren. Most setters return at once while
 * the owning list reports IsListLoading.
 */
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Keeps the type out of the Windows Forms designer toolbox. The AST fields below are the real
    /// state, and the string properties are text views computed from them on each read.
    /// </summary>
    [ToolboxItem(false)]
    public class CriteriaItem : 
        ControlOwner
    {
        /// <summary>
        /// Set with an `as` cast in the constructor. Dispose and nearly every setter use it without
        /// a null check, so the owner has to be a CriteriaList.
        /// </summary>
        internal CriteriaList fList;
        /// <summary>
        /// Written only through SetSelect, which refuses true for expressions that IsCanSelect
        /// rejects, and directly by LoadFromAST for select items. Clear leaves it untouched.
        /// </summary>
        private bool fSelect;
        /// <summary>
        /// ItemSortType.None means the item is absent from fList.fOrderByItems. Any other value
        /// means it is present, and SetSortType maintains that pairing.
        /// </summary>
        private ItemSortType fSortType;
        /// <summary>
        /// Rewritten from the tree by CalcGroupByType after every expression load. That method only
        /// yields Expression, Aggregate or AggregateStar, so Where, Group By and Having come only
        /// from SetCondition or the name and property setters.
        /// </summary>
        private GroupByType fGroupByType;
        /// <summary>
        /// Derived by CalcColumnAndDatasource. It is non-null only when the expression, with its
        /// brackets stripped, is a single column reference.
        /// </summary>
        private SQLObjectColumn fColumn;
        /// <summary>
        /// Also derived by CalcColumnAndDatasource. It is set for a single column and for a table.*
        /// select item, and is compared against a destroyed datasource in
        /// NotifyDatasourceDestroyingInternal.
        /// </summary>
        private SQLFromSource fDatasource;
        /// <summary>
        /// Holds either an SQLSelectItem, such as an all-columns item, or an SQLExpressionItem. In
        /// the aggregate roles the aggregate node is stored here and the user's expression sits
        /// inside it as its parameter.
        /// </summary>
        internal AstNode astExpression;
        /// <summary>
        /// Null when the row has no alias, in which case GetAlias returns an empty string.
        /// </summary>
        protected SQLAliasExpression astAlias;
        /// <summary>
        /// One slot for each criteria column of the grid. A null slot is an empty cell. Trailing
        /// nulls are trimmed by ShrinkConditionList, while interior nulls stay so that column
        /// indices remain aligned.
        /// </summary>
        internal System.Collections.ArrayList astConditions;

        /// <summary>
        /// Created once in the constructor and bound to this item.
        /// </summary>
        public readonly ConditionsWrapper Conditions;

        /// <summary>
        /// The setter goes through SetSelect, which throws when true is requested for an expression
        /// that cannot appear in the select list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Select
        {
            get
            {
                return this.fSelect;
            }
            set
            {
                this.SetSelect(value);
            }
        }

        /// <summary>
        /// Reading renders the stored tree as SQL text, showing only the parameter of an aggregate.
        /// Writing parses the text back into a tree through SetExpression.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Expression
        {
            get
            {
                return this.GetExpression();
            }
            set
            {
                this.SetExpression(value);
            }
        }

        /// <summary>
        /// An empty string means no alias. Setting one is ignored for expressions that
        /// IsSupportsAlias rejects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Alias
        {
            get
            {
                return this.GetAlias();
            }
            set
            {
                this.SetAlias(value);
            }
        }

        /// <summary>
        /// The setter also adds the item to, or removes it from, the owning list's order-by list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemSortType SortType
        {
            get
            {
                return this.fSortType;
            }
            set
            {
                this.SetSortType(value);
            }
        }

        /// <summary>
        /// Reading indexes Helpers.SortTypeNames by the enum value. Writing accepts the localized
        /// "Descending" text, and any other non-empty text means ascending.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SortTypeName
        {
            get
            {
                return this.GetSortTypeName();
            }
            set
            {
                this.SetSortTypeName(value);
            }
        }

        /// <summary>
        /// A zero-based position in fList.fOrderByItems, or -1 when the item is not sorted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SortOrder
        {
            get
            {
                return this.GetSortOrder();
            }
            set
            {
                this.SetSortOrder(value);
            }
        }

        /// <summary>
        /// The one-based text form of SortOrder, empty when unsorted. Writing it may move the item
        /// within the order-by list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SortOrderName
        {
            get
            {
                return this.GetSortOrderName();
            }
            set
            {
                this.SetSortOrderName(value);
            }
        }

        /// <summary>
        /// Unlike GroupByTypeName, this setter only stores the value. The tree is not rewrapped and
        /// no update notification is sent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupByType GroupByType
        {
            get
            {
                return this.fGroupByType;
            }
            set
            {
                this.fGroupByType = value;
            }
        }

        /// <summary>
        /// The grid-facing text of the group-by role. For aggregates this is the function name,
        /// optionally followed by " Distinct", and writing it rebuilds the aggregate wrapping of
        /// the tree.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string GroupByTypeName
        {
            get
            {
                return this.GetGroupByTypeName();
            }
            set
            {
                this.SetGroupByTypeName(value);
            }
        }

        /// <summary>
        /// Derived by CalcColumnAndDatasource, never assigned from outside.
        /// </summary>
        public SQLFromSource Datasource
        {
            get
            {
                return this.fDatasource;
            }
        }

        /// <summary>
        /// Null for anything other than a single (possibly bracketed) column reference.
        /// </summary>
        public SQLObjectColumn Column
        {
            get
            {
                return this.fColumn;
            }
        }

        /// <summary>
        /// Counts interior null slots as well. Only trailing nulls are removed by
        /// ShrinkConditionList.
        /// </summary>
        public int ConditionCount
        {
            get 
            { 
                return this.astConditions.Count; 
            }
        }

        /// <summary>
        /// The condition list and its wrapper are created here. The expression stays null until one
        /// of the load or set paths runs.
        /// </summary>
        public CriteriaItem(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
            : base(AOwner, qb, usq)
        {
            this.fList = AOwner as CriteriaList;
            this.astConditions = new System.Collections.ArrayList();
            this.Conditions = new ConditionsWrapper(this);
        }

        /// <summary>
        /// When neither the list nor the query builder is itself being torn down, the row unlinks
        /// itself from both Items and the order-by list and notifies inside the list's
        /// BeginUpdate/EndUpdate pair. During bulk teardown that bookkeeping is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.fList.IsDisposing && !this.QueryBuilder.IsDisposing)
            {
                this.fList.BeginUpdate();
                try
                {
                    this.fList.Items.Remove(this);
                    this.fList.fOrderByItems.Remove(this);
                    this.fList.NotifySQLUpdated();
                }
                finally
                {
                    this.fList.EndUpdate();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the token of the alias identifier. A missing alias node, or a node without an
        /// identifier, both give an empty string.
        /// </summary>
        private string GetAlias()
        {
            if ((this.astAlias != null) && (this.astAlias.Alias != null))
                return this.astAlias.Alias.Token;
            else
                return "";
        }

        /// <summary>
        /// Example: " total " is trimmed to "total". If that differs from the current alias and the
        /// expression supports aliases, the alias node is created on first use and given a new
        /// identifier token. An empty value, or an expression that cannot take an alias, removes
        /// any existing alias instead.
        /// </summary>
        private void SetAlias(string Value)
        {
            // While the list is loading, grid writes are ignored so they cannot overwrite trees
            // being loaded.
            if (this.fList.IsListLoading)
                return;
            if (!string.IsNullOrEmpty(Value))
                Value = Value.Trim();
            if (Value != this.Alias)
            {
                // IsSupportsAlias is true only when astExpression is non-null, so the
                // SyntaxProvider reads below cannot hit a null expression.
                if (this.IsSupportsAlias() && !string.IsNullOrEmpty(Value))
                {
                    this.BeginUpdate();
                    try
                    {
                        if (this.astAlias == null)
                            this.astAlias = new SQLAliasExpressionAsAlias(this.astExpression.SyntaxProvider);
                        this.astAlias.Alias = new AstTokenIdentifier(this.astExpression.SyntaxProvider, Value, false);
                        this.NotifySQLUpdated();
                    }
                    finally
                    {
                        this.EndUpdate();
                    }
                }
                else if (this.astAlias != null)
                {
                    this.BeginUpdate();
                    try
                    {
                        this.astAlias = null;
                        this.NotifySQLUpdated();
                    }
                    finally
                    {
                        this.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Only a change of value does anything.
        /// </summary>
        private void SetSelect(bool Value)
        {
            if (Value != this.Select)
            {
                this.BeginUpdate();
                try
                {
                    // The exception is thrown inside the try, so EndUpdate still runs and fSelect
                    // keeps its old value.
                    if (Value && !this.IsCanSelect())
                        throw new Exception("Cannot select this expression");
                    this.fSelect = Value;
                    this.NotifySQLUpdated();
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Example: with the tree SUM(price) and a stored role that matches what the tree implies,
        /// the result is "price". A parameterless aggregate such as COUNT(*) gives "*". With no
        /// expression the result is an empty string.
        /// </summary>
        private string GetExpression()
        {
            AstNode node = this.astExpression;
            if (node != null)
            {
                // Unwrapping happens only when fGroupByType agrees with CalcGroupByType.
                // Otherwise, for instance after GroupByType was assigned directly, the whole
                // aggregate call is rendered.
                if ((node is SQLExpressionItem) && (node is SQLExpressionAggregate) && (this.CalcGroupByType() == this.fGroupByType))
                {
                    if (node is SQLExpressionAggregate1Param)
                    {
                        node = ((SQLExpressionAggregate1Param)node).Param;
                    }
                    else
                    {
                        node = null;
                    }
                }
                if (node != null)
                {
                    // The SQL text is produced from a clone of the node, using the query builder's
                    // quoting, prefix-skipping and default database and schema settings.
                    node = (AstNode)node.Clone();
                    return node.SimpleSQL(this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                }
                return "*";
            }
            else
                return "";
        }

        /// <summary>
        /// Parses grid text into the row's tree. The old tree is kept in `ast`, so that an existing
        /// aggregate can be wrapped around the new expression after parsing. Afterwards the role,
        /// column, properties, subqueries and alias are all recomputed.
        /// </summary>
        private void SetExpression(string Value)
        {
            if (this.fList.IsListLoading)
                return;
            // Empty text does more than clear the expression: Clear also drops the alias,
            // conditions, sort and role, then notifies.
            if (string.IsNullOrEmpty(Value))
            {
                this.astExpression = null;
                this.Clear();
                return;
            }
            Value = Value.Trim();
            // Compares against the current rendered text, so retyping the same expression leaves
            // the tree and any aggregate wrapping untouched.
            if (Value != this.Expression)
            {
                if ((this.QueryBuilder != null) && (this.QueryBuilder.SyntaxProvider != null))
                {
                    this.BeginUpdate();
                    var ast = this.astExpression;
                    SQLAliasExpression alias = null;
                    try
                    {
                        this.astExpression = null;
                        // A bare identifier is first matched against the fields of the FROM
                        // datasources.
                        if (this.QueryBuilder.SyntaxProvider.IsValidIdent(Value))
                        {
                            var dgs = new System.Collections.ArrayList();
                            {
                                DatasourceGroup dg = this.fList.UnionSubQuery.FromClause;
                                if (dg != null)
                                    dg.GetDatasources(dgs);
                            }
                            // The scan runs from the last datasource to the first and stops at the
                            // first match. A field name present in several sources therefore binds
                            // to the source that comes latest in the list.
                            for (int i = dgs.Count - 1; i >= 0; i--)
                            {
                                DataSource ds = (DataSource)dgs[i];
                                if (ds.astFromSource.FieldList.FindFieldByName(Value) != -1)
                                {
                                    this.astExpression = new SQLExpressionColumn(this.QueryBuilder.SyntaxProvider);
                                    ((SQLExpressionColumn)this.astExpression).Column = new SQLObjectColumn(((SQLExpressionColumn)this.astExpression).SyntaxProvider);
                                    ((SQLExpressionColumn)this.astExpression).Column.Datasource = ds.astFromSource;
                                    ((SQLExpressionColumn)this.astExpression).Column.AddName(Value, false);
                                    break;
                                }
                            }
                        }
                        if (this.astExpression == null)
                        {
                            AstNode ast2;

                            try
                            {
                                // Parse failures are swallowed and simply lead to the next
                                // attempt.
                                this.astExpression = this.QueryBuilder.SyntaxProvider.ParseSelectItem(Value);
                            }
                            catch
                            {
                                this.astExpression = null;
                            }
                            if (this.astExpression != null)
                            {
                                // A parsed select item carrying an alias, such as `price * 2 AS
                                // total`, is split apart. The alias is kept aside and reapplied
                                // through the Alias setter near the end, and the bare expression
                                // becomes astExpression.
                                if (this.astExpression is SQLSelectItemExpression)
                                {
                                    if (((SQLSelectItemExpression)this.astExpression).Alias != null)
                                    {
                                        alias = ((SQLSelectItemExpression)this.astExpression).Alias;
                                        ((SQLSelectItemExpression)this.astExpression).Alias = null;
                                    }
                                    ast2 = this.astExpression;
                                    this.astExpression = ((SQLSelectItemExpression)this.astExpression).Expression;
                                    ((SQLSelectItemExpression)ast2).Expression = null;
                                    ast2 = null;
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Text the select-item parser rejects gets a second chance as
                                    // a logical expression.
                                    this.astExpression = this.QueryBuilder.SyntaxProvider.ParseLogicalExpression(Value, true);
                                }
                                catch
                                {
                                    this.astExpression = null;
                                }
                            }
                        }
                        //Is a constant
                        if (this.astExpression == null)
                        {
                            // Text that neither parser accepts is stored as a single-quoted string
                            // constant containing the trimmed text exactly as typed.
                            this.astExpression = new SQLExpressionConstant(this.QueryBuilder.SyntaxProvider);
                            ((SQLExpressionConstant)this.astExpression).AddString("'" + Value + "'", false, 2);
                        }
                        if (this.astExpression != null)
                        {
                            System.Collections.ArrayList datasources = new System.Collections.ArrayList();
                            System.Collections.ArrayList expressions = new System.Collections.ArrayList();
                            this.astExpression.SyntaxProvider = QueryBuilder.SyntaxProvider;
                            // The tree is simplified, then bound against the datasources and
                            // expressions collected by GatherPrepareAndFixupContext, so column
                            // references point at concrete sources.
                            this.astExpression.SimplifyTreeRecursive();
                            this.GatherPrepareAndFixupContext(datasources, expressions, true);
                            this.astExpression.PrepareAndFixupRecursive(datasources, expressions, QueryBuilder.MetadataContainer);
                            if (ast != null)
                            {
                                // Switching between an expression item and a select item clears
                                // all conditions, since conditions only apply to expression rows.
                                if ((((ast is SQLExpressionItem) && (this.astExpression is SQLSelectItem))) || (((ast is SQLSelectItem) && (this.astExpression is SQLExpressionItem))))
                                    this.astConditions.Clear();
                            }
                        }
                        // The row was an aggregate before the edit, so the newly typed expression
                        // is put back inside that aggregate. This step expects `ast`, the previous
                        // tree, to be an aggregate node.
                        if (((this.GroupByType == GroupByType.AggregateStar)) || ((this.GroupByType == GroupByType.Aggregate)))
                        {
                            SQLExpressionAggregate aggr = (SQLExpressionAggregate)ast;
                            if (this.astExpression is SQLExpressionItem)
                            {
                                //Aggregate with param
                                if (aggr is SQLExpressionAggregate1Param)
                                {
                                    // Example: previous SUM(price) and new text qty give SUM(qty).
                                    // The old parameter is left in `ast` and is no longer
                                    // referenced.
                                    ast = ((SQLExpressionAggregate1Param)aggr).Param;
                                    ((SQLExpressionAggregate1Param)aggr).Param = (SQLExpressionItem)this.astExpression;
                                    this.astExpression = aggr;
                                }
                                else
                                {
                                    // A parameterless aggregate, such as COUNT(*), that now
                                    // receives an expression becomes a one-parameter aggregate,
                                    // but only when its function name is a known aggregate or
                                    // prefixed aggregate. Otherwise the new expression stays
                                    // unwrapped.
                                    if ((((aggr.GetType() == typeof(SQLExpressionAggregate))))
                                        && ((((this.QueryBuilder.SyntaxProvider.IsNameOfAggregate(aggr.FuncName))) || ((this.QueryBuilder.SyntaxProvider.IsNameOfPrefixedAggregate(aggr.FuncName))))))
                                    {
                                        if (this.QueryBuilder.SyntaxProvider.IsNameOfPrefixedAggregate(aggr.FuncName))
                                        {
                                            var res = new SQLExpressionAggregate1ParamWPrefix(this.QueryBuilder.SyntaxProvider);
                                            res.Param = (SQLExpressionItem)this.astExpression;
                                            aggr = res;
                                        }
                                        else
                                        {
                                            var res = new SQLExpressionAggregate1Param(this.QueryBuilder.SyntaxProvider);
                                            res.Param = (SQLExpressionItem)this.astExpression;
                                            aggr = res;
                                        }
                                        // The function name is cloned from the previous aggregate,
                                        // so the new node does not share a name object with the
                                        // old tree.
                                        aggr.FuncName = (((SQLExpressionAggregate)ast)).FuncName.Clone();
                                        this.astExpression = aggr;
                                    }
                                }
                            }
                            else
                                //Aggregate without param
                                if (this.astExpression is SQLSelectItem)
                                {
                                    // New text parsed as a select item such as *, while the
                                    // previous tree was a plain parameterless aggregate: the old
                                    // aggregate is kept as the expression. COUNT(*) therefore
                                    // survives typing "*".
                                    if (aggr.GetType() == typeof(SQLExpressionAggregate))
                                    {
                                        ast = null;
                                        this.astExpression = aggr;
                                    }
                                    else
                                        if ((aggr is SQLExpressionAggregate1Param) && (this.QueryBuilder.SyntaxProvider.IsNameOfStarAggregate(aggr.FuncName)))
                                        {
                                            // A previous one-parameter aggregate whose name is
                                            // also a star aggregate becomes a parameterless
                                            // aggregate with the same name. Example: COUNT(x) with
                                            // new text * gives COUNT(*).
                                            SQLExpressionAggregate res = new SQLExpressionAggregate(this.QueryBuilder.SyntaxProvider);
                                            res.FuncName = aggr.FuncName.Clone();
                                            this.astExpression = res;
                                        }
                                }
                        }
                        // This overwrites any Where, Group By or Having role with what the tree
                        // implies, which is Expression for a non-aggregate tree.
                        this.fGroupByType = this.CalcGroupByType();
                        this.CalcColumnAndDatasource();
                        // CheckItemProperties may clear the alias, select flag, sort and
                        // conditions that the new expression can no longer support.
                        this.CheckItemProperties();
                        this.LoadSubQueries(this.astExpression);
                        // The alias is applied after CheckItemProperties, so the Alias setter's
                        // support check runs against the final tree.
                        if (alias != null)
                            this.Alias = alias.Alias.Token;
                        this.NotifySQLUpdated();
                    }
                    finally
                    {
                        this.EndUpdate();
                    }
                }
                else
                    throw new Exception("No syntax provider!");
            }
        }

        /// <summary>
        /// For the aggregate roles the name comes from the tree. For the other roles it is a fixed
        /// string.
        /// </summary>
        private string GetGroupByTypeName()
        {
            string result;
            // Indexed by the enum value, so the order of this array has to follow the declaration
            // order of GroupByType.
            string[] groupByTypeNames = new string[]
			{
				"Expression",
				"Group By",
				"Having",
				"Where",
				"AggregateStar",
				"Aggregate"
			};
            if (((this.GroupByType == GroupByType.AggregateStar)) || ((this.GroupByType == GroupByType.Aggregate)))
            {
                // In the aggregate roles the expression is expected to be an aggregate node. The
                // name list consulted depends on the node kind: prefixed, one-parameter, or star.
                SQLExpressionAggregate aggr = (SQLExpressionAggregate)this.astExpression;
                var names = new SQLQualifiedNameList(this.QueryBuilder.SyntaxProvider);
                if (aggr is SQLExpressionAggregate1ParamWPrefix)
                    this.QueryBuilder.SyntaxProvider.GetPrefixed1ParamAggregateNames(names);
                else
                    if (aggr is SQLExpressionAggregate1Param)
                    this.QueryBuilder.SyntaxProvider.Get1ParamAggregateNames(names);
                else
                    this.QueryBuilder.SyntaxProvider.GetStarAggregateNames(names);
                // When the function is found in the provider's list, that entry's spelling is
                // returned. Otherwise the node's own name is rendered, in both cases without
                // identifier quoting.
                int index = names.FindByName(aggr.FuncName);
                if (index != -1)
                    result = names[index].SimpleSQL(IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                else
                    result = aggr.FuncName.SimpleSQL(IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                // A prefixed aggregate with the DISTINCT prefix gets " Distinct" appended, which
                // is the same form GetGroupByNames offers and SetGroupByTypeName parses.
                if ((aggr is SQLExpressionAggregate1ParamWPrefix)
                    && (((SQLExpressionAggregate1ParamWPrefix)aggr).Prefix == SQLAggregateParamPrefixes.Distinct))
                {
                    result += " Distinct";
                }
            }
            else
            {
                result = groupByTypeNames[(int)this.fGroupByType];
            }
            return result;
        }

        /// <summary>
        /// Both sides are compared upper-cased with the invariant culture, so the choice text from
        /// GetGroupByNames matches whatever its casing. The four fixed names only change the role.
        /// Any other text is read as an aggregate function name and drives one of the tree
        /// transitions below.
        /// </summary>
        private void SetGroupByTypeName(string Value)
        {
            if (this.fList.IsListLoading)
                return;
            GroupByType newGroupByType, prevGroupByType;
            SQLExpressionAggregate aggr;
            SQLExpressionAggregate1Param aggr1param;
            bool usedWithPrefix;
            // The provider is read from the current expression before anything else, so the item
            // must already hold an expression.
            BaseSyntaxProvider sp = this.astExpression.SyntaxProvider;
            if (Value == null)
                Value = "";
            Value = Value.Trim().ToUpper(global::System.Globalization.CultureInfo.InvariantCulture);
            SQLQualifiedName statfunc = null;
            usedWithPrefix = false;
            if (Value != this.GroupByTypeName.Trim().ToUpper(global::System.Globalization.CultureInfo.InvariantCulture))
            {
                prevGroupByType = this.GroupByType;
                if (Value == "EXPRESSION")
                {
                    newGroupByType = GroupByType.Expression;
                }
                else
                    if (Value == "GROUP BY")
                {
                    newGroupByType = GroupByType.GroupBy;
                }
                else
                        if (Value == "HAVING")
                {
                    newGroupByType = GroupByType.Having;
                }
                else
                            if (Value == "WHERE")
                {
                    newGroupByType = GroupByType.Where;
                }
                else
                {
                    try
                    {
                        // Example: "COUNT DISTINCT" (14 characters) has Substring(5) equal to "
                        // DISTINCT", so the prefix flag is set and the name becomes "COUNT". A
                        // name shorter than 9 characters, such as "SUM", makes Substring throw
                        // ArgumentOutOfRangeException, which is caught and leaves the flag false.
                        usedWithPrefix = ((Value.Substring(Value.Length - 9) == " DISTINCT"));
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        ;
                    }
                    catch (System.FormatException)
                    {
                        ;
                    }
                    if (usedWithPrefix)
                    {
                        Value = Value.Substring(0, Value.Length - " DISTINCT".Length);
                    }
                    // A name the provider cannot parse as an object name switches the row back to
                    // Expression.
                    statfunc = (SQLQualifiedName)this.QueryBuilder.SyntaxProvider.ParseObjectName(Value);
                    if (statfunc == null)
                    {
                        newGroupByType = GroupByType.Expression;
                    }
                    else
                    {
                        this.QueryBuilder.SyntaxProvider.AggregateNormalize(statfunc);
                        // A name is taken as a star aggregate only when the row holds a select
                        // item or is already a star aggregate. A name like COUNT, valid in both
                        // forms, therefore becomes a one-parameter aggregate on an expression row.
                        if (this.QueryBuilder.SyntaxProvider.IsNameOfStarAggregate(statfunc)
                            && ((this.astExpression is SQLSelectItem) || (prevGroupByType == GroupByType.AggregateStar)))
                        {
                            newGroupByType = GroupByType.AggregateStar;
                        }
                        else if ((((usedWithPrefix) || (this.QueryBuilder.SyntaxProvider.IsNameOfAggregate(statfunc)))) || ((this.QueryBuilder.SyntaxProvider.IsNameOfPrefixedAggregate(statfunc))))
                        {
                            newGroupByType = GroupByType.Aggregate;
                        }
                        else
                            return;
                    }
                }
                // The field is set before the tree is reshaped, and the branches below only read
                // prevGroupByType and newGroupByType.
                this.fGroupByType = newGroupByType;
                //На входе нет параметра надо параметр подставить
                if ((((prevGroupByType == GroupByType.AggregateStar) && (newGroupByType != GroupByType.AggregateStar))))
                    this.astExpression = new SQLSelectItemAllColumns(sp);
                else
                    //На входе есть параметр - но aggr не нужен
                    if (((prevGroupByType != GroupByType.AggregateStar) && (newGroupByType == GroupByType.AggregateStar)))
                {
                    // Entering the star-aggregate role discards the current expression and stores
                    // a bare aggregate with the chosen name.
                    aggr = new SQLExpressionAggregate(sp);
                    aggr.FuncName = statfunc;
                    this.astExpression = aggr;
                }
                else
                        //Функцию надо только поменять
                        if (((prevGroupByType == GroupByType.AggregateStar) && (newGroupByType == GroupByType.AggregateStar)))
                {
                    // Star aggregate to star aggregate: only the function name is replaced.
                    aggr = (SQLExpressionAggregate)this.astExpression;
                    aggr.FuncName = statfunc;
                }
                else
                            //На вход подается агрегат с параметром
                            if (((prevGroupByType != GroupByType.Aggregate) && (newGroupByType == GroupByType.Aggregate)))
                {
                    // Entering the one-parameter role wraps the current expression as the
                    // parameter. Known plain aggregate names get a plain node. Other names get the
                    // prefixed node, with DISTINCT when the " Distinct" suffix was given.
                    if (this.QueryBuilder.SyntaxProvider.IsNameOfAggregate(statfunc))
                    {
                        aggr1param = new SQLExpressionAggregate1Param(this.astExpression.SyntaxProvider);
                        aggr1param.FuncName = statfunc;
                    }
                    else
                    {
                        aggr1param = new SQLExpressionAggregate1ParamWPrefix(sp);
                        aggr1param.FuncName = statfunc;
                        if (usedWithPrefix)
                            ((SQLExpressionAggregate1ParamWPrefix)aggr1param).Prefix = SQLAggregateParamPrefixes.Distinct;
                    }
                    // The cast requires the current tree to be an expression item, which is the
                    // case when the previous role was neither aggregate role.
                    aggr1param.Param = (SQLExpressionItem)this.astExpression;
                    this.astExpression = aggr1param;
                }
                else
                                if (((prevGroupByType == GroupByType.Aggregate) && (newGroupByType != GroupByType.Aggregate)))
                {
                    // Leaving the one-parameter role for a non-aggregate role unwraps the
                    // parameter and detaches it from the discarded aggregate node.
                    aggr1param = (SQLExpressionAggregate1Param)this.astExpression;
                    this.astExpression = aggr1param.Param;
                    aggr1param.Param = null;
                    aggr1param = null;
                }
                else
                                    //Ни чего не надо делать, только поменять имя функции
                                    if (((prevGroupByType == GroupByType.Aggregate) && (newGroupByType == GroupByType.Aggregate))) //Aggregate
                {
                    // Aggregate to aggregate: the node is swapped between the plain and the
                    // prefixed kind when needed, moving the parameter across. The prefix is set to
                    // DISTINCT or ALL, then the name is updated.
                    aggr1param = (SQLExpressionAggregate1Param)this.astExpression;
                    if (usedWithPrefix || this.QueryBuilder.SyntaxProvider.IsNameOfPrefixedAggregate(statfunc))
                    {
                        if (!(aggr1param is SQLExpressionAggregate1ParamWPrefix))
                        {
                            aggr1param = new SQLExpressionAggregate1ParamWPrefix(sp);
                            ((SQLExpressionAggregate1ParamWPrefix)aggr1param).Param = ((SQLExpressionAggregate1Param)this.astExpression).Param;
                            ((SQLExpressionAggregate1Param)this.astExpression).Param = null;
                            this.astExpression = aggr1param;
                        }
                        if (usedWithPrefix)
                            ((SQLExpressionAggregate1ParamWPrefix)aggr1param).Prefix = SQLAggregateParamPrefixes.Distinct;
                        else
                            ((SQLExpressionAggregate1ParamWPrefix)aggr1param).Prefix = SQLAggregateParamPrefixes.All;
                    }
                    else
                        if (aggr1param is SQLExpressionAggregate1ParamWPrefix)
                    {
                        aggr1param = new SQLExpressionAggregate1Param(sp);
                        aggr1param.Param = ((SQLExpressionAggregate1Param)this.astExpression).Param;
                        ((SQLExpressionAggregate1Param)this.astExpression).Param = null;
                        this.astExpression = aggr1param;
                    }
                    aggr1param.FuncName = statfunc;
                }
                // This setter does not call BeginUpdate or EndUpdate itself, so the single
                // notification covers the whole change.
                this.NotifySQLUpdated();
            }
        }

        /// <summary>
        /// Returns the SQL text of the condition in column AIndex. An index past the list, or an
        /// empty slot, gives an empty string.
        /// </summary>
        public string GetCondition(int AIndex)
        {
            SQLExpressionItem e = this.GetASTCondition(AIndex);
            if (e != null)
                return e.SimpleSQL(this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            else
                return "";
        }

        /// <summary>
        /// Turns the text of condition cell i into a condition tree stored in slot i. Empty text
        /// clears the slot. The row's role moves from Expression to Where once the slot holds a
        /// condition, and trailing empty slots are trimmed before notifying.
        /// </summary>
        public void SetCondition(int i, string Value)
        {
            if (this.fList.IsListLoading)
                return;
            if (Value == null)
                Value = "";
            Value = Value.Trim();
            if (Value == "")
            {
                // Clearing a slot beyond the list does nothing, so the list is never grown just to
                // hold a null.
                if (i < this.astConditions.Count)
                    this.astConditions[i] = null;
            }
            else
            {
                int j = 0;
                // An integer is checked before anything else. Example: "5" becomes an "=" operator
                // with the number 5 on the right and no left side, which means the row expression
                // equals 5.
                if (Helpers.TryStrToInt(Value, ref j))
                {
                    SQLExpressionOperatorBinary bin;
                    SQLExpressionConstant con;
                    // The list is grown so that index i exists before the slot is written.
                    if (i >= this.astConditions.Count)
                        Helpers.IListSetSize(this.astConditions, i + 1);
                    bin = new SQLExpressionOperatorBinary(this.astExpression.SyntaxProvider, "=");
                    con = new SQLExpressionConstant(this.astExpression.SyntaxProvider);
                    ((SQLExpressionConstant)con).AddNumber(Value, false, 2);
                    ((SQLExpressionOperatorBinary)bin).RExpression = con;
                    this.astConditions[i] = bin;
                }
                else
                {
                    SQLExpressionItem exp1;
                    SQLExpressionItem exp2;
                    var fields = new System.Collections.ArrayList();
                    exp1 = null;
                    // A bare identifier naming a field becomes "= column", bound to the last
                    // datasource in the FROM list that has that field, which is the same rule
                    // SetExpression uses.
                    if (this.QueryBuilder.SyntaxProvider.IsValidIdent(Value))
                    {
                        {
                            DatasourceGroup dg = this.fList.UnionSubQuery.FromClause;
                            if (dg != null)
                                dg.GetDatasources(fields);
                        }
                        for (int j1 = fields.Count - 1; j1 >= 0; j1--)
                        {
                            DataSource ds = (DataSource)fields[j1];
                            if (ds.astFromSource.FieldList.FindFieldByName(Value) != -1)
                            {
                                exp2 = new SQLExpressionColumn(this.QueryBuilder.SyntaxProvider);
                                ((SQLExpressionColumn)exp2).Column = new SQLObjectColumn(((SQLExpressionColumn)exp2).SyntaxProvider);
                                ((SQLExpressionColumn)exp2).Column.Datasource = ds.astFromSource;
                                ((SQLExpressionColumn)exp2).Column.AddName(Value, false);
                                exp1 = new SQLExpressionOperatorBinary(this.astExpression.SyntaxProvider, "=");
                                ((SQLExpressionOperatorBinary)exp1).RExpression = exp2;
                                break;
                            }
                        }
                    }
                    if (exp1 == null)
                    {
                        exp1 = this.QueryBuilder.SyntaxProvider.ParseLogicalExpression(Value, false);
                        // A condition without its left side ("> 2", "between 1 and 3", "is null") is read
                        // against the row's expression, as the grid writes it.
                        if (exp1 == null && this.astExpression is SQLExpressionItem)
                            exp1 = this.QueryBuilder.SyntaxProvider.ParseLogicalExpression(((SQLExpressionItem)this.astExpression).SimpleSQL(this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames) + " " + Value, false);
                        if (exp1 == null)
                        {
                            // Text still unparsed becomes a LIKE template when it contains %, for
                            // example ab% gives LIKE 'ab%'. Otherwise it becomes an equality with
                            // the quoted text.
                            if (Value.IndexOf('%') > -1)
                            {
                                exp1 = new SQLExpressionLikeTemplate(this.astExpression.SyntaxProvider);
                                ((SQLExpressionLikeTemplate)exp1).LikeOperator = "Like";
                                exp2 = new SQLExpressionConstant(this.astExpression.SyntaxProvider);
                                ((SQLExpressionConstant)exp2).AddString("'" + Value + "'", false, 2);
                                ((SQLExpressionLikeTemplate)exp1).Like = exp2;
                            }
                            else
                            {
                                exp1 = new SQLExpressionOperatorBinary(this.astExpression.SyntaxProvider, "=");
                                exp2 = new SQLExpressionConstant(this.astExpression.SyntaxProvider);
                                ((SQLExpressionConstant)exp2).AddString("'" + Value + "'", false, 2);
                                ((SQLExpressionOperatorBinary)exp1).RExpression = exp2;
                            }
                        }
                        exp1 = Helpers.SimplifyLogicalExpression(exp1);
                    }
                    // A null result at this point is handled by the else branch, which stores an
                    // equality with the quoted text.
                    if (exp1 != null)
                    {
                        System.Collections.ArrayList datasources = new System.Collections.ArrayList();
                        System.Collections.ArrayList expressions = new System.Collections.ArrayList();
                        this.GatherPrepareAndFixupContext(datasources, expressions, true);
                        exp1.PrepareAndFixupRecursive(datasources, expressions, QueryBuilder.MetadataContainer);
                        // The row's own expression is passed to RemoveLExpression, so the stored
                        // condition has the same left-side-less form as the integer and
                        // quoted-string paths.
                        if (this.astExpression is SQLExpressionItem)
                            exp1.RemoveLExpression((SQLExpressionItem)this.astExpression);
                        if (i >= this.astConditions.Count)
                            Helpers.IListSetSize(this.astConditions, i + 1);
                        this.astConditions[i] = exp1;
                        this.BeginUpdate();
                        try
                        {
                            // Subqueries inside the condition are loaded within an update bracket.
                            this.LoadSubQueries(exp1);
                        }
                        finally
                        {
                            this.EndUpdate();
                        }
                    }
                    else
                    {
                        if (i >= this.astConditions.Count)
                            Helpers.IListSetSize(this.astConditions, i + 1);
                        SQLExpressionOperatorBinary str = new SQLExpressionOperatorBinary(this.astExpression.SyntaxProvider, "=");
                        SQLExpressionConstant _const = new SQLExpressionConstant(this.astExpression.SyntaxProvider);
                        ((SQLExpressionConstant)_const).AddString("'" + Value + "'", false, 2);
                        ((SQLExpressionOperatorBinary)str).RExpression = _const;
                        this.astConditions[i] = str;
                    }
                }
            }
            // Only an Expression row is promoted. Rows already marked Group By, Having, Where or
            // as an aggregate keep their role.
            if ((this.astConditions.Count > i) && (this.astConditions[i] != null) && (this.GroupByType == GroupByType.Expression))
                this.fGroupByType = GroupByType.Where;
            this.ShrinkConditionList();
            this.NotifySQLUpdated();
        }

        /// <summary>
        /// Indexed by the enum value, so Helpers.SortTypeNames has to follow ItemSortType's order.
        /// </summary>
        private string GetSortTypeName()
        {
            return Helpers.SortTypeNames[(int)this.SortType];
        }

        /// <summary>
        /// Empty text means None. An exact, case-sensitive match with the localized "Descending"
        /// text from the FormBand section means Desc. Every other non-empty text means Asc.
        /// </summary>
        private void SetSortTypeName(string Value)
        {
            if (this.fList.IsListLoading)
                return;
            if (string.IsNullOrEmpty(Value))
            {
                this.SortType = ItemSortType.None;
                return;
            }
            else
                if (Value == StiLocalization.Get("FormBand", "Descending"))
            {
                this.SortType = ItemSortType.Desc;
                return;
            }
            this.SortType = ItemSortType.Asc;
        }

        /// <summary>
        /// Example: the item at index 1 of the order-by list shows "2".
        /// </summary>
        private string GetSortOrderName()
        {
            if (this.fSortType != ItemSortType.None)
                return (this.SortOrder + 1).ToString();
            else
                return "";
        }

        /// <summary>
        /// Moves this item within the order-by list to the one-based position typed. An unsorted
        /// item is first made ascending, which appends it at the end of the list.
        /// </summary>
        private void SetSortOrderName(string Value)
        {
            if (this.fList.IsListLoading)
                return;
            this.BeginUpdate();
            try
            {
                int s;
                var order = 0;
                if (string.IsNullOrEmpty(Value))
                {
                    this.SortType = ItemSortType.None;
                    // This return happens inside the try, so EndUpdate still runs.
                    return;
                }
                Value = Value.Trim();
                if (this.SortType == ItemSortType.None)
                    this.SortType = ItemSortType.Asc;
                s = this.SortOrder;
                // Unchanged text, or text that is not an integer, leaves the order as it is.
                if ((s + 1).ToString() != Value)
                    if (Helpers.TryStrToInt(Value, ref order))
                    {
                        // Example: with three sorted items, "7" is clamped to 3 and then becomes
                        // index 2, the last place. "0" becomes -1 and is raised to index 0.
                        if (order > this.fList.fOrderByItems.Count)
                            order = this.fList.fOrderByItems.Count;
                        order--;
                        if (order < 0)
                            order = 0;
                        if (order != s)
                        {
                            Helpers.IListMove(this.fList.fOrderByItems, s, order);
                            this.NotifySQLUpdated();
                        }
                    }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// fSortType and the item's membership in fList.fOrderByItems are changed together. A newly
        /// sorted item is appended, so it takes the last sort position.
        /// </summary>
        private void SetSortType(ItemSortType Value)
        {
            if (this.SortType != Value)
            {
                this.BeginUpdate();
                try
                {
                    this.fSortType = Value;
                    if (this.fSortType != ItemSortType.None)
                    {
                        // The IndexOf check prevents a duplicate entry when switching between Asc
                        // and Desc.
                        if (this.fList.fOrderByItems.IndexOf(this) == -1)
                            this.fList.fOrderByItems.Add(this);
                    }
                    else
                        this.fList.fOrderByItems.Remove(this);
                    this.NotifySQLUpdated();
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }

        /// <summary>
        /// The order-by list index is the sort order itself, and -1 means the item is not in the
        /// list.
        /// </summary>
        private int GetSortOrder()
        {
            return this.fList.fOrderByItems.IndexOf(this);
        }

        /// <summary>
        /// Only a sorted item that is present in the list is moved. The value goes to IListMove
        /// unchecked, and no notification is raised here.
        /// </summary>
        private void SetSortOrder(int Value)
        {
            if (this.fSortType != ItemSortType.None)
            {
                int i = this.fList.fOrderByItems.IndexOf(this);
                if (i != -1)
                    Helpers.IListMove(this.fList.fOrderByItems, i, Value);
            }
        }

        /// <summary>
        /// True whenever the row has no alias. Conditions are not consulted.
        /// </summary>
        public bool ExpressionOnly()
        {
            return this.Alias == "";
        }

        /// <summary>
        /// True for an expression item, unless it is logical and the provider does not support
        /// universal expressions. For example, a comparison such as a &gt; 1 cannot carry an alias
        /// under such a provider.
        /// </summary>
        internal bool IsSupportsAlias()
        {
            return (this.astExpression != null) && (
                (this.astExpression is SQLExpressionItem) && (
                    this.QueryBuilder.SyntaxProvider.IsUniversalExpressions() || !((SQLExpressionItem)this.astExpression).IsLogical()
                    ));
        }

        /// <summary>
        /// First trims trailing empty slots, as ShrinkConditionList does, then reports whether any
        /// condition is left. Calling it therefore changes astConditions.
        /// </summary>
        protected bool IsExpressionOnly()
        {
            for (int i = this.astConditions.Count - 1; (i >= 0 && (this.astConditions[i] == null)); i--)
                this.astConditions.RemoveAt(i);
            return this.astConditions.Count == 0;
        }

        /// <summary>
        /// Select items can always be selected. Expression items follow the same rule as aliases.
        /// </summary>
        public bool IsCanSelect()
        {
            if (this.astExpression != null)
            {
                return (this.astExpression is SQLSelectItem) || ((this.astExpression is SQLExpressionItem) && (
                    this.QueryBuilder.SyntaxProvider.IsUniversalExpressions() || !((SQLExpressionItem)this.astExpression).IsLogical()));
            }
            else
                return false;
        }

        /// <summary>
        /// Sorting needs an expression item under the same logical-expression rule. Select items
        /// such as * cannot be sorted.
        /// </summary>
        internal bool IsCanSort()
        {
            return (this.astExpression != null) && (
                (this.astExpression is SQLExpressionItem) && (
                    this.QueryBuilder.SyntaxProvider.IsUniversalExpressions() || !((SQLExpressionItem)this.astExpression).IsLogical()));
        }

        /// <summary>
        /// Example: ((price)) has its brackets peeled away to reach the column, so Column and
        /// Datasource are set. A table.* item sets only Datasource. Every other case clears both.
        /// </summary>
        protected void CalcColumnAndDatasource()
        {
            if (this.astExpression != null)
            {
                if (this.astExpression is SQLExpressionItem)
                {
                    SQLExpressionItem exp = (SQLExpressionItem)this.astExpression;
                    while ((exp != null) && (exp is SQLExpressionBrackets))
                        exp = ((SQLExpressionBrackets)exp).LExpression;
                    if (exp is SQLExpressionColumn)
                    {
                        this.fColumn = ((SQLExpressionColumn)exp).Column;
                        this.fDatasource = ((SQLExpressionColumn)exp).Column.Datasource;
                    }
                    else
                    {
                        this.fColumn = null;
                        this.fDatasource = null;
                    }
                }
                else
                    if (this.astExpression is SQLSelectItemAllTableColumns)
                {
                    this.fColumn = null;
                    this.fDatasource = ((SQLSelectItemAllTableColumns)this.astExpression).DatabaseObject.Datasource;
                }
                else
                {
                    this.fColumn = null;
                    this.fDatasource = null;
                }
            }
            else
            {
                this.fColumn = null;
                this.fDatasource = null;
            }
        }

        /// <summary>
        /// A prefixed aggregate node always maps to Aggregate. A one-parameter node maps to
        /// Aggregate only for a known aggregate name. A parameterless aggregate node maps to
        /// AggregateStar only for a star-aggregate name. Anything else, including a missing
        /// expression or provider, maps to Expression.
        /// </summary>
        protected GroupByType CalcGroupByType()
        {
            GroupByType result;
            if ((this.QueryBuilder != null) && (this.QueryBuilder.SyntaxProvider != null) && (this.astExpression != null) && (this.astExpression is SQLExpressionAggregate))
            {
                SQLExpressionAggregate aggr = (SQLExpressionAggregate)this.astExpression;
                if (aggr is SQLExpressionAggregate1ParamWPrefix)
                {
                    if (this.QueryBuilder.SyntaxProvider.IsNameOfPrefixedAggregate(aggr.FuncName))
                        result = GroupByType.Aggregate;
                    result = GroupByType.Aggregate;
                }
                else
                    if (aggr is SQLExpressionAggregate1Param)
                {
                    if (this.QueryBuilder.SyntaxProvider.IsNameOfAggregate(aggr.FuncName))
                        result = GroupByType.Aggregate;
                    else
                        result = GroupByType.Expression;
                }
                else
                {
                    if (this.QueryBuilder.SyntaxProvider.IsNameOfStarAggregate(aggr.FuncName))
                        result = GroupByType.AggregateStar;
                    else
                        result = GroupByType.Expression;
                }
            }
            else
                result = GroupByType.Expression;
            return result;
        }

        /// <summary>
        /// Brings the dependent properties into line with the current tree. The alias and select
        /// flag go through their setters. Sorting is cleared directly on the field together with
        /// list membership. Conditions are dropped for select items and for an empty expression.
        /// </summary>
        protected void CheckItemProperties()
        {
            this.BeginUpdate();
            try
            {
                if (!this.IsSupportsAlias())
                    this.Alias = "";
                if (!this.IsCanSelect())
                    this.Select = false;
                if (!this.IsCanSort())
                {
                    this.fList.fOrderByItems.Remove(this);
                    this.fSortType = ItemSortType.None;
                }
                if ((this.astExpression == null) || (this.astExpression is SQLSelectItem))
                    this.astConditions.Clear();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Compares the SQL text of both trees, rendered with the same quoting and prefix settings.
        /// It is false when either tree is null or when this row holds a select item rather than an
        /// expression.
        /// </summary>
        public bool IsEqualExpression(SQLExpressionItem ast)
        {
            if ((this.astExpression == null) || (ast == null))
                return false;
            else
                return (this.astExpression is SQLExpressionItem) && (this.astExpression.SimpleSQL(this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames) == ast.SimpleSQL(this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames));
        }

        /// <summary>
        /// Merges a condition into column i. Example: with "&gt; 1" already in the slot, adding
        /// "&lt; 10" replaces it with an AND collection holding both. An existing logical
        /// collection simply receives the new item.
        /// </summary>
        public void AddCondition(int i, SQLExpressionItem sci)
        {
            if (this.astExpression is SQLExpressionItem)
                sci.RemoveLExpression((SQLExpressionItem)this.astExpression);
            if (this.astConditions.Count <= i)
                Helpers.IListSetSize(this.astConditions, i + 1);
            if (this.astConditions[i] == null)
                this.astConditions[i] = sci;
            else
            {
                if (this.astConditions[i] is SQLExpressionLogicalCollection)
                {
                    ((SQLExpressionLogicalCollection)this.astConditions[i]).Add(sci);
                }
                else
                {
                    SQLExpressionItem cond = (SQLExpressionItem)this.astConditions[i];
                    // The old condition is removed and an AND node is inserted at the same index,
                    // so the other columns keep their positions.
                    this.astConditions.Remove(cond);
                    var res = new SQLExpressionAnd(sci.SyntaxProvider);
                    res.Add(cond);
                    this.astConditions.Insert(i, res);
                    res.Add(sci);
                }
            }
            this.LoadSubQueries(sci);
        }

        /// <summary>
        /// Returns true when the row itself depends on the datasource being destroyed, either
        /// through its column source or through any reference in its expression. In that case the
        /// conditions are left as they are. Otherwise, conditions that reference the datasource are
        /// emptied, trailing empty slots are trimmed, and false is returned.
        /// </summary>
        protected override bool NotifyDatasourceDestroyingInternal(DataSource ADatasource)
        {
            System.Collections.ArrayList fields;
            bool result = (this.fDatasource == ADatasource.astFromSource);
            if (!result)
            {
                fields = new System.Collections.ArrayList();
                if (this.astExpression != null)
                {
                    this.astExpression.GetReferencedDatasourcesRecursive(fields);
                    result = !(fields.IndexOf(ADatasource.astFromSource) == -1);
                    if (result)
                        return result;
                }
                for (int i = this.astConditions.Count - 1; i >= 0; i--)
                    if (this.astConditions[i] != null)
                    {
                        fields.Clear();
                        ((AstNode)this.astConditions[i]).GetReferencedDatasourcesRecursive(fields);
                        if (fields.IndexOf(ADatasource.astFromSource) != -1)
                            this.astConditions[i] = null;
                    }
                this.ShrinkConditionList();
            }
            return result;
        }

        /// <summary>
        /// Example: [c0, null, c2, null, null] becomes [c0, null, c2]. Only trailing empties are
        /// removed, so every condition stays at its column index.
        /// </summary>
        public void ShrinkConditionList()
        {
            for (int i = this.astConditions.Count - 1; i >= 0; i--)
            {
                if (this.astConditions[i] != null)
                    break;
                this.astConditions.RemoveAt(i);
            }
        }

        /// <summary>
        /// Adds nothing to the base handler.
        /// </summary>
        internal override void RemoveEvent(object sender, EventArgs e)
        {
            base.RemoveEvent(sender, e);
        }

        /// <summary>
        /// Passes this row's index in Items to the list's InsertEmptyRow.
        /// </summary>
        protected void InsertEmptyEvent(object Sender, EventArgs e)
        {
            int i = this.fList.Items.IndexOf(this);
            this.fList.InsertEmptyRow(i);
        }

        /// <summary>
        /// After moving the row up, the grid's current cell follows it if the cursor was on this
        /// row, keeping the same column.
        /// </summary>
        protected void MoveUpEvent(object Sender, EventArgs e)
        {
            int i = this.fList.IndexOf(this);
            if (i > 0)
            {
                this.fList.Move(i, i - 1);
                if (this.fList.SelectListControl.CurrentCell.RowIndex == i)
                    this.fList.SelectListControl.CurrentCell = this.fList.SelectListControl[this.fList.SelectListControl.CurrentCell.ColumnIndex, i - 1];
            }
        }

        /// <summary>
        /// Mirrors MoveUpEvent. Nothing happens when the row is already last in the list.
        /// </summary>
        protected void MoveDownEvent(object Sender, EventArgs e)
        {
            int i = this.fList.IndexOf(this);
            if (i < this.fList.Count - 1)
            {
                this.fList.Move(i, i + 1);
                if (this.fList.SelectListControl.CurrentCell.RowIndex == i)
                    this.fList.SelectListControl.CurrentCell = this.fList.SelectListControl[this.fList.SelectListControl.CurrentCell.ColumnIndex, i + 1];
            }
        }

        /// <summary>
        /// Reports the expression, then the alias, then the non-empty conditions in column order,
        /// skipping whatever is null.
        /// </summary>
        protected override void GetASTChildren(System.Collections.ArrayList l)
        {
            if (this.astExpression != null)
            {
                l.Add(this.astExpression);
            }
            if (this.astAlias != null)
            {
                l.Add(this.astAlias);
            }
            for (int i = 0; i < this.astConditions.Count; i++)
                if (this.astConditions[i] != null)
                {
                    l.Add(this.astConditions[i]);
                }
        }

        /// <summary>
        /// Checks only the upper bound, and stored null slots are returned as null.
        /// </summary>
        protected SQLExpressionItem GetASTCondition(int AIndex)
        {
            if (AIndex >= this.astConditions.Count)
                return null;
            return (SQLExpressionItem)this.astConditions[AIndex];
        }

        protected override int GetResultASTCount()
        {
            return 1;
        }

        /// <summary>
        /// Builds the select-list node from clones. A select item is cloned as it is. An expression
        /// is wrapped in a select-item expression together with a cloned alias. With no expression
        /// the result is null. Conditions are not part of this node.
        /// </summary>
        protected override AstNode CreateResultAST()
        {
            AstNode result;
            if (this.astExpression is SQLSelectItem)
                result = (AstNode)this.astExpression.Clone();
            else
                if (this.astExpression is SQLExpressionItem)
            {
                var newNode = new SQLSelectItemExpression(this.astExpression.SyntaxProvider);
                newNode.Expression = (SQLExpressionItem)((SQLExpressionItem)this.astExpression).Clone();
                if (this.astAlias != null)
                    newNode.Alias = (SQLAliasExpression)this.astAlias.Clone();
                result = newNode;
            }
            else
                result = null;
            return result;
        }

        /// <summary>
        /// Resets the tree, alias, conditions, derived column and datasource, role and sort, and
        /// leaves the order-by list. fSelect keeps its value.
        /// </summary>
        public void Clear()
        {
            this.astExpression = null;
            this.astAlias = null;
            this.astConditions.Clear();
            this.fColumn = null;
            this.fDatasource = null;
            this.fGroupByType = GroupByType.Expression;
            this.fSortType = ItemSortType.None;
            this.fList.fOrderByItems.Remove(this);
            this.NotifySQLUpdated();
        }

        /// <summary>
        /// Loads a tree without parsing text. From a select-item expression it takes the expression
        /// and alias nodes and sets them to null in the passed node. Other select items are stored
        /// as they are and give false. Expression items are cloned, their column prefixes restored
        /// and bound to the datasources. Only select items set the select flag. Unlike the text
        /// setters, IsListLoading is not checked here.
        /// </summary>
        public bool LoadFromAST(AstNode a)
        {
            bool result;
            System.Collections.ArrayList datasources = new System.Collections.ArrayList();
            System.Collections.ArrayList expressions = new System.Collections.ArrayList();
            if (a is SQLSelectItem)
            {
                SQLSelectItem item = (SQLSelectItem)a;
                if (item is SQLSelectItemExpression)
                {
                    this.astExpression = ((SQLSelectItemExpression)item).Expression;
                    ((SQLSelectItemExpression)item).Expression = null;
                    this.astAlias = ((SQLSelectItemExpression)item).Alias;
                    ((SQLSelectItemExpression)item).Alias = null;
                    result = true;
                }
                else
                {
                    this.astExpression = item;
                    result = false;
                }
                this.fSelect = true;
            }
            else
                if (a is SQLExpressionItem)
            {
                this.astExpression = (AstNode)a.Clone();
                this.astExpression.RestoreColumnPrefixRecursive();
                this.GatherPrepareAndFixupContext(datasources, expressions, true);
                this.astExpression.PrepareAndFixupRecursive(datasources, expressions, QueryBuilder.MetadataContainer);
                result = true;
            }
            else
                result = true;
            this.fGroupByType = this.CalcGroupByType();
            this.CalcColumnAndDatasource();
            this.LoadSubQueries(this.astExpression);
            this.NotifySQLUpdated();
            return result;
        }

        /// <summary>
        /// The cast requires the row to hold an expression item, as IsCanSort does. Only Desc is
        /// set explicitly, otherwise the order-by item keeps its default sort.
        /// </summary>
        public SQLOrderByItem GetOrderByItem()
        {
            var result = new SQLOrderByItem(this.astExpression.SyntaxProvider);
            result.Expression = (SQLExpressionItem)((SQLExpressionItem)this.astExpression).Clone();
            if (this.SortType == ItemSortType.Desc)
                result.Sort = SQLOrderByOrders.Desc;
            return result;
        }

        /// <summary>
        /// Fills s with the role names the grid offers for this row. Every name listed can be fed
        /// back to SetGroupByTypeName, which upper-cases before comparing. With no expression the
        /// list stays empty.
        /// </summary>
        public void GetGroupByNames(System.Collections.Generic.List<string> s)
        {
            var aggrs = new SQLQualifiedNameList(this.QueryBuilder.SyntaxProvider);
            s.Clear();
            // A star-aggregate row offers Expression plus the star-aggregate names, in the
            // provider's order without sorting.
            if (this.GroupByType == GroupByType.AggregateStar)
            {
                s.Add("Expression");
                this.QueryBuilder.SyntaxProvider.GetStarAggregateNames(aggrs);
                for (int i = 0; i < aggrs.Count; i++)
                {
                    var as1 = aggrs[i].SimpleSQL(IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                    s.Add(as1);
                }
            }
            else
            if ((this.astExpression is SQLExpressionItem)
                && (!((SQLExpressionItem)this.astExpression).IsLogical()))
            {
                string as1;
                var e1params = new SQLQualifiedNameList(this.QueryBuilder.SyntaxProvider);
                this.QueryBuilder.SyntaxProvider.Get1ParamAggregateNames(aggrs);
                this.QueryBuilder.SyntaxProvider.GetPrefixed1ParamAggregateNames(e1params);
                // The prefixed names are merged in and the combined list is sorted by name
                // afterwards, so the order of adding does not matter.
                for (int i = e1params.Count - 1; i >= 0; i--)
                    aggrs.Add(e1params[i]);
                aggrs.SortByNames();
                s.Add("Expression");
                s.Add("Where");
                s.Add("Group By");
                s.Add("Having");
                for (int i = 0; i < aggrs.Count; i++)
                {
                    as1 = aggrs[i].SimpleSQL(IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                    s.Add(as1);
                    // Entries that came from the prefixed list are the same objects, so IndexOf
                    // finds them. Each of those names is followed by its " Distinct" form.
                    if (e1params.IndexOf(aggrs[i]) != -1)
                    {
                        s.Add(as1 + " Distinct");
                    }
                }
            }
            else
                if (this.astExpression is SQLSelectItem)
            {
                // A select-item row offers Expression plus the sorted star-aggregate names.
                this.QueryBuilder.SyntaxProvider.GetStarAggregateNames(aggrs);
                aggrs.SortByNames();
                s.Add("Expression");
                for (int i = 0; i < aggrs.Count; i++)
                {
                    var as1 = aggrs[i].SimpleSQL(IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName, this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
                    s.Add(as1);
                }
            }
            else
                    if ((this.astExpression is SQLExpressionItem)
                    && ((SQLExpressionItem)this.astExpression).IsLogical())
            {
                // A logical expression cannot be grouped or aggregated, so only Expression, Where
                // and Having are offered.
                s.Add("Expression");
                s.Add("Where");
                s.Add("Having");
            }
        }

        /// <summary>
        /// A null field name produces a table.* select item for the datasource, and any exception
        /// while building it is swallowed. Otherwise a column expression is built from the copied
        /// name and bound to the datasource. Both paths load through LoadFromAST, which also sets
        /// the select flag.
        /// </summary>
        public void SetFieldExpression(DataSource ds, SQLQualifiedName FieldName)
        {
            this.BeginUpdate();
            try
            {
                if (FieldName == null)
                {
                    var se = new SQLSelectItemAllTableColumns(this.QueryBuilder.SyntaxProvider);
                    try
                    {
                        se.DatabaseObject = new SQLDatabaseObject(this.QueryBuilder.SyntaxProvider);
                        se.DatabaseObject.Datasource = ds.astFromSource;
                        this.LoadFromAST(se);
                    }
                    catch { }
                }
                else
                {
                    var sei = new SQLSelectItemExpression(this.QueryBuilder.SyntaxProvider);
                    sei.Expression = new SQLExpressionColumn(this.QueryBuilder.SyntaxProvider);
                    ((SQLExpressionColumn)sei.Expression).Column = new SQLObjectColumn(this.QueryBuilder.SyntaxProvider);
                    ((SQLExpressionColumn)sei.Expression).Column.Assign(FieldName);
                    ((SQLExpressionColumn)sei.Expression).Column.SyntaxProvider = this.QueryBuilder.SyntaxProvider;
                    ((SQLExpressionColumn)sei.Expression).Column.Datasource = ds.astFromSource;
                    this.LoadFromAST(sei);
                }
                this.NotifySQLUpdated();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the query builder's shared popup menu on every call. Move Up is enabled unless
        /// this is the first row. Move Down, Remove and Insert Empty Item are enabled unless this
        /// is the last row. The "-" entry is the separator.
        /// </summary>
        public override ContextMenuStrip GetPopupMenu()
        {
            this.QueryBuilder.PopupMenuClear();
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "MoveUp"), this.MoveUpEvent, false, false, this.fList.Items.IndexOf(this) > 0, null);
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "MoveDown"), this.MoveDownEvent, false, false, this.fList.Items.IndexOf(this) < this.fList.Count - 1, null);
            this.QueryBuilder.PopupMenuAddItem(null, "-", null, false, false, true, null);
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Remove"), this.RemoveEvent, false, false, this.fList.Items.IndexOf(this) < this.fList.Count - 1, null);
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "InsertEmptyItem"), this.InsertEmptyEvent, false, false, this.fList.Items.IndexOf(this) < this.fList.Count - 1, null);
            this.QueryBuilder.PopupMenuCompleted();
            return this.QueryBuilder.PopupMenu;
        }
    }
}
