/*
 * Supplies the DB2-specific parts of the SQL syntax tree. It has node classes for the FETCH FIRST,
 * FOR UPDATE, FOR READ ONLY, FOR FETCH ONLY, OPTIMIZE FOR and isolation clauses, and extenders
 * that hook into core node types to write DB2 text before or after what the base node builds. Each
 * node exposes its child fields through GetASTFields, which finds them by reflection using the
 * field name as a string. Each node renders itself in BuildSQLDirect by writing keywords, symbols
 * and spacing to the shared SQLBuilder. The select-statement and subquery extenders hold the
 * optional clause nodes and write them in a fixed order after the core clauses.
 */
namespace Stimulsoft.Database
{
    /// <summary>
    /// A FETCH FIRST clause that limits the row count. Count holds the number token, or is null, in
    /// which case the clause renders with the singular Row.
    /// </summary>
    public class SQLFetchFirst : AstNode
    {
        #region Class Constructor

        public SQLFetchFirst(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        /// <summary>
        /// Appends Count to the base field list. The string passed to GetField must match the
        /// public field name exactly, because Type.GetField returns null for an unknown name.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("Count"));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Fetch");
            Builder.Space(3);
            Builder.WriteKeyword("First");
            Builder.Space(3);
            // With a count, the noun agrees with it: token 1 gives Fetch First 1 Row Only, and
            // token 10 gives Fetch First 10 Rows Only. The test compares token text, so any
            // spelling other than exactly 1 takes the plural.
            if (Count != null)
            {
                Count.BuildSQL(Builder, Format);
                Builder.Space(3);
                if (Count.Token == "1")
                {
                    Builder.WriteKeyword("Row");
                }
                else
                {
                    Builder.WriteKeyword("Rows");
                }
            }
            else
            {
                Builder.WriteKeyword("Row");
            }
            Builder.Space(3);
            Builder.WriteKeyword("Only");
        }

        #endregion Methods
        
        #region Fields

        public AstTokenNumber Count;

        #endregion Fields
    }

    /// <summary>
    /// A FOR UPDATE clause whose inherited item list holds the columns named after OF. An empty
    /// list renders just For Update.
    /// </summary>
    public class DB2SQLForUpdateClause : AstNodeWithList
    {
        #region Class Constructor

        public DB2SQLForUpdateClause(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("For");
            Builder.Space(3);
            Builder.WriteKeyword("Update");
            if (Count > 0)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Of");
                Builder.Space(3);
                // Items are separated by commas with no trailing comma. For example, two columns A
                // and B give For Update Of A, B.
                for (int i = 0; i < Count; i++)
                {
                    if (i > 0)
                    {
                        Builder.WriteSymbol(",");
                        Builder.Space(3);
                    }
                    Items[i].BuildSQL(Builder, Format);
                }
            }
        }

