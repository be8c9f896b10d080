/*
 * Two datasource kinds for the query builder. DataSourceObject wraps a database object taken from
 * its from-source node and builds a display name from the alias and the qualified name.
 * DataSourceQuery wraps a derived table: LoadFromAST picks up its SubQuery and keeps the subquery
 * caption equal to the alias. After each update it prepares the from-source again against the
 * subquery's current result tree and refreshes the field list on the control.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Stimulsoft.Database
{
	#region DataSourceObject
	
	[ToolboxItem(false)]
	public class DataSourceObject : DataSource
	{
		public SQLDatabaseObject DatabaseObject
		{
			get { return GetDatabaseObject(); }
		}

		/// <summary>
		/// Constructs a selected datasource object.
		/// </summary>
		/// <param name="AOwner"></param>
		/// <param name="qb"></param>
		/// <param name="usq"></param>
		public DataSourceObject(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) : base(AOwner, qb, usq)
		{
		}

		
		/// <summary>
		/// Returns null when no from-source node is attached; otherwise the from-source must be a
		/// SQLFromObject or the cast throws.
		/// </summary>
		private SQLDatabaseObject GetDatabaseObject()
		{
			if (astFromSource != null)
				return ((SQLFromObject)astFromSource).FromObj;
			else
				return null;
		}

		/// <summary>
		/// With an alias, the result is the alias followed by the unquoted qualified name in
		/// parentheses; for example, alias c over sales.orders gives "c (sales.orders)". Without an
		/// alias, a multi-part name is prefixed by the token that ExtractName returns, and a
		/// one-part name is returned bare. The work is done on a separate SQLQualifiedName filled
		/// by Assign, not on DatabaseObject itself.
		/// </summary>
		protected override string GetDataSourceName()
		{
			if (DatabaseObject != null)
			{
				SQLQualifiedName Objname = new SQLQualifiedName(DatabaseObject.SyntaxProvider);
				Objname.Assign(DatabaseObject);
				if (Alias != "")
					return Alias + " (" + Objname.QualifiedNameWithoutQuotes + ")";
				else
				{
					if (Objname.Count > 1)
					{
						AstToken Namepart = Objname.ExtractName();
						return Namepart.Token + " (" + Objname.QualifiedNameWithoutQuotes + ")";
					}
					else
						return Objname.QualifiedNameWithoutQuotes;
				}
			}
			else
				return base.GetDataSourceName();
		}
	}

	#endregion	

	#region DataSourceQuery

	[ToolboxItem(false)]
	public class DataSourceQuery : DataSource
	{
		private System.Collections.Generic.List<string> fColumnAliases;
		/// <summary>
		/// Set while LoadFromAST runs, so DoAfterUpdated skips the rebuild.
		/// </summary>
		private bool fLoading;
		private SubQuery fQuery;

		public SubQuery Query
		{
			get { return fQuery; }
		}

		public DataSourceQuery(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) : base(AOwner, qb, usq)
		{
			fColumnAliases = new System.Collections.Generic.List<string>();
		}

		protected void SwitchToDerivedTableEvent(object Sender, EventArgs e)
		{
			this.QueryBuilder.ActiveSubQuery = this.Query;
		}

		protected override void DoAfterUpdated()
		{
			SQLSubSelectStatement stm;
			SubSelectStatementProxy old;

			ArrayList oldExpressionsWithResultColumn, expressionsWithResultColumn;

			if (!fLoading)
			{
				// The subquery's current result tree is swapped into the from-query only while the
				// refresh runs; the finally block puts the previous proxy back even if preparation
				// throws.
				stm = (SQLSubSelectStatement)Query.ResultAST;
				old = (SubSelectStatementProxy)((SQLFromQuery)astFromSource).SubQuery;
				((SQLFromQuery)astFromSource).SubQuery = stm;
				try
				{
					oldExpressionsWithResultColumn = new ArrayList();
					expressionsWithResultColumn = new ArrayList();
					GatherPrepareAndFixupContext(oldExpressionsWithResultColumn, expressionsWithResultColumn, false);
					astFromSource.PrepareAndFixupRecursive(oldExpressionsWithResultColumn, expressionsWithResultColumn, QueryBuilder.MetadataContainer);                    
			        if (DSControl != null)
			        {
				        DSControl.ReloadFieldList(QueryBuilder.SyntaxProvider, Fields);
				        DSControl.SetOptimalHeight();
				        UpdateChecks();
			        }
				}
				finally
				{
					((SQLFromQuery)astFromSource).SubQuery = old;
				}
				DestroyCachedResultASTs();
			}
			base.DoAfterUpdated();
		}

		public override bool LoadFromAST(SQLFromSource fs)
		{
			bool result;

			fLoading = true;
			BeginUpdate();
			try
			{
				result = base.LoadFromAST(fs);
				fQuery = ((SubSelectStatementProxy)((SQLFromQuery)fs).SubQuery).SubQuery;
				Query.Caption = Alias;
			}
			finally
			{
				EndUpdate();
				// fLoading is cleared only after EndUpdate, so a DoAfterUpdated reached while the
				// update ends still skips the rebuild.
				fLoading = false;
			}
			return result;
		}

		public override System.Windows.Forms.ContextMenuStrip GetPopupMenu()
		{
			QueryBuilder.PopupMenuClear();
            QueryBuilder.PopupMenuAddItem(null, Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "SwitchToDerivedTable"), new EventHandler(SwitchToDerivedTableEvent), false, false, true, null);
            QueryBuilder.PopupMenuAddItem(null, Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "Remove"), new EventHandler(RemoveEvent), false, false, true, null);
            QueryBuilder.PopupMenuAddItem(null, Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "Edit"), new EventHandler(OnEditPropsEvent), true, false, true, null);
			QueryBuilder.PopupMenuCompleted();
			return QueryBuilder.PopupMenu;
		}
	
		protected override void SetAlias(string Value)
		{
			base.SetAlias(Value);
			Query.Caption = Alias;
		}
	}
	#endregion
}
