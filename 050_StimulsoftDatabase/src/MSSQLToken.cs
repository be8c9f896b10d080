/*
 * Holds the AST node types and extenders for SQL Server syntax that the shared nodes lack:
 * COLLATE, full-text table sources and predicates, the COMPUTE clause, TOP in subqueries, GROUP BY
 * ALL with CUBE or ROLLUP, and hints on FROM sources. Most types list their child fields in
 * GetASTFields by looking each one up through reflection by name. Each type renders itself to a
 * SQLBuilder in BuildSQLDirect, BuildExpression or BuildSQLForNode. The extenders are attached to
 * shared node types by the syntax provider's constructor. In BuildSQLForNode, three of them call
 * the base rendering first and then append their part, while the subquery and GROUP BY extenders
 * write the whole clause themselves.
 */
using System.Reflection;

namespace Stimulsoft.Database;

  /// <summary>
  /// Represents the information about Collate part in MSSQL.
  /// </summary>
	public class MSSQLCollate : AstNode {
		// Fields -------------------------------------------------------------------
		public AstTokenIdentifier Collation;

		// ---------------------------------------------------------------------------
		public MSSQLCollate(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			// Base fields are added first, then Collation. The string must match the field name
			// exactly, because Type.GetField returns null when no field of that name exists.
			base.GetASTFields(l);

			l.Add(GetType().GetField("Collation", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// Writes the keyword followed by the collation name, so the output reads Collate X.
			Builder.WriteKeyword("Collate");
			Builder.Space(3);

			BuildASTField(Collation, Builder, Format, false);
		}
	}
	
	// the function like:	fn(table, col, exp,[,str])
	// fn=CONTAINSTABLE, FREETEXTTABLE
	public class MSSQLFromFullTextQuery: SQLFromObject {
		// Fields -------------------------------------------------------------------
		public AstToken FuncName;
		/// <summary>
		/// Optional column; when it is null, the rendered call uses * in its place.
		/// </summary>
		public SQLObjectColumn FromCol;
		public AstToken What;
		/// <summary>
		/// Optional trailing numeric argument; when it is null, both it and its comma are left out.
		/// </summary>
		public AstTokenNumber Count;

		// ---------------------------------------------------------------------------
		public MSSQLFromFullTextQuery(BaseSyntaxProvider sp)
			:base(sp) {
		}

	// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("FuncName", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("FromCol", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("What", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("Count", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
		public override void BuildExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// Emits FuncName(FromObj,column-or-*,What[,Count]), with FromObj inherited from
			// SQLFromObject. For example, with FromCol and Count both null the output reads
			// FuncName(source,*,what).
			BuildASTField(FuncName, Builder, Format, false);
			Builder.WriteSymbol("(");
			BuildASTField(FromObj, Builder, Format, false);
			Builder.WriteSymbol(",");
			if (FromCol != null)
				FromCol.BuildSQL(Builder, Format);
			else
				Builder.WriteSymbol("*");
			Builder.WriteSymbol(",");
			BuildASTField(What, Builder, Format, false);
			if (Count != null) {
				Builder.WriteSymbol(",");
				Count.BuildSQL(Builder, Format);
			}
			Builder.WriteSymbol(")");
	  }
	}

	// the function like:	correlation_name COMPUTE aggregate_function( expression ) [ ,..n][ BY expression [ ,..n] ]
  /// <summary>
  /// Represents the information about Compute phrase in Select expression statement for MSSQLSyntaxProvider.
  /// </summary>
	public class SQLComputeItem: AstNode {
		// Fields -------------------------------------------------------------------
		public SQLQualifiedName FuncName;
		public SQLExpressionItem Expression;

		// ---------------------------------------------------------------------------
		public SQLComputeItem(BaseSyntaxProvider sp)
			: base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("FuncName", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("Expression", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// FuncName goes through the provider's AggregateNormalize before it is written. When
			// FuncName is null, only the parenthesized expression is emitted.
			if (FuncName != null) {
				SyntaxProvider.AggregateNormalize(FuncName);
				FuncName.BuildSQL(Builder, Format);
			}
			Builder.WriteSymbol("(");
			BuildASTField(Expression, Builder, Format, false);
			Builder.WriteSymbol(")");
	  }
	}

	// the sequence like:	COMPUTE SQLComputeItem-s [BY (id)]
  /// <summary>
  /// Represents the information about Compute clause in Select expression statement for MSSQLSyntaxProvider.
  /// </summary>
	public class SQLComputeClause: AstNodeWithList {
		// Fields -------------------------------------------------------------------
		public SQLExpressionList ByPart;

		// ---------------------------------------------------------------------------
		public SQLComputeClause(BaseSyntaxProvider sp)
			: base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("ByPart", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// Writes the Compute keyword, then the items of the inherited list through
			// base.BuildSQLDirect, then the optional By part. All of this sits inside one indent
			// level, which EndIndent closes.
			Builder.WriteKeyword("Compute");
			Builder.Space(3);
	    Builder.AddIndent(Format.IndentInPart);
			base.BuildSQLDirect(Builder, Format);
			
			if (ByPart != null) {
				Builder.Space(3);
				Builder.WriteKeyword("By");
				Builder.Space(3);
				ByPart.BuildSQL(Builder, Format);
			}
		
	    Builder.EndIndent();
		}
	}

	/// <summary>
	/// Full-text predicate written as FunctionName(column-or-*,What), where a null Column is
	/// written as *.
	/// </summary>
	public class SQLExpressionFulltextSearchItem : SQLExpressionItem {
		// Fields -------------------------------------------------------------------
		public AstToken FunctionName;
		public SQLObjectColumn Column;
		public AstToken What;
		
		// ---------------------------------------------------------------------------
		public SQLExpressionFulltextSearchItem(BaseSyntaxProvider sp) 
      : base(sp) {
		}
		
		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("FunctionName", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("Column", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
			l.Add(GetType().GetField("What", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}
		
		// ---------------------------------------------------------------------------
		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			BuildASTField(FunctionName, Builder, Format, false);
			Builder.WriteSymbol("(");
			if (Column != null)
				Column.BuildSQL(Builder, Format);
			else
				Builder.WriteSymbol("*");
			Builder.WriteSymbol(",");
			BuildASTField(What, Builder, Format, false);
			Builder.WriteSymbol(")");
		}

		/// <summary>
		/// Returns true, classing this item as a logical expression rather than a plain value.
		/// </summary>
		public override bool IsLogical() {
			return true;
	  }
	}

	/// <summary>
	/// Extender for subquery SELECT expressions that holds an optional TOP part.
	/// </summary>
	public class MSSQLSubQuerySelectExpressionExtender: AstExtender {
		// Fields -------------------------------------------------------------------
		public SQLSubQueryTopPart Top;

		// ---------------------------------------------------------------------------
		public MSSQLSubQuerySelectExpressionExtender(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("Top", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		/// <summary>
		/// Writes the whole subquery without calling the base. The Select keyword, select mode, Top
		/// and select items share one indent level. The FROM, WHERE, GROUP BY, HAVING and ORDER BY
		/// clauses follow in that order through the node's own helpers.
		/// </summary>
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// The cast throws an InvalidCastException if this extender is attached to a node that
			// is not a SQLSubQuerySelectExpression.
			var obj = (SQLSubQuerySelectExpression)n;
			Builder.WriteKeyword("Select");
	    Builder.AddIndent(Format.IndentInPart);
			if (obj.SelectMode != null)
				obj.SelectMode.BuildSQL(Builder, Format);
			if (Top != null) {
				Builder.Space(3);
				Top.BuildSQL(Builder, Format);
			}
			if ((obj.SelectItems != null)&&(obj.SelectItems.Count > 0)) {
				Builder.Space(3);
				obj.SelectItems.BuildSQL(Builder, Format);
			}
      Builder.EndIndent();
			
			obj.BuildFromClause(Builder, Format);
			obj.BuildWhereClause(Builder, Format);
			obj.BuildGroupByClause(Builder, Format);
			obj.BuildHavingClause(Builder, Format);
			obj.BuildOrderByClause(Builder, Format);
		}
	}
	
	/// <summary>
	/// Adds an optional COLLATE part after any expression item.
	/// </summary>
	public class MSSQLExpressionItemExtender: AstExtender {
		// Fields -------------------------------------------------------------------
		public MSSQLCollate Collate;

		// ---------------------------------------------------------------------------
		public MSSQLExpressionItemExtender(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("Collate", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		/// <summary>
		/// The expression is rendered by the base first, so the output reads expression Collate
		/// name; when Collate is null, nothing is appended.
		/// </summary>
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			base.BuildSQLForNode(n, Builder, Format);
			
			if (Collate != null) {
				Builder.Space(3);
				Collate.BuildSQL(Builder, Format);
			}
		}
	}
	
  /// <summary>
  /// Represents the information about GROUP BY ALL property in GROUP BY phrase of SQL select statment for MSSQLSyntaxProvider.
  /// </summary>
	public class MSSQLGroupByListExtender: AstExtender {
		// Fields -------------------------------------------------------------------
    public bool All;
    /// <summary>
    /// None suppresses the With part; Cube and Rollup choose the keyword written after With.
    /// </summary>
    public MSSQLGroupByWith GroupWith;

		// ---------------------------------------------------------------------------
		public MSSQLGroupByListExtender(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
    public override void Assign(object Source) {
      // Copies All and GroupWith only when Source is the same extender type; otherwise only the
      // base assignment takes effect.
      base.Assign(Source);
      
      if (Source is MSSQLGroupByListExtender) {
        All = ((MSSQLGroupByListExtender)Source).All;
        GroupWith = ((MSSQLGroupByListExtender)Source).GroupWith;
      }
    }

		// ---------------------------------------------------------------------------
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// Writes the whole clause itself: Group By, then All when it is set, then the items in
			// GroupByFormat, then the With part. For example, All set to true with Rollup gives
			// roughly Group By All a, b With Rollup. The items and the With part share one indent
			// level.
			Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
			Builder.WriteKeyword("Group");
			Builder.Space(3);
			Builder.WriteKeyword("By");
			if (All) {
				Builder.Space(3);
				Builder.WriteKeyword("All");
			}
	    Builder.AddIndent(Format.IndentInPart);
			// NewLineAfterPartKeywords decides whether the items start on a new line or after a
			// space.
			if (Format.NewLineAfterPartKeywords)
				Builder.NewLine();
			else
				Builder.Space(3);

			((SQLGroupByList)n).BuildSQLList(Builder, Format, Format.GroupByFormat);
			
			if (GroupWith != MSSQLGroupByWith.None) {
        Builder.Space(3);
        Builder.WriteKeyword("With");
        Builder.Space(3);
        switch (GroupWith) {
          case MSSQLGroupByWith.Cube: {
            Builder.WriteKeyword("Cube");
            break;
          }

          case MSSQLGroupByWith.Rollup: {
            Builder.WriteKeyword("Rollup");
            break;
          }
        }
      }

      Builder.EndIndent();
		}
	}
	
  /// <summary>
  /// Represents the information about Select expression statement for MSSQLSyntaxProvider.
  /// </summary>
  public class MSSQLSelectStatementExtender: AstExtender {
		// Fields -------------------------------------------------------------------
    public SQLComputeClause Compute;

		// ---------------------------------------------------------------------------
		public MSSQLSelectStatementExtender(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("Compute", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
    public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format) {
      // The base renders the SELECT statement first. The COMPUTE clause, when present, follows on
      // a new line or after a space, depending on MainPartsFromNewLine.
      base.BuildSQLForNode(n, Builder, Format);

      if (Compute != null) {
        Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
        Compute.BuildSQL(Builder, Format);
      }
    }
	}
	
  /// <summary>
  /// Represents the information about optimaztion hints in FROM phrase of SQL select statment for MSSQLSyntaxProvider.
  /// </summary>
	public class MSSQLFromSourceExtender: AstExtender {
		// Fields -------------------------------------------------------------------
    public AstNodeWithList ObjectJoinHint;

		// ---------------------------------------------------------------------------
		public MSSQLFromSourceExtender(BaseSyntaxProvider sp)
			:base(sp) {
		}

		// ---------------------------------------------------------------------------
		public override void GetASTFields(AstFieldList l) {
			base.GetASTFields(l);

			l.Add(GetType().GetField("ObjectJoinHint", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.NonPublic));
		}

		// ---------------------------------------------------------------------------
		public override void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// The hints are written as a plain list after the base rendering of the source; when
			// ObjectJoinHint is null, nothing is added.
			base.BuildSQLForNode(n, Builder, Format);
			if (ObjectJoinHint != null) {
				Builder.Space(2);
				ObjectJoinHint.BuildPlainList(Builder, Format);
			}
		}
	}