        #endregion Methods
        
    }

    /// <summary>
    /// A FOR READ ONLY clause with no child fields of its own. It always renders the same three
    /// keywords.
    /// </summary>
    public class DB2SQLForReadOnlyClause : AstNode
    {
        #region Class Constructor

        public DB2SQLForReadOnlyClause(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("For");
            Builder.Space(3);
            Builder.WriteKeyword("Read");
            Builder.Space(3);
            Builder.WriteKeyword("Only");
        }

        #endregion Methods
        
    }

    /// <summary>
    /// A FOR FETCH ONLY clause with no child fields of its own. It always renders the same three
    /// keywords.
    /// </summary>
    public class DB2SQLForFetchOnlyClause : AstNode
    {
        #region Class Constructor

        public DB2SQLForFetchOnlyClause(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("For");
            Builder.Space(3);
            Builder.WriteKeyword("Fetch");
            Builder.Space(3);
            Builder.WriteKeyword("Only");
        }

        #endregion Methods
        
    }

    /// <summary>
    /// An OPTIMIZE FOR clause that carries the row count in Count. Like SQLFetchFirst, it registers
    /// Count by name for reflection.
    /// </summary>
    public class DB2SQLOptimizeForClause : AstNode
    {
        #region Class Constructor

        public DB2SQLOptimizeForClause(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("Count"));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Optimize");
            Builder.Space(2);
            Builder.WriteKeyword("For");
            Builder.Space(2);
            // A count token of 1 yields Optimize For 1 Row. Any other token text, such as 20,
            // yields Optimize For 20 Rows.
            if (Count != null)
            {
                Count.BuildSQL(Builder, Format);
                Builder.Space(3);
                if (Count.Token == "1")
                {
                    Builder.WriteKeyword("Row");
                }
                else
                {
                    Builder.WriteKeyword("Rows");
                }
            }
            else
            {
                Builder.WriteKeyword("Rows");
            }
        }

        #endregion Methods
        
        #region Fields

        public AstTokenNumber Count;

        #endregion Fields
    }

    /// <summary>
    /// An isolation clause of the form With isolation Use And Keep lock Locks, where the two
    /// keyword tokens are set independently.
    /// </summary>
    public class DB2SQLIsolationClause : AstNode
    {
        #region Class Constructor

        public DB2SQLIsolationClause(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        /// <summary>
        /// Both field names are looked up by string, so renaming IsolationType or LockType without
        /// updating these literals leaves null entries in the list.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("IsolationType"));
            l.Add(GetType().GetField("LockType"));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("With");
            Builder.Space(3);
            if (IsolationType != null)
            {
                IsolationType.BuildSQL(Builder, Format);
            }
            // The lock part is written only when LockType is set. For example, isolation token X
            // with lock token Y renders With X Use And Keep Y Locks.
            if (LockType != null)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Use");
                Builder.Space(3);
                Builder.WriteKeyword("And");
                Builder.Space(3);
                Builder.WriteKeyword("Keep");
                Builder.Space(3);
                LockType.BuildSQL(Builder, Format);
                Builder.Space(3);
                Builder.WriteKeyword("Locks");
            }
        }

        #endregion Methods
        
        #region Fields

        public AstTokenKeyword IsolationType;
        public AstTokenKeyword LockType;

        #endregion Fields
    }

    /// <summary>
    /// Extends a FROM table reference with an optional table-sampling node written after the base
    /// output.
    /// </summary>
    public class DB2SQLFromObjectExtender : AstExtender
    {
        #region Class Constructor

        public DB2SQLFromObjectExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("TableSample"));
        }

        public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // The base node text comes first, so the sample clause follows the table reference and
            // everything else the base writes.
            base.BuildSQLForNode(n, Builder, Format);
            if (TableSample != null)
            {
                Builder.Space(3);
                TableSample.BuildSQL(Builder, Format);
            }
        }

        #endregion Methods
        
        #region Fields

        public AstNodeWithList TableSample;

        #endregion Fields
    }

    /// <summary>
    /// Extends a FROM subquery with an optional LATERAL keyword and continue-handler node, both
    /// written before the base output.
    /// </summary>
    public class DB2SQLFromQueryExtender : AstExtender
    {
        #region Class Constructor

        public DB2SQLFromQueryExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("Lateral"));
            l.Add(GetType().GetField("ContinueHandler"));
        }

        public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // Order matters here: Lateral first, then ContinueHandler, then the subquery itself,
            // with each prefix followed by a space.
            if (Lateral != null)
            {
                Lateral.BuildSQL(Builder, Format);
                Builder.Space(3);
            }
            if (ContinueHandler != null)
            {
                ContinueHandler.BuildSQL(Builder, Format);
                Builder.Space(3);
            }
            base.BuildSQLForNode(n, Builder, Format);
        }

        #endregion Methods
        
        #region Fields

        public AstTokenKeyword Lateral;
        public AstNodeWithList ContinueHandler;

        #endregion Fields
    }

    /// <summary>
    /// Renders a FROM function call as TABLE(expression) followed by its alias, replacing the base
    /// output entirely.
    /// </summary>
    public class DB2SQLFromFunctionExtender : AstExtender
    {
        #region Class Constructor

        public DB2SQLFromFunctionExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // The cast throws InvalidCastException for any node other than SQLFromFunction. The
            // provider registers this extender only for that type.
            SQLFromFunction FromFunction = (SQLFromFunction)n;
            Builder.WriteKeyword("TABLE");
            Builder.WriteSymbol("(");
            FromFunction.BuildExpression(Builder, Format);
            Builder.WriteSymbol(")");
            FromFunction.BuildAlias(Builder, Format);
        }

        #endregion Methods
    }

    /// <summary>
    /// Rebuilds a subquery SELECT in full so that the DB2 FETCH FIRST clause can be placed after
    /// ORDER BY. It does not call the base builder.
    /// </summary>
    public class DB2SubQuerySelectExpressionExtender : AstExtender
    {
        #region Class Constructor

        public DB2SubQuerySelectExpressionExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("FetchFirst"));
        }

        public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            SQLSubQuerySelectExpression SubQuerySelectExpression = (SQLSubQuerySelectExpression)n;
            Builder.WriteKeyword("Select");
            // AddIndent and EndIndent bracket the select mode and select list, so only those lines
            // take the part indent. FROM and the later clauses are written after the indent
            // closes.
            Builder.AddIndent(Format.IndentInPart);
            if (SubQuerySelectExpression.SelectMode != null)
            {
                Builder.Space(3);
                SubQuerySelectExpression.SelectMode.BuildSQL(Builder, Format);
            }
            if (Format.NewLineAfterPartKeywords)
                Builder.NewLine();
            SubQuerySelectExpression.BuildSelectListItems(Builder, Format);
            Builder.EndIndent();

            SubQuerySelectExpression.BuildFromClause(Builder, Format);
            SubQuerySelectExpression.BuildWhereClause(Builder, Format);
            SubQuerySelectExpression.BuildGroupByClause(Builder, Format);
            SubQuerySelectExpression.BuildHavingClause(Builder, Format);
            SubQuerySelectExpression.BuildOrderByClause(Builder, Format);
            // FETCH FIRST goes last, after ORDER BY, for example ... Order By Name Fetch First 5
            // Rows Only.
            BuildFetchFirst(Builder, Format);
        }

        /// <summary>
        /// Writes nothing when FetchFirst is null. Otherwise it starts the clause on a new line or
        /// after a space, depending on Format.MainPartsFromNewLine.
        /// </summary>
        public void BuildFetchFirst(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (FetchFirst != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                FetchFirst.BuildSQL(Builder, Format);
            }
        }

        #endregion Methods
        
        #region Fields

        public SQLFetchFirst FetchFirst;

        #endregion Fields
    }

    /// <summary>
    /// Adds the trailing DB2 clauses to a full SELECT statement.
    /// </summary>
    public class DB2SQLSelectStatementExtender : AstExtender
    {
        #region Class Constructor

        public DB2SQLSelectStatementExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        #endregion Class Constructor

        #region Methods

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(GetType().GetField("ForClause"));
            l.Add(GetType().GetField("OptimizeForClause"));
            l.Add(GetType().GetField("IsolationClause"));
        }

        /// <summary>
        /// The base statement is built first, then the FOR, OPTIMIZE FOR and isolation clauses in
        /// that fixed order. Each helper skips its clause when the field is null.
        /// </summary>
        public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLForNode(n, Builder, Format);
            BuildForClause(Builder, Format);
            BuildOptimizeForClause(Builder, Format);
            BuildIsolationClause(Builder, Format);
        }

        public void BuildForClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (ForClause != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                ForClause.BuildSQL(Builder, Format);
            }
        }

        public void BuildOptimizeForClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (OptimizeForClause != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                OptimizeForClause.BuildSQL(Builder, Format);
            }
        }

        public void BuildIsolationClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (IsolationClause != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                IsolationClause.BuildSQL(Builder, Format);
            }
        }

        #endregion Methods
        
        #region Fields

        /// <summary>
        /// Typed as AstNode, which lets it hold any of the FOR UPDATE, FOR READ ONLY or FOR FETCH
        /// ONLY nodes.
        /// </summary>
        public AstNode ForClause;
        public DB2SQLOptimizeForClause OptimizeForClause;
        public DB2SQLIsolationClause IsolationClause;

        #endregion Fields
    }
}
