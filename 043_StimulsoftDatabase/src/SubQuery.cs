/*
 * A query or subquery node in the union tree that owns one tab page in the builder. On
 * construction it registers with the builder's list of subqueries and with the nearest enclosing
 * SubQuery, found by walking the owners, and Dispose removes it from both. It keeps a flat list of
 * its plain union selects, reordered to match the tree, which SaveLayout and LoadLayout pair with
 * XML elements by position. Loading from a syntax tree pulls in the WITH clause and moves ORDER BY
 * into the first select's select list; CreateResultAST writes it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    [System.ComponentModel.ToolboxItem(false)]
	public class SubQuery : UnionGroup
	{
		// helper methods
		#region Helpers
		protected SQLSubSelectStatement astSubQuery
		{
			get { return GetASTSubQuery(); }
		}
		#endregion

		public QueryTabSheet QueryPage
		{
			get { return GetQueryPage();   }
		}
		
		// constructors, destructor
		public SubQuery(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) :base (owner, qb, usq)
		{
			// find owner parent query

			if (owner != null)
			{
				// Walks up the Owner chain from this node's owner until it meets a SubQuery or an
				// owner that is not a ControlOwner; the first SubQuery found becomes the parent.
				ControlOwner test = (ControlOwner)Owner;
				while (test != null)
				{
					if (!(test is SubQuery)) 
					    test = test.Owner is ControlOwner ? (ControlOwner)test.Owner : null;
					else break;
				} 

				if (test != null) fOwnerSubquery = (SubQuery)test;
			}
			else fOwnerSubquery = null;

			// The parent's SubQueries list already exists because the parent finished its
			// constructor earlier; this node's own list is created only at the end below.
			if (fOwnerSubquery != null) fOwnerSubquery.SubQueries.Add(this);

		    fPlainUnionSubQueries = new ArrayList();
		
			// add to query lists
			QueryBuilder.SubQueries.Add(this);
			SubQueries = new List<QueryBase>();

		}

		protected override void Dispose(bool disposing)
		{
			// remove this query from the owner's and query builder's lists
			if (fOwnerSubquery != null && fOwnerSubquery.SubQueries != null)
				fOwnerSubquery.SubQueries.Remove(this);

			QueryBuilder.SubQueries.Remove(this);

			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Exactly one control: the QueryTabSheet that CreateControlInternal makes for index 0.
		/// </summary>
		protected override int GetControlCount()
		{
			return 1;
		}

		protected virtual bool GetIsSubQuery()
		{
			return true;	
		}

		private bool GetIsMainQuery()
		{
			return !IsSubQuery;     
		}


		// properties Definitions
		private string fCaption = "";
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption 
		{
			get	{ return GetCaption(); }
			set	{ SetCaption(value); }
		}

		private int GetSubQueryCount()
		{
			return SubQueries.Count;
		}

		public QueryBase GetSubQuery(int AIndex) 
		{
			// Entries are cast to SubQuery; the code here only adds SubQuery instances to this
			// list.
			return (SubQuery)SubQueries[AIndex];
		}
		
		private SubQuery fOwnerSubquery;
		public SubQuery OwnerQuery
		{
			get { return fOwnerSubquery; }
		}

		public readonly List<QueryBase> SubQueries; 

		// 6.0
		private UnionSubQuery fActiveUnionSubquery;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
		public UnionSubQuery ActiveUnionSubquery
		{
			get { return fActiveUnionSubquery; } 
			set { SetActiveUnionSubquery(value); }
		}

		public int SubQueryCount
		{
			get { return GetSubQueryCount();}
		}

		public bool IsSubQuery
		{
			get { return GetIsSubQuery();}   
		}

		public bool IsMainQuery
		{
			get { return GetIsMainQuery();}   
		}

		internal ArrayList fPlainUnionSubQueries;

		// override methods

		public override bool CanCreateControls()
		{
			// Controls can be made as soon as a builder owner has its own controls; otherwise the
			// base rule decides.
			return (Owner is QueryBuilder && ((QueryBuilder) Owner).ControlsCreated) || base.CanCreateControls();
		}

		protected override System.Windows.Forms.Control CreateControlInternal(int i)
		{
			if (i == 0)
			{
				var qp = new QueryTabSheet(QueryBuilder, this);
				
				// The page is added to the builder's tab control before it is stored at slot 0,
				// where GetQueryPage reads it back.
				QueryBuilder.fTabs.Controls.Add(qp);
				
					
				Controls[i] = qp;

				return qp;
			}
			return null;
		}

		protected override bool MakeVisible(int i)
		{
			return false;
		}

		protected override void DoAfterUpdated()
		{
			base.DoAfterUpdated();
			UpdateCaption();
		}

		private QueryTabSheet GetQueryPage()
		{
			return Controls.Count >= 1? (QueryTabSheet)Controls[0] : null;
		}

		private SQLSubSelectStatement GetASTSubQuery()
		{
			return (SQLSubSelectStatement)astUnionGroup;
		}        

		private UnionSubQuery FirstSelect()
		{
			// Descends through the first item of each nested group. For example, group -> group ->
			// select returns that select, while an empty group on the way yields null.
			UnionSubQuery result = null;
			QueryBase test = this;

			while (test != null && result == null) 
			{
				if (test is UnionSubQuery)
				{
					result = ((UnionSubQuery)test);
				}
				else if (test is UnionGroup && ((UnionGroup)test).Count > 0)
				{
					test = ((UnionGroup)test).Items[0];
				}
				else test = null;
			}

			return result;
		}

		public void LoadFromAST(SQLSubSelectStatement SubQuery) 
		{
			BeginUpdate();
			try
			{
				// 1. load WITH clause into query

				base.LoadFromAST(SubQuery);

				// The WITH subqueries are loaded after the base load of the union body.
				if (SubQuery.WithClause != null)
					LoadSubQueries(SubQuery.WithClause);
                    
				// 2. extract order by from query and load (as it's last, so not needed
				// for further process)

				// 6.0
                if (SubQuery.OrderBy != null)
                {
                    // ORDER BY belongs to the whole statement but is kept on the first select's
                    // list, and CreateResultAST reverses this. Clearing it on the passed tree
                    // stops it from being handled again.
                    UnionSubQuery result = FirstSelect();

                    if (result != null)
                        result.SelectList.LoadOrderByListFromAST(SubQuery.OrderBy);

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

			if (i == 0) UpdateCaption();
		}

		protected override void UpdateContolParams(int i)
		{
			base.UpdateContolParams(i);

			if (i == 0) QueryPage.UnionNavBar.ReAlign();
		}

		internal override UnionOperator GetUnionOperator()
		{
			return null;
		}

		public void RegisterUnionSubQuery(UnionSubQuery usq)
		{
			fPlainUnionSubQueries.Add(usq);
		}

		public void UnregisterUnionSubQuery(UnionSubQuery usq)
		{
			fPlainUnionSubQueries.Remove(usq);
		}

		private void LoadUnionSubQueriesFromGroup(ref int curIndex, UnionGroup g)
		{
			for (int i = 0; i < g.Count; i++)
			{
				if (g.Items[i] is UnionGroup)
				{
					LoadUnionSubQueriesFromGroup(ref curIndex, (UnionGroup)g.Items[i]);
				}
				else if (g.Items[i] is UnionSubQuery)
				{
					UnionSubQuery item = (UnionSubQuery)g.Items[i];

					// Moves each plain select to the position of its depth-first place in the
					// tree. Example: with list [B, A] and tree order A, B, A is found at index 1
					// and moved to 0, giving [A, B], and then B already matches. Every select in
					// the tree must be registered in the list.
					if (fPlainUnionSubQueries[curIndex] != item)
					{
						int itemIndex = fPlainUnionSubQueries.IndexOf(item);
						Helpers.IListMove(fPlainUnionSubQueries, itemIndex, curIndex);
					}

					curIndex++;
				}
			}
		}

		public void UpdateUnionSubQueriesOrder()
		{
			int i = 0;
			if (fPlainUnionSubQueries != null && Count > 0)
				LoadUnionSubQueriesFromGroup(ref i, this);
		}

		public override void RequestAlignUnionNavbar()
		{
		}

		// saving / loading query properties
		public void SaveLayout(XmlDocument ADocument, XmlElement ACollection)
		{
			XmlElement subQueryElement = ADocument.CreateElement("SubQuery");
			ACollection.AppendChild(subQueryElement);
			// The SQL attribute is the key LoadLayout uses to find this element again, so a layout
			// is restored only when the query's SQL text is unchanged.
			subQueryElement.SetAttribute("SQL", ResultSQL);	

			// The loop runs over the flat list of plain selects, so selects inside nested groups
			// are saved too.
			for (int i = 0; i < fPlainUnionSubQueries.Count; i++)
			{
				// save union subquery layout
				((UnionSubQuery)fPlainUnionSubQueries[i]).SaveLayout(ADocument, subQueryElement);
			}
			subQueryElement = null;
		}

		public void LoadLayout(XmlElement ASubQueries)
		{
			XmlElement subQueryElement = Helpers.FindChildByNameAndAttribute("SubQuery","SQL", ResultSQL, ASubQueries);

			if (subQueryElement != null)
			{
				XmlElement usqCollectionElement = (XmlElement)Helpers.FindChildByName("UnionSubQueries", subQueryElement);

				// Children are matched to plain selects by position, so the list must be in the
				// same order as when it was saved; missing children are skipped.
				for (int i = 0; i < fPlainUnionSubQueries.Count; i++)
				{
					if (subQueryElement.ChildNodes[i] != null)
						((UnionSubQuery)fPlainUnionSubQueries[i]).LoadLayout((XmlElement)subQueryElement.ChildNodes[i]);
				}
			}
		}


		private void SetActiveUnionSubquery(UnionSubQuery Value)
		{
			if (!(fActiveUnionSubquery == Value))
			{
				// The new page is shown before the old one is hidden, and the old page is reached
				// through the field, which has not changed yet.
				if (Value != null && ControlsCreated && Value.ControlsCreated) Value.UnionPage.Show();
					
				if (ActiveUnionSubquery != null && ActiveUnionSubquery.ControlsCreated) ActiveUnionSubquery.UnionPage.Hide();
					
				fActiveUnionSubquery = Value;
					
				if (ActiveUnionSubquery != null) UpdateActiveUnionSubQueryControls();

			}
		}

		///6.0. write order by in ast
		protected override AstNode CreateResultAST()
		{
			AstNode result = base.CreateResultAST();

			if (result != null)
			{
				UnionSubQuery first = FirstSelect();

				if (first != null)
				{
					((SQLSubSelectStatement)result).OrderBy = first.SelectList.GetOrderByClause();
				}
			}

			return result;
		}
		
		public void UpdateActiveUnionSubQueryControls()
		{
			// Requires ActiveUnionSubquery to be set; here only the setter calls this, and it
			// checks for null first.
			if (ControlsCreated && ActiveUnionSubquery.ControlsCreated)
			{
				ActiveUnionSubquery.UnionButton.Checked = true;
				ActiveUnionSubquery.UnionPage.Show();
                
				QueryPage.UnionNavBar.ReAlign();
			}
		}		        
        
        
		private void SetCaption(string Value)
		{
			// Setting an empty string returns the tab text to the default that GetCaption
			// computes.
			fCaption = Value;
			UpdateCaption();
		}

		protected void UpdateCaption()
		{
			if (ControlsCreated) QueryPage.Text = Caption;
		}

		private string GetCaption()
		{        
			string result;

			// An explicit caption wins. An empty one falls back to a localized "Query" for the
			// main query, or to shortened SQL for a subquery. The builder may then change the text
			// through the ref parameter.
			if (fCaption == "")
			{
				if (IsMainQuery)
				{
                    if (!DesignMode)
                    {
                        try
                        {
                            result = StiLocalization.Get("QueryBuilder", "Query");
                        }
                            // 6.0 - design mode support
                        catch
                        {
                            result = "Query";   
                        }
                    }
                    else result = "Query";
                }
				else result = Helpers.ShortQuery(ResultSQL);
			}
			else result = fCaption;


			QueryBuilder.DoGetTabHeaderText(this, ref result);
           
			
			return result;
		}

		public override void GatherPrepareAndFixupContext(ArrayList ACTEList, ArrayList AFromSourceList, bool AInclParentQueryFromSources)
		{
			if (this.astSubQuery.WithClause != null)
			{
				// Iterating backwards while inserting at 0 keeps the WITH order ahead of the
				// existing entries: [X] with WITH [A, B] becomes [B, X] and then [A, B, X].
				for (int i = this.astSubQuery.WithClause.Count - 1; i >= 0; i--)
				{
					ACTEList.Insert(0, this.astSubQuery.WithClause[i]);
				}
			}

			base.GatherPrepareAndFixupContext(ACTEList, AFromSourceList, AInclParentQueryFromSources);
		}
    }
}
