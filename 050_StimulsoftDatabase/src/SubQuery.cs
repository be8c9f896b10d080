/*
 * A query level with its own tab page in the builder: it owns the union tree of its SELECT parts,
 * keeps a flat list of those parts and tracks which one is active. On construction it finds the
 * nearest enclosing SubQuery by walking Owner links and registers itself there and in the
 * QueryBuilder, undoing both in Dispose. Loading from an AST moves the statement's ORDER BY onto
 * the first SELECT's select list, and building the result AST puts it back. Layout for each part
 * is saved to and restored from XML keyed by the current SQL text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class SubQuery : UnionGroup
	{
		#region Fields

		/// <summary>
		/// Nearest SubQuery among the Owner ancestors; null for a query without an owner or when no
		/// ancestor is a SubQuery.
		/// </summary>
		private SubQuery fOwnerSubquery;
		public readonly List<QueryBase> SubQueries;
		private UnionSubQuery fActiveUnionSubquery;
		/// <summary>
		/// Flat list of UnionSubQuery parts in registration order until UpdateUnionSubQueriesOrder
		/// rearranges it to the depth-first order of the union tree; SaveLayout and LoadLayout
		/// index it by position.
		/// </summary>
		internal ArrayList fPlainUnionSubQueries;
		string fCaption = "";

		#endregion

		#region Properties

		protected SQLSubSelectStatement astSubQuery { get { return GetASTSubQuery(); } }

		public QueryTabSheet QueryPage { get { return GetQueryPage(); } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnionSubQuery ActiveUnionSubquery
		{
			get { return fActiveUnionSubquery; }
			set { SetActiveUnionSubquery(value); }
		}
		public SubQuery OwnerQuery { get { return fOwnerSubquery; } }

		public int SubQueryCount { get { return GetSubQueryCount(); } }

		public bool IsSubQuery { get { return GetIsSubQuery(); } }

		public bool IsMainQuery { get { return GetIsMainQuery(); } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption
		{
			get { return GetCaption(); }
			set { SetCaption(value); }
		}
		#endregion

		#region Constructors

		public SubQuery(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) : base(owner, qb, usq)
		{
			if (owner != null)
			{
				ControlOwner CSub = (ControlOwner)Owner;
				// Climbs Owner links while each one is a ControlOwner, stopping at the first
				// SubQuery; a link that is not a ControlOwner ends the search with no owner
				// subquery.
				while ((CSub != null) && !(CSub is SubQuery))
				{
					if (CSub.Owner is ControlOwner)
						CSub = (ControlOwner)CSub.Owner;
					else
						CSub = null;
				}
				if (CSub != null)
					fOwnerSubquery = (SubQuery)CSub;
			}
			else
				fOwnerSubquery = null;

			// The owner's SubQueries list already exists from the owner's own constructor, while
			// this instance's list is only created on the last line of this constructor.
			if (fOwnerSubquery != null)
				fOwnerSubquery.SubQueries.Add(this);

			fPlainUnionSubQueries = new ArrayList();
			this.QueryBuilder.SubQueries.Add(this);
            SubQueries = new List<QueryBase>();
		}

		protected override void Dispose(bool disposing)
		{
			if ((fOwnerSubquery != null) && (fOwnerSubquery.SubQueries != null))
				fOwnerSubquery.SubQueries.Remove(this);

			this.QueryBuilder.SubQueries.Remove(this);

			base.Dispose(disposing);
        }

		#endregion

		#region Protected & Internal

		protected override int GetControlCount() { return 1; }

		#endregion

		#region Public

		protected virtual bool GetIsSubQuery() { return true; }

		private bool GetIsMainQuery() { return !IsSubQuery; }

		private int GetSubQueryCount() { return SubQueries.Count; }

		public QueryBase GetSubQuery(int AIndex) { return (SubQuery)SubQueries[AIndex]; }

		/// <summary>
		/// Controls may be created once the owning QueryBuilder has created its own, or whenever
		/// the base rule allows.
		/// </summary>
		public override bool CanCreateControls()
		{
			return ((Owner is QueryBuilder) && ((QueryBuilder)Owner).ControlsCreated) || base.CanCreateControls();
		}

		/// <summary>
		/// Index 0 builds the tab page, adds it to the builder's fTabs and stores it in
		/// Controls[0], where GetQueryPage reads it; any other index creates nothing.
		/// </summary>
		protected override Control CreateControlInternal(int i)
		{
			if (i == 0)
			{
				QueryTabSheet sheet = new QueryTabSheet(this.QueryBuilder, this);
				sheet.BorderStyle = BorderStyle.None;
				this.QueryBuilder.fTabs.Controls.Add(sheet);
				this.Controls[i] = sheet;
				return sheet;
			}
			else
				return null;
		}

		protected override bool MakeVisible(int i) { return false; }

		protected override void DoAfterUpdated()
		{
			base.DoAfterUpdated();
			UpdateCaption();
		}

		private QueryTabSheet GetQueryPage()
		{
			if (this.Controls.Count >= 1)
				return (QueryTabSheet)this.Controls[0];
			return null;
		}

		private SQLSubSelectStatement GetASTSubQuery() { return (SQLSubSelectStatement)this.astUnionGroup; }

		/// <summary>
		/// Follows Items[0] down nested union groups to the first UnionSubQuery: for a group [[A,
		/// B], C] it steps into [A, B] and returns A. An empty group yields null.
		/// </summary>
		private UnionSubQuery FirstSelect()
		{
			QueryBase curQuery;
			UnionSubQuery result = null;
			curQuery = this;
			while ((curQuery != null) && (result == null))
			{
				if (curQuery is UnionSubQuery)
					result = (UnionSubQuery)curQuery;
				else if (((curQuery is UnionGroup) && (((UnionGroup)curQuery).Count > 0)))
					curQuery = ((UnionGroup)curQuery).Items[0];
				else
					curQuery = null;
			}
			return result;
		}

		/// <summary>
		/// Loads the base union tree, then the WITH clause's subqueries, then the ORDER BY. The
		/// ORDER BY goes to the first SELECT's select list and is cleared on the AST, so the select
		/// list holds it from then on and CreateResultAST reattaches it.
		/// </summary>
		public void LoadFromAST(SQLSubSelectStatement SubQuery)
		{
			BeginUpdate();
			try
			{
				base.LoadFromAST(SubQuery);
				if (SubQuery.WithClause != null)
					LoadSubQueries(SubQuery.WithClause);
				if (SubQuery.OrderBy != null)
				{
					UnionSubQuery q = FirstSelect();
					if (q != null)
						q.SelectList.LoadOrderByListFromAST(SubQuery.OrderBy);
					SubQuery.OrderBy = null;
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		protected override void RestoreControlParams(int i)
		{
			base.RestoreControlParams(i);
			if (i == 0)
				UpdateCaption();
		}

		protected override void UpdateContolParams(int i)
		{
			base.UpdateContolParams(i);
			if (i == 0)
				QueryPage.UnionNavBar.ReAlign();
		}

		internal override UnionOperator GetUnionOperator() { return null; }

		public void RegisterUnionSubQuery(UnionSubQuery usq) { fPlainUnionSubQueries.Add(usq); }

		public void UnregisterUnionSubQuery(UnionSubQuery usq) { fPlainUnionSubQueries.Remove(usq); }

		/// <summary>
		/// Depth-first walk of the union tree where curIndex counts the UnionSubQuery leaves seen
		/// so far; a leaf found away from position curIndex in fPlainUnionSubQueries is passed with
		/// its current index to Helpers.IListMove. Every leaf has to be registered already, and the
		/// list must hold at least as many entries as there are leaves, or the indexing fails.
		/// </summary>
		void LoadUnionSubQueriesFromGroup(ref int curIndex, UnionGroup g)
		{
			for (int i = 0; i < g.Count; i++)
			{
				if (g.Items[i] is UnionGroup)
					LoadUnionSubQueriesFromGroup(ref curIndex, (UnionGroup)g.Items[i]);
				else if (g.Items[i] is UnionSubQuery)
				{
					UnionSubQuery q = (UnionSubQuery)g.Items[i];
					if (fPlainUnionSubQueries[curIndex] != q)
					{
						int j = fPlainUnionSubQueries.IndexOf(q);
						Helpers.IListMove(this.fPlainUnionSubQueries, j, curIndex);
					}
					curIndex++;
				}
			}
		}

		public void UpdateUnionSubQueriesOrder()
		{
			int curIndex = 0;
			if ((fPlainUnionSubQueries != null) && (Count > 0))
				LoadUnionSubQueriesFromGroup(ref curIndex, this);
		}

		public override void RequestAlignUnionNavbar() { }

		/// <summary>
		/// Writes one SubQuery element carrying the current ResultSQL, with one child per direct
		/// item (Count), each taken from fPlainUnionSubQueries by position.
		/// </summary>
		public void SaveLayout(XmlDocument ADocument, XmlElement ACollection)
		{
			XmlElement el;
			el = ADocument.CreateElement("SubQuery");
			ACollection.AppendChild(el);
			el.SetAttribute("SQL", ResultSQL);
			for (int i = 0; i < this.Count; i++)
				((UnionSubQuery)fPlainUnionSubQueries[i]).SaveLayout(ADocument, el);

			el = null;
		}

		/// <summary>
		/// Looks for the saved element whose SQL attribute equals the current ResultSQL, so a
		/// layout is restored only when the SQL text is unchanged; children are matched to
		/// fPlainUnionSubQueries by position.
		/// </summary>
		public void LoadLayout(XmlElement ASubQueries)
		{
			XmlElement el = Helpers.FindChildByNameAndAttribute("SubQuery", "SQL", ResultSQL, ASubQueries);
			if (el != null)
			{
				XmlElement la;
				la = (XmlElement)Helpers.FindChildByName("UnionSubQueries", el);
				for (int i = 0; i < this.Count; i++)
				{
					if (el.ChildNodes[i] != null)
						((UnionSubQuery)fPlainUnionSubQueries[i]).LoadLayout((XmlElement)el.ChildNodes[i]);
				}
			}
		}

		/// <summary>
		/// Shows the new union page before hiding the old one, and only touches pages whose
		/// controls exist; the active controls are refreshed only for a non-null value.
		/// </summary>
		private void SetActiveUnionSubquery(UnionSubQuery Value)
		{
			if (fActiveUnionSubquery != Value)
			{
				if (Value != null && ControlsCreated && Value.ControlsCreated)
					Value.UnionPage.Show();
				if (ActiveUnionSubquery != null && ActiveUnionSubquery.ControlsCreated)
					ActiveUnionSubquery.UnionPage.Hide();
				fActiveUnionSubquery = Value;
				if (ActiveUnionSubquery != null)
					UpdateActiveUnionSubQueryControls();
			}
		}

		protected override AstNode CreateResultAST()
		{
			AstNode Result = base.CreateResultAST();
			if (Result != null)
			{
				UnionSubQuery q = FirstSelect();
				if (q != null)
					((SQLSubSelectStatement)Result).OrderBy = q.SelectList.GetOrderByClause();
			}
			return Result;
		}

		/// <summary>
		/// Dereferences ActiveUnionSubquery, so it must be set. When both it and this query have
		/// controls, it checks the union button, shows the page and realigns the navigation bar.
		/// </summary>
		public void UpdateActiveUnionSubQueryControls()
		{
			if (ControlsCreated && ActiveUnionSubquery.ControlsCreated)
			{
				ActiveUnionSubquery.UnionButton.Checked = true;
				ActiveUnionSubquery.UnionPage.Show();
				QueryPage.UnionNavBar.ReAlign();
			}
		}

		/// <summary>
		/// An empty string returns to the generated caption; the tab text refreshes at once if
		/// controls exist.
		/// </summary>
		private void SetCaption(string Value)
		{
			fCaption = Value;
			UpdateCaption();
		}

		protected void UpdateCaption()
		{
			if (ControlsCreated)
				QueryPage.Text = Caption;
		}

		/// <summary>
		/// An explicit caption wins. When it is empty, the main query uses the localized Query text
		/// at run time and plain "Query" if the lookup throws or in design mode, and a subquery
		/// uses Helpers.ShortQuery of its SQL. DoGetTabHeaderText may still change the result.
		/// </summary>
		private string GetCaption()
		{
			string Result;
			if (fCaption == "")
			{
				if (IsMainQuery)
				{
					if (!DesignMode)
					{
						try
						{
                            Result = Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "Query");
						}
						catch
						{
							Result = "Query";
						}
					}
					else
						Result = "Query";
				}
				else
					Result = Helpers.ShortQuery(ResultSQL);
			}
			else
				Result = fCaption;
			QueryBuilder.DoGetTabHeaderText(this, ref Result);
			return Result;
		}

		/// <summary>
		/// Inserts the WITH entries at the front in reverse so they keep their order. With entries
		/// [c1, c2] and a list [x], c2 goes in first giving [c2, x], then c1 giving [c1, c2, x].
		/// The base then adds its own context.
		/// </summary>
		public override void GatherPrepareAndFixupContext(ArrayList ACTEList, ArrayList AFromSourceList, bool
			AInclParentQueryFromSources)
		{
			if (((SQLSubSelectStatement)astUnionGroup).WithClause != null)
			{
				for (int i = ((SQLSubSelectStatement)astUnionGroup).WithClause.Count - 1; i >= 0; i--)
				{
					ACTEList.Insert(0, ((SQLSubSelectStatement)astUnionGroup).WithClause[i]);
				}
			}
			base.GatherPrepareAndFixupContext(ACTEList, AFromSourceList, AInclParentQueryFromSources);
		}

		#endregion
	}
}
