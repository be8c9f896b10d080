/*
 * A data source for a derived table (a subquery in a FROM clause), tied to the SubQuery object
 * that holds its inner query. LoadFromAST takes that SubQuery from the parsed FROM item and sets
 * its caption to the alias, and SetAlias keeps the caption in step afterward. Whenever the source
 * updates outside loading, DoAfterUpdated rebuilds its field list from the subquery's current
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{

	[ToolboxItem(false)]
	public class DataSourceQuery : DataSource
	{
		private List<string> fColumnAliases;

		/// <summary>
		/// True only inside LoadFromAST, so the rebuild in DoAfterUpdated is skipped while the
		/// source is still being filled.
		/// </summary>
		private bool fLoading;

		private SubQuery fQuery;

        public SubQuery Query => fQuery;

        public DataSourceQuery(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
			: base(AOwner, qb, usq)
		{
			fColumnAliases = new List<string>();
		}

		protected void SwitchToDerivedTableEvent(object Sender, EventArgs e)
		{
			base.QueryBuilder.ActiveSubQuery = Query;
		}

		protected override void DoAfterUpdated()
		{
			if (!fLoading)
			{
				SQLSubSelectStatement subSelect = (SQLSubSelectStatement)Query.ResultAST;
				// The subquery's current result AST is swapped in only for the fixup and the field
				// reload. The saved proxy is put back in finally, even if those steps throw.
				SubSelectStatementProxy savedSubQuery = ((SQLFromQuery)astFromSource).SubQuery;
				((SQLFromQuery)astFromSource).SubQuery = subSelect;
				try
				{
					ArrayList excluded = new ArrayList();
					ArrayList extras = new ArrayList();
					GatherPrepareAndFixupContext(excluded, extras, false);
					astFromSource.PrepareAndFixupRecursive(excluded, extras, base.QueryBuilder.MetadataContainer);
					if (DSControl != null)
					{
						DSControl.ReloadFieldList(base.QueryBuilder.SyntaxProvider, base.Fields);
						DSControl.SetOptimalHeight();
						UpdateChecks();
					}
				}
				finally
				{
					((SQLFromQuery)astFromSource).SubQuery = savedSubQuery;
				}
				// Cached result ASTs are dropped after the restore, so the next result is built
				// anew.
				DestroyCachedResultASTs();
			}
			base.DoAfterUpdated();
		}

		public override bool LoadFromAST(SQLFromSource fs)
		{
			fLoading = true;
			BeginUpdate();
			try
			{
				bool result = base.LoadFromAST(fs);
				// fs must be a SQLFromQuery whose SubQuery is a SubSelectStatementProxy, or these
				// casts throw.
				fQuery = ((SubSelectStatementProxy)((SQLFromQuery)fs).SubQuery).SubQuery;
				Query.Caption = base.Alias;
				return result;
			}
			finally
			{
				EndUpdate();
				fLoading = false;
			}
		}

		public override ContextMenuStrip GetPopupMenu()
		{
			base.QueryBuilder.PopupMenuClear();
			base.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "SwitchToDerivedTable"), SwitchToDerivedTableEvent, false, false, true, null);
			base.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Remove"), RemoveEvent, false, false, true, null);
			base.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Edit"), OnEditPropsEvent, true, false, true, null);
			base.QueryBuilder.PopupMenuCompleted();
			return base.QueryBuilder.PopupMenu;
		}

		protected override void SetAlias(string Value)
		{
			base.SetAlias(Value);
			// Requires LoadFromAST to have set Query first.
			Query.Caption = base.Alias;
		}
	}
}
