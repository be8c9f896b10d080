/*
 * The top-level query: a SubQuery whose IsSubQuery is false, whose AST root is cast to a select
 * statement, and which tells the QueryBuilder the SQL changed after each update.
 */
using System.ComponentModel;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class Query : SubQuery
	{
		public SQLSelectStatement astQuery { get { return GetASTQuery(); } }

		public Query(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) : base(owner, qb, usq)
		{

		}

		SQLSelectStatement GetASTQuery() { return (SQLSelectStatement)this.astUnionGroup; }

		protected override void DoAfterUpdated()
		{
			base.DoAfterUpdated();
			QueryBuilder.SQLUpdated();
		}

		protected override bool GetIsSubQuery() { return false; }

		public void LoadFromAST(SQLSelectStatement Query) { base.LoadFromAST(Query); }
    }
}
