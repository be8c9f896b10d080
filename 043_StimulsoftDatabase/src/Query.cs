/*
 * The top-level query: it reports itself as not a subquery, so IsMainQuery is true, reads its
 * syntax tree as a select statement, and tells the builder the SQL changed after each update.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Database
{
    [System.ComponentModel.ToolboxItem(false)]
	public class Query : SubQuery
	{	
		public SQLSelectStatement astQuery
		{
			get { return GetASTQuery(); }
		}
		//6.0
		// constructors
		public Query(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) : base(owner, qb, usq)
		{
		}
		
		private SQLSelectStatement GetASTQuery()
		{
			return (SQLSelectStatement)astUnionGroup;
		}

		protected override void DoAfterUpdated()
		{
			base.DoAfterUpdated();

			QueryBuilder.SQLUpdated();
		}

		protected override bool GetIsSubQuery()
		{
			return false;	
		}

		public void LoadFromAST(SQLSelectStatement Query)
		{
			base.LoadFromAST(Query);														
		}
	}
}
