/*
 * A full select statement built from an optional WITH clause, the chain of selects inherited from
 * SQLSubQueryExpressions, and an optional ORDER BY. BuildSQLDirect writes these three in that
 * order inside one global indent. The recursive prepare and statistics passes handle the WITH
 * clause first and apart from the other children, then finish with the node itself. The abstract
 * proxy shows an empty list and hands building and cloning to the statement returned by
 * GetASTTree. SQLSelectStatement adds nothing of its own.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Stimulsoft.Database
{
    #region SQLSubSelectStatement类

	public class SQLSubSelectStatement : SQLSubQueryExpressions {

        /// <summary>
        /// Created once in the constructor and exposed only through SelectedExpressionList; the
        /// reference never changes.
        /// </summary>
        private AstNodeWithList fSelectedExpressionList;

        public SQLWithClause WithClause;
        public SQLOrderByClause OrderBy;

        public SQLSubSelectStatement(BaseSyntaxProvider sp) : base(sp) {
			fSelectedExpressionList = new AstNodeWithList(SyntaxProvider);
        }

        public override void GetASTFields(AstFieldList l) {
            base.GetASTFields(l);
			// typeof fixes the lookup on this class. The strings must match the field names, or
			// null is added.
			l.Add(typeof(SQLSubSelectStatement).GetField("WithClause", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			l.Add(typeof(SQLSubSelectStatement).GetField("OrderBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        }

        public AstNodeWithList SelectedExpressionList {
            get {
                return fSelectedExpressionList;
            }
        }

		public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// The global indent wraps the whole statement, and the EndIndent below closes it.
			Builder.AddIndent(Format.IndentGlobal);
			BuildWithClause(Builder, Format);
			BuildSelects(Builder, Format);
			if (OrderBy != null)
				BuildOrderBy(Builder, Format);
			Builder.EndIndent();
		}

		public void BuildWithClause(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            if (WithClause != null) {
                WithClause.BuildSQL(Builder, Format);
                // Separates the WITH clause from the first select.
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            }
		}

        public void BuildSelects(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
			// Calls the SQLSubQueryExpressions version, skipping this class's override, so that
			// only the select chain is written.
			base.BuildSQLDirect(Builder, Format);
		}
		
		/// <summary>
		/// Needs OrderBy to be non-null. BuildSQLDirect checks this, and any other caller must
		/// check it too.
		/// </summary>
		public void BuildOrderBy(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
            Builder.WriteKeyword("Order");
            Builder.Space(3);
            Builder.WriteKeyword("By");
            Builder.Space(3);
            Builder.AddIndent(Format.IndentInPart);
            OrderBy.BuildSQL(Builder, Format);
            Builder.EndIndent();
        }

        public override void PrepareAndFixupRecursive(ArrayList ACTEList, ArrayList AFromSourceList,
			MetadataContainer AMetadataContainer) {

			ArrayList l = new ArrayList();
			// i is the CTE list length on entry. The finally block passes it to
			// Helpers.IListSetSize even when a child throws.
			int i = ACTEList.Count;

			// The WITH clause is prepared first and outside the try. Whatever it adds to ACTEList
			// is therefore present while the selects and ORDER BY are prepared.
			if (WithClause != null)
				WithClause.PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);

			try {
				GetMyChildren(l);
				// Removed from the child list so that it is not processed a second time.
				if (WithClause != null)
					l.Remove(WithClause);

				for (int j = 0; j < l.Count; j++) 
					((AstNodeBase)l[j]).PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);

                // The node's own fixup runs after all of its children, in post-order.
                PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
			}
			finally {
				Helpers.IListSetSize(ACTEList, i);
			}
		}

		/// <summary>
		/// The total sums the WITH clause, every other child and the node itself. For example, WITH
		/// 2 plus children 3 and 4 plus own 1 gives 10.
		/// </summary>
		public override int CalcStatisticsRecursive() {
			int ret = 0;
			ArrayList l = new ArrayList();

			if (WithClause != null)
				ret = WithClause.CalcStatisticsRecursive();

			GetMyChildren(l);
			if (WithClause != null)
				l.Remove(WithClause);

			for (int i = 0; i < l.Count; i++)
				ret += ((AstNodeBase)l[i]).CalcStatisticsRecursive();

			ret += CalcStatistics();
			return ret;
		}
    }

    #endregion

    #region SQLSubSelectStatementProxy抽象类

    public abstract class SQLSubSelectStatementProxy : SQLSubSelectStatement {

        public SQLSubSelectStatementProxy(BaseSyntaxProvider sp) : base(sp) {}
        /// <summary>
        /// AParam and ASubQuery are not stored or used by this constructor.
        /// </summary>
        public SQLSubSelectStatementProxy(BaseSyntaxProvider sp, Object AParam, SQLSubSelectStatement ASubQuery) : base(sp) { }

        protected override AstNodeBase CloneInternal() {
            // Cloning returns whatever GetASTTree produces rather than a copy of the proxy.
            return GetASTTree();
        }

        /// <summary>
        /// Returning null for every index and a count of 0 makes inherited code that iterates the
        /// list see it as empty.
        /// </summary>
        protected override SQLSubQueryExpression GetItem(int i) {
            return null;
        }

        protected override int GetCount() {
            return 0;
        }

        public override void Assign(object Source) {
            throw new Exception("Assign() can't be called with SQLSubSelectStatementProxy.");
        }

        /// <summary>
        /// Overrides BuildSQL itself rather than BuildSQLDirect, so the whole output comes from the
        /// produced tree.
        /// </summary>
        public override void BuildSQL(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            SQLSubSelectStatement s = GetASTTree();
            s.BuildSQL(Builder, Format);
        }

        public new int Count {
            get {
                return GetCount();
            }
        }

        public override int Add(SQLSubQueryExpression ASubExpression) {
            throw new Exception("Add() can't be called with SQLSubSelectStatementProxy.");
        }

        /// <summary>
        /// Returns 0 without removing anything. Delete and both Extract overloads do nothing
        /// either, and Extract returns null.
        /// </summary>
        public override int Remove(AstNode AItem) {
            return 0;
        }

        public override void Delete(int Index) {
        }

        public override SQLSubQueryExpression Extract(SQLSubQueryExpression AItem) {
            return null;
        }

        public override SQLSubQueryExpression Extract(int i) {
            return null;
        }

        public override void Clear() {
            throw new Exception("Clear() can't be called with SQLSubSelectStatementProxy.");
        }

        /// <summary>
        /// Reports no children. The inherited recursive passes then reach only the WITH clause and
        /// the node's own step.
        /// </summary>
        public override void GetMyChildren(ArrayList l) {
        }

        public abstract SQLSubSelectStatement GetASTTree();
    }

    #endregion

    #region SQLSelectStatement类

    /// <summary>
    /// Adds no members to SQLSubSelectStatement.
    /// </summary>
    public class SQLSelectStatement : SQLSubSelectStatement {

        public SQLSelectStatement(BaseSyntaxProvider sp) : base(sp) {}

    }

    #endregion

}
