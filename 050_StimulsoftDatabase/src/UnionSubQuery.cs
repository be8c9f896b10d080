/*
 * Represents one SELECT block inside a union group of a visual query builder, keeping its
 * select-list criteria and FROM clause and linking them to three WinForms controls: a panel with
 * the diagram pane, a button on the union nav bar and a union operator. LoadFromAST splits a
 * parsed select expression so that items, FROM, WHERE, GROUP BY and HAVING move into the criteria
 * list and FROM clause. CreateResultAST clones what is left, puts those parts back, and caches a
 * text form of each clause. The add-datasource methods work through the syntax provider and wrap
 * FromClause changes in BeginUpdate/EndUpdate. Construction registers the subquery with the root
 * query, and Dispose hands the active role to a neighbour and unregisters it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Stimulsoft.Database
{

    /// <summary>
    /// Представляет паный запрос (подзапрос в зоне объединений).
    /// </summary>
    [ToolboxItem(false)]
    public class UnionSubQuery : QueryBase
    {
        /// <summary>
        /// Set in the constructor from the syntax provider (true when there is none) and recomputed
        /// by LoadFromAST; AddLink reads it to place new join conditions in FROM or in WHERE.
        /// </summary>
        internal bool fUseANSIJoins;
        private SQLSubQuerySelectMode fSelectMode;

        /// <summary>
        /// Получает окно отображения запроса.
        /// </summary>
        internal UnionSubQueryPanel UnionPage
        {
            get
            {
                // Slot 0 of Controls; null until the controls have been created.
                return GetUnionPage();
            }
        }

        /// <summary>
        /// Reached through the panel, so it is null whenever UnionPage is null.
        /// </summary>
        internal DiagramPane DiagramPane
        {
            get
            {
                return GetDiagramPane();
            }
        }

        /// <summary>
        /// The nav bar button that CreateControlInternal stores in slot 1.
        /// </summary>
        internal UnionButton UnionButton
        {
            get
            {
                return GetUnionButton();
            }
        }

        /// <summary>
        /// Получает режим отображения запроса (простой или сложный).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SQLSubQuerySelectMode SelectMode
        {
            get
            {
                return fSelectMode;
            }

            set
            {
                fSelectMode = value;
            }
        }

        /// <summary>
        /// Created in the constructor; it receives the select items and the WHERE, GROUP BY and
        /// HAVING conditions from LoadFromAST and rebuilds them, plus ORDER BY, in CreateResultAST.
        /// </summary>
        private CriteriaList fSelectList;

        /// <summary>
        /// Получает список критериев запроса.
        /// </summary>
        public CriteriaList SelectList
        {
            get
            {
                return fSelectList;
            }
        }

        /// <summary>
        /// Created in the constructor; every datasource added by this class is constructed with it
        /// as owner, and links are added through it.
        /// </summary>
        private FromClause fFrom;

        /// <summary>
        /// Получает объект, содержащий информацию об условиях присоединения таблиц в выборке.
        /// </summary>
        public FromClause FromClause
        {
            get
            {
                return fFrom;
            }
        }

        /// <summary>
        /// Получает значение, указывающее, соединяются ли таблицы в запросе с помощью меток соединения, указанных в инструкциях ON.
        /// </summary>
        public bool UseANSIJoins
        {
            get
            {
                return fUseANSIJoins;
            }
        }

        /// <summary>
        /// The expression given to LoadFromAST, with SelectItems, From, GroupBy and usually Where
        /// and Having set to null after their content has moved elsewhere; CreateResultAST clones
        /// it as a template.
        /// </summary>
        protected SQLSubQuerySelectExpression astQuery;
        /// <summary>
        /// Получает представление абстрактного синтаксического дерева для выборки.
        /// </summary>
        public SQLSubQuerySelectExpression QueryAST
        {
            get
            {
                return astQuery;
            }
        }

        /// <summary>
        /// Получает представление абстрактного синтаксического дерева запроса.
        /// </summary>
        public SQLSubQuerySelectExpression ResultQueryAST
        {
            get
            {
                // The cast matches the SQLSubQuerySelectExpression that CreateResultAST returns.
                return GetResultQueryAST();
            }
        }

        /// <summary>
        /// This and the other clause strings are written only as a side effect of CreateResultAST,
        /// so they hold null until it has run and the text of the last build afterwards.
        /// </summary>
        private string fSelectListString;
        /// <summary>
        /// Получает строковое представление списка критериев.
        /// </summary>
        public string SelectListString
        {
            get
            {
                return fSelectListString;
            }
        }

        private string fFromClauseString;
        /// <summary>
        /// Получает строковое представление объекта, содержащего информацию об условиях присоединения таблиц в выборке.
        /// </summary>
        public string FromClauseString
        {
            get
            {
                return fFromClauseString;
            }
        }

        private string fWhereClauseString;
        /// <summary>
        /// Получает строковое представления условия отбора записей.
        /// </summary>
        public string WhereClauseString
        {
            get
            {
                return fWhereClauseString;
            }
        }

        private string fGroupByClauseString;
        /// <summary>
        /// Получает строковое представления условия группировки записей.
        /// </summary>
        public string GroupByClauseString
        {
            get
            {
                return fGroupByClauseString;
            }
        }

        private string fHavingClauseString;
        /// <summary>
        /// Получает строковое представления условия отбора записей результата группировки.
        /// </summary>
        public string HavingClauseString
        {
            get
            {
                return fHavingClauseString;
            }
        }

        private string fOrderByClauseString;
        /// <summary>
        /// Получает строковое представления условия сортировки записей.
        /// </summary>
        public string OrderByClauseString
        {
            get
            {
                return fOrderByClauseString;
            }
        }

        /// <summary>
        /// Builds the FROM clause and criteria list before RegisterUnionSubQuery runs, so the
        /// registered subquery already has both.
        /// </summary>
        public UnionSubQuery(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) : base(owner, qb, usq)
        {
            // With no syntax provider, ANSI joins are assumed.
            if (this.QueryBuilder.SyntaxProvider != null)
                fUseANSIJoins = this.QueryBuilder.SyntaxProvider.IsSupportANSIJoins();
            else
                fUseANSIJoins = true;

            this.fFrom = new FromClause(this, this.QueryBuilder, ParentUnionSubQuery);
            this.fSelectList = new CriteriaList(this, this.QueryBuilder, ParentUnionSubQuery);

            // Only the first subquery created becomes active on its own; later ones leave the
            // current choice alone.
            if (RootQuery.ActiveUnionSubquery == null)
                RootQuery.ActiveUnionSubquery = this;

            RootQuery.RegisterUnionSubQuery(this);
        }

        /// <summary>
        /// The active role passes to the next entry in the root's flat list, or to the previous one
        /// when this is the last. For a list [A, B, C], disposing B activates C and disposing C
        /// activates B. When this is the only entry, nothing stays active. The subquery is removed
        /// from its owner group only when it has an owner, but it is always unregistered.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Owner != null)
            {
                if (RootQuery.fPlainUnionSubQueries.Count == 1)
                {
                    RootQuery.ActiveUnionSubquery = null;
                }
                else
                {
                    int Index = RootQuery.fPlainUnionSubQueries.IndexOf(this);
                    if (Index + 1 < RootQuery.fPlainUnionSubQueries.Count)
                        RootQuery.ActiveUnionSubquery = (UnionSubQuery)RootQuery.fPlainUnionSubQueries[Index + 1];
                    else if (Index != -1)
                        RootQuery.ActiveUnionSubquery = (UnionSubQuery)RootQuery.fPlainUnionSubQueries[Index - 1];
                }

                ((UnionGroup)Owner).Items.Remove(this);
            }
            RootQuery.UnregisterUnionSubQuery(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Slot 0 holds the panel once CreateControlInternal has run.
        /// </summary>
        private UnionSubQueryPanel GetUnionPage()
        {
            if (this.Controls.Count >= 1)
                return (UnionSubQueryPanel)this.Controls[0];
            else
                return null;
        }

        private DiagramPane GetDiagramPane()
        {
            if (UnionPage != null)
                return UnionPage.DiagramPane;
            else
                return null;
        }

        private UnionButton GetUnionButton()
        {
            if (this.Controls.Count >= 1)
                return (UnionButton)this.Controls[1];
            else
                return null;
        }

        /// <summary>
        /// The cast matches the type that CreateResultAST builds.
        /// </summary>
        private SQLSubQuerySelectExpression GetResultQueryAST()
        {
            return (SQLSubQuerySelectExpression)this.ResultAST;
        }

        /// <summary>
        /// The three slots are 0 for the panel, 1 for the nav bar button and 2 for the union
        /// operator, matching the cases in CreateControlInternal.
        /// </summary>
        protected override int GetControlCount()
        {
            return 3;
        }

        /// <summary>
        /// Each case creates its control, parents it to the root query page or to that page's union
        /// nav bar, and stores it in Controls[i] so the slot getters can find it. Any other index
        /// returns null.
        /// </summary>
        protected override Control CreateControlInternal(int i)
        {
            switch (i)
            {
                case 0:
                    {
                        UnionSubQueryPanel Value = new UnionSubQueryPanel(this, this.QueryBuilder);
                        // The panel fills the root query page; which subquery's panel shows is
                        // decided in RestoreControlParams.
                        Value.Dock = DockStyle.Fill;
                        Value.Location = new Point(0, 0);
                        Value.BorderStyle = BorderStyle.None;
                        RootQuery.QueryPage.Controls.Add(Value);
                        this.Controls[i] = Value;

                        return Value;
                    }
                case 1:
                    {
                        UnionButton Value = new UnionButton(this);
                        // The button is checked only for the active subquery. The state is read
                        // through UnionPage, so slot 0 must be created before slot 1.
                        Value.Checked = (this.UnionPage.UnionSubQuery.RootQuery.ActiveUnionSubquery == this.UnionPage.UnionSubQuery);
                        RootQuery.QueryPage.UnionNavBar.Controls.Add(Value);
                        this.Controls[i] = Value;
                        // ReAlign runs only after the control is parented and stored in its slot.
                        Value.ReAlign();
                        return Value;
                    }
                case 2:
                    {
                        UnionOperator Value = new UnionOperator(this);
                        RootQuery.QueryPage.UnionNavBar.Controls.Add(Value);
                        this.Controls[i] = Value;
                        Value.ReAlign();
                        return Value;
                    }
            }
            return null;
        }

        /// <summary>
        /// For the panel, this collapses or shows the criteria area and brings the panel forward
        /// only for the active subquery. For the operator, it refreshes the operator through
        /// UpdateUnionOperator. Slot 1 needs nothing.
        /// </summary>
        protected override void RestoreControlParams(int i)
        {
            if (i == 0)
            {
                // The criteria area is collapsed exactly when the builder's CriteriaListVisible
                // flag is false.
                UnionPage.Splitter.Panel2Collapsed = !this.QueryBuilder.CriteriaListVisible;
                if (RootQuery.ActiveUnionSubquery == this)
                {
                    UnionPage.Visible = true;
                    UnionPage.BringToFront();
                }
            }
            else if (i == 2)
                UpdateUnionOperator();
        }

        /// <summary>
        /// The splitter distance leaves CriteriaListHeight pixels for the lower area. For example,
        /// with a height of 500 and a criteria height of 150 the distance becomes 350. With a
        /// height of 100, the difference is negative and the distance stays unchanged.
        /// </summary>
        protected override void UpdateContolParams(int i)
        {
            base.UpdateContolParams(i);
            if (i == 0)
            {
                UnionPage.Splitter.Panel2Collapsed = !this.QueryBuilder.CriteriaListVisible;
                if (UnionPage.Splitter.Height - this.QueryBuilder.CriteriaListHeight > 0)
                    UnionPage.Splitter.SplitterDistance = UnionPage.Splitter.Height - this.QueryBuilder.CriteriaListHeight;
            }
        }

        /// <summary>
        /// The panel reports false; it is shown only by RestoreControlParams when this subquery is
        /// active. The button and operator report true.
        /// </summary>
        protected override bool MakeVisible(int i)
        {
            if (i == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns null while fewer than three slots exist.
        /// </summary>
        internal override UnionOperator GetUnionOperator()
        {
            if (this.Controls.Count >= 3)
                return (UnionOperator)this.Controls[2];

            return null;
        }

        /// <summary>
        /// Realigns the nav bar that holds this subquery's button; nothing happens before the
        /// button exists.
        /// </summary>
        public override void RequestAlignUnionNavbar()
        {
            if (this.UnionButton != null)
                ((UnionNavBar)this.UnionButton.Parent).ReAlign();
        }

        /// <summary>
        /// Adds three items under Parent: new union subquery, enclose with brackets, and remove.
        /// The first two are enabled from the syntax provider, which is asked about the subquery
        /// variant when the root query is itself a subquery. Both are disabled when there is no
        /// provider.
        /// </summary>
        protected void CreateUnionPopupMenu(ToolStripMenuItem Parent)
        {
            bool Support;
            if (this.QueryBuilder.SyntaxProvider != null)
            {
                if (RootQuery.IsSubQuery)
                    Support = this.QueryBuilder.SyntaxProvider.IsSupportSubQueryUnions();
                else
                    Support = this.QueryBuilder.SyntaxProvider.IsSupportUnions();
            }
            else
                Support = false;
            this.QueryBuilder.PopupMenuAddItem(Parent, StiLocalization.Get("QueryBuilder", "NewUnionSubQuery"), new EventHandler(NewEvent), false, false, Support);

            if (this.QueryBuilder.SyntaxProvider != null)
            {
                if (RootQuery.IsSubQuery)
                    Support = this.QueryBuilder.SyntaxProvider.IsSupportSubQueryBracketsInUnions();
                else
                    Support = this.QueryBuilder.SyntaxProvider.IsSupportBracketsInUnions();
            }
            else
                Support = false;
            this.QueryBuilder.PopupMenuAddItem(Parent, StiLocalization.Get("QueryBuilder", "EncloseWithBrackets"), new EventHandler(BracketsEvent), false, false, Support);

            // Remove is enabled only when the root holds more than one plain subquery, so a query
            // with a single SELECT cannot lose it.
            Support = RootQuery.fPlainUnionSubQueries.Count > 1;
            this.QueryBuilder.PopupMenuAddItem(Parent, StiLocalization.Get("QueryBuilder", "Remove"), new EventHandler(RemoveEvent), false, false, Support);
        }

        /// <summary>
        /// Adds a sibling through ParentQuery and makes it active inside one update block. Layout
        /// and nav bar alignment run after EndUpdate, once the new controls are in place.
        /// </summary>
        protected void NewEvent(object Sender, EventArgs e)
        {
            ParentQuery.BeginUpdate();
            try
            {
                UnionSubQuery NewUnionSubQuery = ParentQuery.Add();
                RootQuery.ActiveUnionSubquery = NewUnionSubQuery;
            }
            finally
            {
                ParentQuery.EndUpdate();
            }

            this.DiagramPane.PerformLayout();
            RequestAlignUnionNavbar();
        }

        /// <summary>
        /// Creates an empty group in the parent, calls Move from the group's index to this
        /// subquery's index, and then sets this subquery's ParentQuery to the group. The result
        /// places this SELECT in brackets at its former position.
        /// </summary>
        protected void BracketsEvent(object Sender, EventArgs e)
        {
            BeginUpdate();
            try
            {
                UnionGroup NewUnionGroup = ParentQuery.AddGroup();
                ParentQuery.Move(ParentQuery.Items.IndexOf(NewUnionGroup), ParentQuery.Items.IndexOf(this));
                ParentQuery = NewUnionGroup;
            }
            finally
            {
                EndUpdate();
            }

            this.DiagramPane.PerformLayout();
        }

        protected void AddObjectEvent(object Sender, EventArgs e)
        {
            this.QueryBuilder.ShowAddObjectForm();
        }

        /// <summary>
        /// Builds a minimal derived table: a FROM query aliased "Query1" whose sub-select holds one
        /// select expression with empty select items and an empty FROM. A DataSourceQuery then
        /// loads it. Its controls are created only if this query's controls already exist.
        /// </summary>
        protected void AddSubQueryEvent(object Sender, EventArgs e)
        {
            FromClause.BeginUpdate();
            try
            {
                BaseSyntaxProvider sp = this.QueryBuilder.SyntaxProvider;
                var newObj = new SQLFromQuery(sp);
                newObj.Alias = new SQLAliasObjectAlias(sp);
                newObj.Alias.Alias = new AstTokenIdentifier(sp, "Query1", false);

                newObj.SubQuery = new SQLSubSelectStatement(sp);
                var sq = new SQLSubQuerySelectExpression(sp);
                newObj.SubQuery.Add(sq);
                sq.SelectItems = new SQLSelectItems(sp);
                sq.From = new SQLFromClause(sp);

                var newDs = new DataSourceQuery(FromClause, this.QueryBuilder, ParentUnionSubQuery);
                newObj.Data = newDs;
                newDs.LoadFromAST(newObj);
                if (ControlsCreated && newDs.CanCreateControls())
                    newDs.CreateControls();
            }
            finally
            {
                FromClause.EndUpdate();
            }
        }

        /// <summary>
        /// There are three cases. If the left neighbour is a group, this subquery goes to that
        /// group's AddToEnd. If the neighbour is a plain item, the two swap through Move, for
        /// example Index 1 in [A, B] becomes Move(1, 0), and the root's order list is updated. If
        /// it is first inside a nested group, the group's RemoveFromBegin takes it. At the first
        /// top-level position, nothing happens.
        /// </summary>
        protected void MoveLeftEvent(object Sender, EventArgs e)
        {
            int Index = ParentQuery.IndexOf(this);
            if (Index > 0)
            {
                if (ParentQuery.Items[Index - 1] is UnionGroup)
                {
                    UnionGroup Neighbour = (UnionGroup)ParentQuery.Items[Index - 1];
                    Neighbour.AddToEnd(this);
                }
                else
                {
                    ParentQuery.BeginUpdate();
                    try
                    {
                        ParentQuery.Move(Index, Index - 1);
                    }
                    finally
                    {
                        ParentQuery.EndUpdate();
                    }

                    // Only the plain swap calls UpdateUnionSubQueriesOrder here; the group cases
                    // leave ordering to the group methods.
                    RootQuery.UpdateUnionSubQueriesOrder();
                }
                RequestAlignUnionNavbar();
            }
            else if (ParentQuery.ParentQuery != null)
            {
                ParentQuery.RemoveFromBegin(this);
                RequestAlignUnionNavbar();
            }
        }

        /// <summary>
        /// Mirrors MoveLeftEvent toward the end. When Index is less than Count - 1, a right
        /// neighbour exists. For example, with Count 3 and Index 2, control falls through to the
        /// nested-group case.
        /// </summary>
        protected void MoveRightEvent(object Sender, EventArgs e)
        {
            int Index = ParentQuery.IndexOf(this);
            if (Index < ParentQuery.Count - 1)
            {
                if (ParentQuery.Items[Index + 1] is UnionGroup)
                {
                    UnionGroup Neighbour = (UnionGroup)ParentQuery.Items[Index + 1];
                    Neighbour.AddToBegin(this);
                }
                else
                {
                    ParentQuery.BeginUpdate();
                    try
                    {
                        ParentQuery.Move(Index, Index + 1);
                    }
                    finally
                    {
                        ParentQuery.EndUpdate();
                    }

                    RootQuery.UpdateUnionSubQueriesOrder();
                }
                RequestAlignUnionNavbar();
            }
            else if (ParentQuery.ParentQuery != null)
            {
                ParentQuery.RemoveFromEnd(this);
                RequestAlignUnionNavbar();
            }
        }

        /// <summary>
        /// Appends a UnionSubQuery element under ASubQuery and lets the FROM clause write its
        /// layout into that new element, not into ASubQuery.
        /// </summary>
        public void SaveLayout(XmlDocument ADocument, XmlElement ASubQuery)
        {
            XmlElement UnionSubQueryNode = ADocument.CreateElement("UnionSubQuery");
            ASubQuery.AppendChild(UnionSubQueryNode);

            if (this.FromClause != null)
                this.FromClause.SaveLayout(ADocument, UnionSubQueryNode);
            UnionSubQueryNode = null;
        }

        /// <summary>
        /// Expects the element that SaveLayout created and passes it straight to the FROM clause.
        /// </summary>
        public void LoadLayout(XmlElement AUnionSubQuery)
        {
            if (this.FromClause != null)
                this.FromClause.LoadLayout(AUnionSubQuery);
        }

        /// <summary>
        /// This subquery yields a single result tree, produced by CreateResultAST.
        /// </summary>
        protected override int GetResultASTCount()
        {
            return 1;
        }

        /// <summary>
        /// Clones the astQuery template and fills each clause again from the criteria list and FROM
        /// clause. Each clause is also rendered with SimpleSQL, using the builder's quoting,
        /// prefix-skipping and default database/schema settings, into the matching cached string.
        /// An absent clause leaves an empty string.
        /// </summary>
        protected override AstNode CreateResultAST()
        {
            SQLSubQuerySelectExpression Result = (SQLSubQuerySelectExpression)this.astQuery.Clone();

            // The select list's result is rendered without a null check, so it must be non-null
            // here.
            Result.SelectItems = (SQLSelectItems)this.fSelectList.ResultAST;
            this.fSelectListString = "Select " + Result.SelectItems.SimpleSQL(
                this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                this.QueryBuilder.ObjectPrefixSkipping,
                this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                this.QueryBuilder.MetadataContainer.DefaultSchemaNames);

            Result.From = (SQLFromClause)this.FromClause.ResultAST;
            if (Result.From != null)
            {
                this.fFromClauseString = "From " + Result.From.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                    this.QueryBuilder.ObjectPrefixSkipping,
                    this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                    this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            }
            else
                this.fFromClauseString = "";

            // The criteria-list WHERE conditions are built first and then passed to
            // FromClause.AddWhereJoinConditions; only the tree it returns is checked for null and
            // stored.
            Result.Where = fSelectList.GetConditionTree(new GroupByType[] { GroupByType.Where });
            Result.Where = FromClause.AddWhereJoinConditions(Result.Where);
            if (Result.Where != null)
            {
                this.fWhereClauseString = "Where " + Result.Where.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                    this.QueryBuilder.ObjectPrefixSkipping,
                    this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                    this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            }
            else
                this.fWhereClauseString = "";

            Result.GroupBy = fSelectList.GetGroupByTree();
            if (Result.GroupBy != null)
            {
                // The GROUP BY text is stored as rendered, with no keyword prefix added.
                this.fGroupByClauseString = Result.GroupBy.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                    this.QueryBuilder.ObjectPrefixSkipping,
                    this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                    this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            }
            else
                this.fGroupByClauseString = "";

            // HAVING collects conditions of the GroupBy, Having, AggregateStar and Aggregate
            // kinds, while WHERE took only the Where kind, so a condition on an aggregate column
            // ends up in HAVING.
            Result.Having = fSelectList.GetConditionTree(new GroupByType[] { GroupByType.GroupBy, GroupByType.Having, GroupByType.AggregateStar, GroupByType.Aggregate });
            if (Result.Having != null)
            {
                this.fHavingClauseString = "Having " + Result.Having.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                    this.QueryBuilder.ObjectPrefixSkipping,
                    this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                    this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            }
            else
                this.fHavingClauseString = "";

            // The ORDER BY clause feeds only OrderByClauseString; this method assigns no ORDER BY
            // to Result.
            var orderByClause = this.fSelectList.GetOrderByClause();
            if (orderByClause != null)
            {
                this.fOrderByClauseString = "Order By" + orderByClause.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(),
                    this.QueryBuilder.ObjectPrefixSkipping,
                    this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                    this.QueryBuilder.MetadataContainer.DefaultSchemaNames);
            }
            else
                this.fOrderByClauseString = "";

            return Result;
        }

        /// <summary>
        /// Both lookups delegate to the FROM clause, which owns the datasources and links.
        /// </summary>
        public void FindTablesByDBName(SQLQualifiedName Name, ArrayList ts)
        {
            fFrom.FindTablesByDBName(Name, ts);
        }

        public Link FindLink(DataSourceBase Left, SQLQualifiedName LeftField, DataSourceBase Right, SQLQualifiedName RightField)
        {
            return fFrom.FindLink(Left, LeftField, Right, RightField);
        }

        /// <summary>
        /// The string and qualified-name overloads both place the object at the origin.
        /// </summary>
        public DataSourceObject AddObject(String Name, String Alias)
        {
            return AddObjectAt(Name, new Point(0, 0), Alias);
        }

        public DataSourceObject AddObject(SQLQualifiedName AName, AstTokenIdentifier AAlias)
        {
            return AddObjectAt(AName, new Point(0, 0), AAlias);
        }

        /// <summary>
        /// Returns null when the builder or syntax provider is missing. It creates a datasource,
        /// loads the provider-made FROM object with its JoinKind cleared, refreshes metadata and
        /// sets the position. Controls are created only if the query already has them. Unlike
        /// AddDatasourceHelper, this path raises no adding or added events. EndUpdate runs in the
        /// finally block even on the early return.
        /// </summary>
        public DataSourceObject AddObjectAt(String AName, Point APos, String AAlias)
        {
            if (this.QueryBuilder != null && this.QueryBuilder.SyntaxProvider != null)
            {
                FromClause.BeginUpdate();
                try
                {
                    var Result = new DataSourceObject(FromClause, this.QueryBuilder, ParentUnionSubQuery);

                    SQLFromObject SQLFrom = this.QueryBuilder.SyntaxProvider.CreateSQLFromObject(AName, AAlias);
                    SQLFrom.JoinKind = null;
                    Result.LoadFromAST(SQLFrom);
                    Result.RefreshMetadata();
                    Result.Left = APos.X;
                    Result.Top = APos.Y;
                    if (ControlsCreated && Result.CanCreateControls())
                        Result.CreateControls();

                    return Result;
                }
                finally
                {
                    FromClause.EndUpdate();
                }
            }
            return null;
        }

        /// <summary>
        /// Throws when there is no syntax provider; otherwise it goes through AddDatasourceHelper,
        /// so the adding and added events fire.
        /// </summary>
        public DataSourceObject AddObjectAt(SQLQualifiedName AName, Point APos, AstTokenIdentifier AAlias)
        {
            if (this.QueryBuilder.SyntaxProvider != null)
                return (DataSourceObject)AddDatasourceHelper(this.QueryBuilder.SyntaxProvider.CreateSQLFromObject(AName, AAlias), APos, typeof(DataSourceObject));
            else
                throw new Exception("No syntax provider!");
        }

        /// <summary>
        /// Raises OnQueryObjectAdding first, and a cancel returns null before anything changes. The
        /// datasource is created by reflection, so datasourceClass needs a public constructor
        /// taking (FromClause, QueryBuilder, UnionSubQuery); otherwise Activator throws. Controls
        /// are created after EndUpdate, and OnQueryObjectAdded fires last. With no provider, it
        /// throws.
        /// </summary>
        protected DataSource AddDatasourceHelper(SQLFromSource fromObject, Point pos, Type datasourceClass)
        {
            DataSource Result = null;

            if (this.QueryBuilder.SyntaxProvider != null)
            {
                bool Cancel = false;
                this.QueryBuilder.OnQueryObjectAdding(fromObject, pos, ref Cancel);
                if (Cancel)
                    return null;

                FromClause.BeginUpdate();
                try
                {
                    Result = (DataSource)Activator.CreateInstance(datasourceClass, new object[] { FromClause, this.QueryBuilder, ParentUnionSubQuery });

                    Result.LoadFromAST(fromObject);
                    Result.RefreshMetadata();
                    Result.Left = pos.X;
                    Result.Top = pos.Y;
                }
                finally
                {
                    FromClause.EndUpdate();
                }

                if (ControlsCreated && Result.CanCreateControls())
                    Result.CreateControls();

                this.QueryBuilder.OnQueryObjectAdded(this, Result);
            }
            else
                throw new Exception("No syntax provider!");

            return Result;
        }

        public DataSource AddStoredProc(String AName, String AAlias)
        {
            return AddStoredProcAt(AName, new Point(0, 0), AAlias);
        }

        public DataSource AddStoredProc(SQLQualifiedName AName, AstTokenIdentifier AAlias)
        {
            return AddStoredProcAt(AName, new Point(0, 0), AAlias);
        }

        /// <summary>
        /// Parses the name and alias with quoting where needed. An empty alias becomes null. An
        /// unparsable name throws the localized BadObjectName message. A missing provider throws.
        /// </summary>
        public DataSource AddStoredProcAt(String AName, Point APos, String AAlias)
        {
            DataSource Result;
            if (this.QueryBuilder.SyntaxProvider != null)
            {
                SQLQualifiedName Name = this.QueryBuilder.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(AName);
                if (Name != null)
                {
                    AstTokenIdentifier Alias;
                    if (AAlias != "")
                        Alias = this.QueryBuilder.SyntaxProvider.ParseIdentifierQuoteIfNeed(AAlias);
                    else
                        Alias = null;

                    Result = AddStoredProcAt(Name, new Point(0, 0), Alias);
                }
                else
                    throw new Exception(StiLocalization.Get("QueryBuilder", "BadObjectName"));
            }
            else
                throw new Exception("No syntax provider!");

            return Result;
        }

        /// <summary>
        /// Shows the parameters dialog for the procedure's qualified name. On OK, the dialog's
        /// ResultExpression is added as a FROM expression with the alias text, or an empty string
        /// when there is no alias. Any other result returns null. The form is disposed by the using
        /// block.
        /// </summary>
        public DataSource AddStoredProcAt(SQLQualifiedName AName, Point APos, AstTokenIdentifier AAlias)
        {
            using (ProcParamsForm Form = new ProcParamsForm())
            {
                if (Form.ShowDialog(AName.QualifiedName) == DialogResult.OK)
                    return AddFromExpression(Form.ResultExpression, AAlias != null ? AAlias.IdToken : "");
                else
                    return null;
            }
        }

        /// <summary>
        /// Adds the object and then links it by foreign keys to every other table object in the
        /// same FROM clause.
        /// </summary>
        public DataSourceObject AddObjectWithFK(String Name, String Alias)
        {
            DataSourceObject Result = AddObject(Name, Alias);
            AddFKLinksForObject(Result);
            return Result;
        }

        public DataSourceObject AddObjectWithFKAt(String AName, Point APos, String AAlias)
        {
            DataSourceObject Result = AddObjectAt(AName, APos, AAlias);
            AddFKLinksForObject(Result);
            return Result;
        }

        public DataSource AddFromExpression(String AExpression, String AAlias)
        {
            return AddFromExpressionAt(AExpression, new Point(0, 0), AAlias);
        }

        /// <summary>
        /// ParseDatasource turns the text into a FROM source. A null result throws the localized
        /// BadFromObjectExpression message, and an empty alias becomes null.
        /// </summary>
        public DataSource AddFromExpressionAt(String AExpression, Point APos, String AAlias)
        {
            DataSource Result;
            if (this.QueryBuilder.SyntaxProvider != null)
            {
                SQLFromSource FromObject = this.QueryBuilder.SyntaxProvider.ParseDatasource(AExpression);
                if (FromObject != null)
                {
                    AstTokenIdentifier Alias;
                    if (AAlias != "")
                        Alias = this.QueryBuilder.SyntaxProvider.ParseIdentifierQuoteIfNeed(AAlias);
                    else
                        Alias = null;

                    Result = AddFromExpressionAt(FromObject, new Point(0, 0), Alias);
                }
                else
                    throw new Exception(StiLocalization.Get("QueryBuilder", "BadFromObjectExpression"));
            }
            else
                throw new Exception("No syntax provider!");

            return Result;
        }

        public DataSource AddFromExpression(SQLFromSource AFromSource, AstTokenIdentifier AAlias)
        {
            return AddFromExpressionAt(AFromSource, new Point(0, 0), AAlias);
        }

        /// <summary>
        /// When an alias is given, it creates an alias node if the source has none and assigns a
        /// clone of AAlias to it. Returns null without a builder or provider.
        /// </summary>
        public DataSource AddFromExpressionAt(SQLFromSource AFromSource, Point APos, AstTokenIdentifier AAlias)
        {
            if (this.QueryBuilder != null && this.QueryBuilder.SyntaxProvider != null)
            {
                if (AAlias != null)
                {
                    if (AFromSource.Alias == null)
                        AFromSource.Alias = new SQLAliasObjectAlias(this.QueryBuilder.SyntaxProvider);
                    AFromSource.Alias.Alias = null;
                    AFromSource.Alias.Alias = AAlias.Clone();
                }
                return AddDatasourceHelper(AFromSource, APos, typeof(DataSource));
            }
            else
                return null;
        }

        /// <summary>
        /// Finds the metadata for AKey's table and returns 0 when it is unknown. For each relation
        /// whose child table equals AChild's object, it counts 1 and then adds one link per key
        /// field, pairing KeyFields[j] with ChildFields[j] and counting 1 each. For example, one
        /// matching relation with two key fields returns 3. ChildFields must be at least as long as
        /// KeyFields.
        /// </summary>
        private int AddFKLinksInternal(DataSourceObject AKey, DataSourceObject AChild)
        {
            int Result = 0;
            MetadataObject MO = this.QueryBuilder.MetadataContainer.FindObjectByFullName((SQLQualifiedName)AKey.DatabaseObject);
            if (MO == null)
                return Result;
            for (int i = 0; i < MO.Relations.Count; i++)
            {
                var r = MO.Relations[i];
                if (this.QueryBuilder.SyntaxProvider.IsQualifiedNamesEqual(AChild.DatabaseObject, r.ChildTable))
                {
                    Result++;
                    for (int j = 0; j < r.KeyFields.Count; j++)
                    {
                        AddLink(AKey, r.KeyFields[j], AChild, r.ChildFields[j]);
                        Result++;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Collects every DataSourceObject in the datasource's own FROM clause and removes the
        /// datasource itself so it never links to itself. It first treats the new object as the key
        /// side against each other object, then as the child side. The returned total adds up both
        /// passes, and it returns 0 when there is no builder.
        /// </summary>
        public int AddFKLinksForObject(DataSourceObject Datasource)
        {
            if (this.QueryBuilder != null)
            {
                Datasource.BeginUpdate();
                try
                {
                    int Result = 0;
                    var Datasources = new ArrayList();
                    Datasource.Query.FromClause.GetDatasourceByClass(typeof(DataSourceObject), Datasources);
                    Datasources.Remove(Datasource);

                    for (int i = 0; i < Datasources.Count; i++)
                    {
                        var DS = (DataSourceObject)Datasources[i];
                        Result += AddFKLinksInternal(Datasource, DS);
                    }

                    for (int i = 0; i < Datasources.Count; i++)
                    {
                        var DS = (DataSourceObject)Datasources[i];
                        Result += AddFKLinksInternal(DS, Datasource);
                    }
                    return Result;
                }
                finally
                {
                    Datasource.EndUpdate();
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Copies the qualified field name into a column node and binds it to the datasource's FROM
        /// source node, so the column refers to that specific table instance.
        /// </summary>
        private SQLExpressionColumn CreateExpressionColumn(DataSource ds, SQLQualifiedName Field)
        {
            var Result = new SQLExpressionColumn(this.astQuery.SyntaxProvider);
            Result.Column = new SQLObjectColumn(this.astQuery.SyntaxProvider);
            Result.Column.Assign(Field);
            Result.Column.Datasource = ds.astFromSource;
            return Result;
        }

        /// <summary>
        /// Both names must parse; if either fails, it throws before any link is made.
        /// </summary>
        public Link AddLink(DataSource LeftDatasource, String LeftField, DataSource RightDatasource, String RightField)
        {
            SQLQualifiedName ALeftField = this.QueryBuilder.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(LeftField);
            SQLQualifiedName ARightField = this.QueryBuilder.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(RightField);

            if (ALeftField == null || ARightField == null)
                throw new Exception("Unable to parse specified column name.");

            return AddLink(LeftDatasource, ALeftField, RightDatasource, ARightField);
        }

        /// <summary>
        /// Builds a "left = right" equality. The link goes into FROM when UseANSIJoins is true and
        /// into WHERE otherwise. When controls exist afterwards, the link is realigned and the
        /// diagram repainted.
        /// </summary>
        public Link AddLink(DataSource LeftDatasource, SQLQualifiedName LeftField, DataSource RightDatasource, SQLQualifiedName RightField)
        {
            var AST = new SQLExpressionOperatorBinary(this.astQuery.SyntaxProvider, "=");
            AST.LExpression = CreateExpressionColumn(LeftDatasource, LeftField);
            AST.RExpression = CreateExpressionColumn(RightDatasource, RightField);

            LinkPlace APlace;
            if (UseANSIJoins)
                APlace = LinkPlace.From;
            else
                APlace = LinkPlace.Where;

            Link Result = this.FromClause.AddLinkAST(null, AST, APlace, true);
            if (ControlsCreated && Result.CanCreateControls())
                Result.CreateControls();

            // ControlsCreated is checked again because CanCreateControls may have refused
            // creation.
            if (Result.ControlsCreated)
            {
                Result.LinkControl.ReAlign();
                this.DiagramPane.Invalidate();
            }

            return Result;
        }

        /// <summary>
        /// Runs the base load first and keeps the tree. Each clause is moved into the criteria list
        /// or FROM clause and then nulled in astQuery, so the stored tree keeps only what those
        /// collaborators do not hold. Everything happens inside one update block with a single
        /// NotifySQLUpdated.
        /// </summary>
        public void LoadFromAST(SQLSubQuerySelectExpression SubQuery)
        {
            base.LoadFromAST(SubQuery);

            this.astQuery = SubQuery;
            BeginUpdate();
            try
            {
                this.fSelectList.LoadCriteriaListFromAST(this.astQuery.SelectItems);
                this.astQuery.SelectItems = null;
                if (this.astQuery.From != null)
                {
                    // The FROM clause reports whether it met table references, which decides the
                    // join-loading path below.
                    bool HasTableRefs = this.fFrom.LoadFromAST(this.astQuery.From);
                    this.astQuery.From = null;

                    if (this.QueryBuilder.SyntaxProvider != null)
                    {
                        // An ANSI-capable provider with table references loads joins from FROM.
                        // Otherwise, join conditions are pulled out of WHERE when the provider
                        // supports Oracle joins or lacks ANSI support, and WHERE is replaced by
                        // what remains. For example, with a provider that lacks ANSI support,
                        // WHERE joins are always extracted and UseANSIJoins becomes false.
                        if ((this.QueryBuilder.SyntaxProvider.IsSupportANSIJoins()) && HasTableRefs)
                        {
                            this.fFrom.LoadJoins();
                            this.fUseANSIJoins = true;
                        }
                        else
                        {
                            bool IsWhereOuterJoins = false;
                            if ((this.QueryBuilder.SyntaxProvider.IsSupportOracleJoins()) || !this.QueryBuilder.SyntaxProvider.IsSupportANSIJoins())
                                this.astQuery.Where = this.fFrom.LoadWhereJoins(this.astQuery.Where, IsWhereOuterJoins);

                            this.fUseANSIJoins = (this.QueryBuilder.SyntaxProvider.IsSupportANSIJoins() && !IsWhereOuterJoins);
                        }
                    }
                    else
                        this.fUseANSIJoins = true;
                }
                // Whatever WHERE is left after join extraction becomes Where-kind criteria.
                if (this.astQuery.Where != null)
                {
                    this.fSelectList.LoadConditionFromAST(this.astQuery.Where, GroupByType.Where);
                    this.astQuery.Where = null;
                }
                // GROUP BY is passed on even when it is null.
                this.fSelectList.LoadGroupByListFromAST(this.astQuery.GroupBy);
                this.astQuery.GroupBy = null;
                if (this.astQuery.Having != null)
                {
                    this.fSelectList.LoadConditionFromAST(this.astQuery.Having, GroupByType.Having);
                    this.astQuery.Having = null;
                }

                NotifySQLUpdated();
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Move backward is enabled when the subquery sits in a nested group or is not first, and
        /// Move forward when it is nested or not last. A separator and the top-level union items
        /// follow.
        /// </summary>
        public override ContextMenuStrip GetPopupMenu()
        {
            this.QueryBuilder.PopupMenuClear();

            bool AIsEnabled = ParentQuery.ParentQuery != null || (ParentQuery.IndexOf(this) > 0);
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveBackward"), new EventHandler(this.MoveLeftEvent), false, false, AIsEnabled);

            AIsEnabled = ParentQuery.ParentQuery != null || (ParentQuery.IndexOf(this) < ParentQuery.Count - 1);
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveForward"), new EventHandler(this.MoveRightEvent), false, false, AIsEnabled);

            this.QueryBuilder.PopupMenuAddItem(null, "-", null, false, false, true);

            CreateUnionPopupMenu(null);

            this.QueryBuilder.PopupMenuCompleted();
            return this.QueryBuilder.PopupMenu;
        }

        /// <summary>
        /// Add object is always enabled. Add subquery depends on derived-table support, asking the
        /// main-query or subquery variant. The union items go under a submenu. Edit is enabled only
        /// when the provider returns an edit-properties form class for this subquery.
        /// </summary>
        public ContextMenuStrip GetPopupMenuWA()
        {
            this.QueryBuilder.PopupMenuClear();

            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "AddObject"), new EventHandler(this.AddObjectEvent), false, false, true);
            
            bool IsSupport;
            if (this.QueryBuilder.SyntaxProvider != null)
            {
                if (RootQuery.IsMainQuery)
                    IsSupport = this.QueryBuilder.SyntaxProvider.IsSupportDerivedTables();
                else
                    IsSupport = this.QueryBuilder.SyntaxProvider.IsSupportSubQueryDerivedTables();
            }
            else
                IsSupport = false;
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "AddSubQuery"), new EventHandler(this.AddSubQueryEvent), false, false, IsSupport);

            ToolStripMenuItem unionMenu = this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "UnionSubMenu"), null, false, false, true);
            CreateUnionPopupMenu(unionMenu);
            
            IsSupport = this.QueryBuilder.SyntaxProvider != null;
            if (IsSupport)
            {
                Type c = this.QueryBuilder.SyntaxProvider.GetEditPropsFormClass(this);
                IsSupport = (c != null);
            }
            this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Edit"), new EventHandler(OnEditPropsEvent), true, false, IsSupport);

            this.QueryBuilder.PopupMenuCompleted();
            return this.QueryBuilder.PopupMenu;
        }

        /// <summary>
        /// Lists this subquery's datasources first and then its enclosing subqueries' recursively,
        /// so nearer scopes come first.
        /// </summary>
        public override void GetDatasourcesBottomUp(ArrayList l)
        {
            fFrom.GetDatasourcesBottomUp(l);
            if (ParentUnionSubQuery != null)
                ParentUnionSubQuery.GetDatasourcesBottomUp(l);
        }

        /// <summary>
        /// Walks backward and inserts each source at the front, so the order matches the group with
        /// nested groups flattened in place. For example, [A, G(B, C), D] gives [D], then [C, D],
        /// then [B, C, D], and finally [A, B, C, D]. Entries already in the list stay after them.
        /// </summary>
        private void LoadDatasourceGroup(ArrayList AFromSourceList, DatasourceGroup AFromGroup)
        {
            DataSourceBase Item;

            for (int i = AFromGroup.Count - 1; i >= 0; i--)
            {
                Item = AFromGroup[i];
                if (Item is DatasourceGroup)
                    LoadDatasourceGroup(AFromSourceList, (DatasourceGroup)Item);
                else
                    AFromSourceList.Insert(0, Item.astFromSource);
            }
        }

        /// <summary>
        /// Own FROM sources are added only when requested and a FROM clause exists; the base call
        /// then always receives true.
        /// </summary>
        public override void GatherPrepareAndFixupContext(ArrayList ACTEList, ArrayList AFromSourceList, bool AInclParentQueryFromSources)
        {
            if (AInclParentQueryFromSources && FromClause != null)
                LoadDatasourceGroup(AFromSourceList, this.FromClause);
            base.GatherPrepareAndFixupContext(ACTEList, AFromSourceList, true);
        }

    }
}
