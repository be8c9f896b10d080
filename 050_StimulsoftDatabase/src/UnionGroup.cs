/*
 * Models a bracketed group of UNION members in a visual query builder: a QueryBase that owns an
 * ordered list of child queries, which may be plain subqueries or nested groups. LoadFromAST
 * builds one child per element of an SQLSubQueryExpressions node and keeps the emptied node as a
 * template; CreateResultAST rebuilds the SQL by cloning that template and appending each child's
 * ResultAST in list order. On screen the group owns three controls in the union nav bar (left
 * bracket, right bracket, union operator), found by fixed slots 0, 1 and 2. The bracket menus grow
 * or shrink the group by reparenting neighbouring siblings in the parent's Items, inside the
 * parent's BeginUpdate/EndUpdate and followed by UpdateUnionSubQueriesOrder.
 */
using Stimulsoft.Base.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class UnionGroup : QueryBase
	{
		#region Fields
		/// <summary>
		/// Set by LoadFromAST; its children are extracted there, so it is an empty container that
		/// CreateResultAST clones and refills from Items.
		/// </summary>
		protected SQLSubQueryExpressions astUnionGroup;
		/// <summary>
		/// Ordered children of the group; their order is the order of the union members in the
		/// generated SQL.
		/// </summary>
		internal readonly List<QueryBase> Items;
        #endregion

        #region Properties
        public QueryBase this[int index]
        {
			get
			{
				return Items[index];
			}
		}

		public int Count
		{
			get
			{
				return Items.Count;
			}
		}

		/// <summary>
		/// Null until controls exist; it relies on the left bracket being created in slot 0.
		/// </summary>
		internal Bracket LeftBracket
		{
			get
			{
				return GetLeftBracket();
			}
		}

		/// <summary>
		/// Null until at least two controls exist; it relies on the right bracket being created in
		/// slot 1.
		/// </summary>
		internal Bracket RightBracket
		{
			get
			{
				return GetRightBracket();
			}
		}

        #endregion

        public UnionGroup(
			ControlOwner owner, 
			QueryBuilder qb, 
			UnionSubQuery usq): base(owner, qb, usq)
		{
			Items = new List<QueryBase>();
		}

		protected override void Dispose(bool disposing)
		{
			// Children are disposed last to first, then the list is emptied, before the base class
			// releases the group's own controls.
			for(int i = Items.Count - 1; i >= 0; i--)
				Items[i].Dispose();
			Items.Clear();

			base.Dispose (disposing);
		}

		#region Methods

		private Bracket GetLeftBracket()
		{
			if(Controls.Count >= 1)
				return (Bracket)Controls[0];
			else
				return null;
		}

		private Bracket GetRightBracket()
		{
			if(Controls.Count >= 2)
				return (Bracket)Controls[1];
			else
				return null;
		}

		/// <summary>
		/// Fixed at three so that slots 0, 1 and 2 line up with the left bracket, right bracket and
		/// union operator read by the getters.
		/// </summary>
		protected override int GetControlCount()
		{
			return 3;
		}

		/// <summary>
		/// Each control is added to the root query's union nav bar, stored in its slot before
		/// ReAlign is called, and returned; any other index yields null.
		/// </summary>
		protected override Control CreateControlInternal(int i)
		{
			Control ctrl;
			switch(i)
			{
				case 0:
					LeftBracket lb = new LeftBracket(this);
					RootQuery.QueryPage.UnionNavBar.Controls.Add(lb);
					Controls[i] = lb;
					lb.ReAlign();
					ctrl = lb;
					break;
				case 1:
					RightBracket rb = new RightBracket(this);
					RootQuery.QueryPage.UnionNavBar.Controls.Add(rb);
					Controls[i] = rb;
					rb.ReAlign();
					ctrl = rb;
					break;
				case 2:
					UnionOperator op = new UnionOperator(this);
					RootQuery.QueryPage.UnionNavBar.Controls.Add(op);
					Controls[i] = op;
					op.ReAlign();
					ctrl = op;
					break;
				default:
					ctrl = null;
					break;
			}

			return ctrl;
		}

		protected override void RestoreControlParams(int i)
		{
			base.RestoreControlParams (i);

			// Slot 2 is the union operator, so restoring it also refreshes its state.
			if(i == 2)
				UpdateUnionOperator();
		}

		/// <summary>
		/// Pulls the siblings that precede the group in the parent into the group, up to and
		/// including AFrom. Example: parent [A, B, G, C] with AFrom = A starts at B, moves it into
		/// G at position 0, then takes A and puts it at 0, so G begins with [A, B]. AFrom must lie
		/// before the group in the parent, or the index runs below zero.
		/// </summary>
		internal void AddToBegin(QueryBase AFrom)
		{
            ParentQuery.BeginUpdate();

            try
            {
                // Starts at the sibling directly before the group and walks left; those slots stay
                // valid as items leave, because only entries before the group are taken.
                int index = ParentQuery.Items.IndexOf(this) - 1;
                int i;
                QueryBase item_ast;
                do
                {
                    item_ast = ParentQuery.Items[index--];
                    item_ast.ParentQuery = this;
                    // After reparenting, the item is looked up in this group's Items and moved to
                    // the front, so each earlier sibling lands ahead of the later one.
                    i = Items.IndexOf(item_ast);
                    Helpers.IListMove(Items, i, 0);
                } while (item_ast != AFrom);
                RootQuery.UpdateUnionSubQueriesOrder();
            }
            finally
            {
                ParentQuery.EndUpdate();
            }
		}

		/// <summary>
		/// Releases the group's leading items, up to and including ATo, back to the parent, placing
		/// them just before the group in their original order. Example: parent [X, G, Y], G = [A,
		/// B, C], ATo = B gives [X, A, B, G, Y].
		/// </summary>
		internal void RemoveFromBegin(QueryBase ATo)
		{
            ParentQuery.BeginUpdate();

            try
            {
                int index = ParentQuery.Items.IndexOf(this);
                int move_offset = 0;
                int i;
                QueryBase item_ast;
                do
                {
                    // Always reads Items[0]; the loop advances only because each reparented item
                    // no longer sits at the head of this group.
                    item_ast = Items[0];
                    item_ast.ParentQuery = ParentQuery;
                    i = ParentQuery.Items.IndexOf(item_ast);
                    // index + move_offset puts each released item after the ones released before
                    // it, which keeps the group behind all of them.
                    Helpers.IListMove(ParentQuery.Items, i, index + move_offset);
                    move_offset++;
                } while (item_ast != ATo);

                RootQuery.UpdateUnionSubQueriesOrder();
            }
            finally
            {
                ParentQuery.EndUpdate();
            }            
		}

		/// <summary>
		/// Pulls the siblings that follow the group, up to and including ATo, into the group.
		/// </summary>
		internal void AddToEnd(QueryBase ATo)
		{
            ParentQuery.BeginUpdate();

            try
            {
                int index = ParentQuery.Items.IndexOf(this) + 1;
                QueryBase item_ast;
                do
                {
                    // The same slot right after the group is read every pass, so the loop depends
                    // on each reparented item leaving ParentQuery.Items and the next sibling
                    // shifting into that slot.
                    item_ast = ParentQuery.Items[index];
                    item_ast.ParentQuery = this;
                } while (item_ast != ATo);
                RootQuery.UpdateUnionSubQueriesOrder();
            }
            finally
            {
                ParentQuery.EndUpdate();
            }
		}

		internal void RemoveFromEnd(QueryBase AFrom)
		{
            ParentQuery.BeginUpdate();

            try
            {
                int index = ParentQuery.Items.IndexOf(this);
                // Releases items from the end, last first; each is placed directly after the group,
                // pushing the ones released before it to the right so their order is kept.
                int move_offset = Items.Count - 1;
                int i;
                QueryBase item_ast;
                do
                {
                    item_ast = Items[move_offset];
                    item_ast.ParentQuery = ParentQuery;
                    i = ParentQuery.Items.IndexOf(item_ast);
                    Helpers.IListMove(ParentQuery.Items, i, index + 1);
                    move_offset--;
                } while (item_ast != AFrom);

                RootQuery.UpdateUnionSubQueriesOrder();
            }
            finally
            {
                ParentQuery.EndUpdate();
            }
		}

		/// <summary>
		/// Slot 2 holds the union operator created by CreateControlInternal; null until all three
		/// controls exist.
		/// </summary>
		internal override UnionOperator GetUnionOperator()
		{
			if(Controls.Count >= 3)
				return (UnionOperator)Controls[2];
			else
				return null;
		}

		/// <summary>
		/// Only the left bracket is realigned, and nothing happens while it does not exist.
		/// </summary>
		public override void RequestAlignUnionNavbar()
		{
			if(LeftBracket != null)
				LeftBracket.ReAlign();
		}

		/// <summary>
		/// Builds a child subquery from a SELECT node. Loading happens inside both update blocks,
		/// and controls are created only after they close, followed by a nav bar alignment when a
		/// union button exists.
		/// </summary>
		protected UnionSubQuery AddAST(SQLSubQuerySelectExpression SubQuery)
		{
			BeginUpdate();
			UnionSubQuery result;
			try
			{
				result = new UnionSubQuery(RootQuery, QueryBuilder, ParentUnionSubQuery);

				result.BeginUpdate();

				try
				{
					result.ParentQuery = this;
					result.LoadFromAST(SubQuery);
				}
				finally
				{
					result.EndUpdate();
				}

			}
			finally
			{
				EndUpdate();
			}

			if(result.CanCreateControls())
				result.CreateControls();

			if(result.UnionButton != null)
				result.RequestAlignUnionNavbar();

			return result;
		}

		/// <summary>
		/// Same sequence as AddAST but for a nested group, aligning through the new group's left
		/// bracket.
		/// </summary>
		protected UnionGroup AddGroupAST(SQLSubQueryExpressions SubQuery)
		{
			BeginUpdate();

			UnionGroup result;

			try
			{
				result = new UnionGroup(RootQuery, QueryBuilder, ParentUnionSubQuery);

				result.BeginUpdate();

				try
				{
					result.ParentQuery = this;
					result.LoadFromAST(SubQuery);
				}
				finally
				{
					result.EndUpdate();
				}

			}
			finally
			{
				EndUpdate();
			}

			if(result.CanCreateControls())
				result.CreateControls();

			if(result.LeftBracket != null)
				result.RequestAlignUnionNavbar();

			return result;
		}

		protected void RemoveBracketsEvent(object Sender, EventArgs e)
		{
			// Every item, through the last, goes back to the parent before the group itself is
			// disposed, so removing the brackets keeps the members in place.
			if(Count > 0)
				RemoveFromBegin(Items[Count - 1]);

			Dispose();
		}

		/// <summary>
		/// Left bracket moving left: swallows the sibling directly before the group; does nothing
		/// when the group is first in its parent.
		/// </summary>
		protected void MoveLeftForwardEvent(object Sender, EventArgs e)
		{
			int index = ParentQuery.IndexOf(this);
			if(index > 0)
			{
				AddToBegin(ParentQuery.Items[index - 1]);
				RequestAlignUnionNavbar();
			}
		}

		/// <summary>
		/// Left bracket moving right: releases the group's first item to the parent.
		/// </summary>
		protected void MoveLeftBackwardEvent(object Sender, EventArgs e)
		{
			if(Count > 0)
			{
				RemoveFromBegin(Items[0]);
				RequestAlignUnionNavbar();
			}
		}

		/// <summary>
		/// Right bracket moving left: releases the group's last item to the parent.
		/// </summary>
		protected void MoveRightForwardEvent(object Sender, EventArgs e)
		{
			if(Count > 0)
			{
				RemoveFromEnd(Items[Count - 1]);
				RequestAlignUnionNavbar();
			}
		}

		/// <summary>
		/// Right bracket moving right: swallows the sibling directly after the group; does nothing
		/// when the group is last.
		/// </summary>
		protected void MoveRightBackwardEvent(object Sender, EventArgs e)
		{
			int index = ParentQuery.IndexOf(this);
			if(index < ParentQuery.Count - 1)
			{
				AddToEnd(ParentQuery.Items[index + 1]);
				RequestAlignUnionNavbar();
			}
		}
		#endregion

		#region AST Methods
		/// <summary>
		/// A group always yields exactly one result node, the rebuilt expressions list.
		/// </summary>
		protected override int GetResultASTCount()
		{
			return 1;
		}

		protected override AstNode CreateResultAST()
		{
			AstNode result = (AstNode)astUnionGroup.Clone();

			// Children are appended in Items order, so the result reflects any moves made in the
			// designer.
			for(int i = 0; i < Count; i++)
				((SQLSubQueryExpressions)result).Add((SQLSubQueryExpression)Items[i].ResultAST);

			return result;
		}
		#endregion

		public UnionSubQuery Add()
		{
			// The support checks run only when the root query already has members, so adding the
			// first member never needs union support.
			if(RootQuery.Items.Count > 0)
			{
				if(RootQuery.IsMainQuery && !QueryBuilder.SyntaxProvider.IsSupportUnions())
					throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnions"));
				else if(RootQuery.IsSubQuery && !QueryBuilder.SyntaxProvider.IsSupportSubQueryUnions())
                    throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsInSubQueries"));				
			}

			UnionSubQuery result;
			// The new subquery starts with empty select list, FROM and GROUP BY clauses.
			SQLSubQuerySelectExpression sqse = new SQLSubQuerySelectExpression(
                QueryBuilder.SyntaxProvider != null ? QueryBuilder.SyntaxProvider : null
                );
            sqse.SelectItems = new SQLSelectItems(QueryBuilder.SyntaxProvider != null ? QueryBuilder.SyntaxProvider : null);
			sqse.From = new SQLFromClause(QueryBuilder.SyntaxProvider != null ? QueryBuilder.SyntaxProvider : null);
			sqse.GroupBy = new SQLGroupByList(QueryBuilder.SyntaxProvider != null ? QueryBuilder.SyntaxProvider : null);

			result = AddAST(sqse);

            // ANSI join syntax follows the provider, and defaults to true when there is no
            // provider.
            if (QueryBuilder.SyntaxProvider != null)
            {
                result.fUseANSIJoins = QueryBuilder.SyntaxProvider.IsSupportANSIJoins();
            }
            else
            {
                result.fUseANSIJoins = true;
            }

			return result;
		}

        public UnionGroup AddGroup()
		{
			// Which bracket-support flag is checked depends on whether this group is the builder's
			// main query or sits inside a subquery.
			if(QueryBuilder.Query == this && !QueryBuilder.SyntaxProvider.IsSupportBracketsInUnions())
				throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsBrackets"));
            else if(QueryBuilder.Query != this && !QueryBuilder.SyntaxProvider.IsSupportSubQueryBracketsInUnions())
				throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsBracketsInSubQuery"));

			return AddGroupAST(new SQLSubQueryExpressions(QueryBuilder.SyntaxProvider));
		}

		public int IndexOf(QueryBase Item)
		{
			return Items.IndexOf(Item);
		}

		public UnionSubQuery Insert(int AIndex)
		{
			// AIndex may equal Count, which inserts at the end.
			if(AIndex < 0 || AIndex > Items.Count)
				throw new ArgumentOutOfRangeException("AIndex", AIndex, "List index out of bounds.");
			else
			{
				if (RootQuery.Items.Count > 0)
				{
					if (RootQuery.IsMainQuery && !QueryBuilder.SyntaxProvider.IsSupportUnions())
						throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnions"));
					else if (RootQuery.IsSubQuery && !QueryBuilder.SyntaxProvider.IsSupportSubQueryUnions())
                        throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsInSubQueries"));			
				}

				BeginUpdate();
				UnionSubQuery result;
				try
				{
					// Add appends at the end; the Move below shifts the new item to AIndex and
					// also raises an SQL-updated notification.
					result = Add();
					result.ParentQuery = this;

					Move(Items.IndexOf(result), AIndex);
					
					if(result.CanCreateControls())
						result.CreateControls();
				}
				finally
				{
					EndUpdate();
				}
				return result;
			}
		}

		public UnionGroup InsertGroup(int AIndex)
		{
			if(AIndex < 0 || AIndex > Items.Count)
				throw new ArgumentOutOfRangeException("AIndex", AIndex, "List index out of bounds.");
			else
			{
				if(QueryBuilder.Query == this && !QueryBuilder.SyntaxProvider.IsSupportBracketsInUnions())
					throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsBrackets"));
				else if(QueryBuilder.Query != this && !QueryBuilder.SyntaxProvider.IsSupportSubQueryBracketsInUnions())
					throw new Exception(StiLocalization.Get("QueryBuilder", "DialectDontSupportUnionsBracketsInSubQuery"));

				BeginUpdate();
				UnionGroup result;
				try
				{
					// As in Insert, the group is appended first and then moved into place.
					result = AddGroup();
					result.ParentQuery = this;

					Move(Items.IndexOf(result), AIndex);
					
					if(result.CanCreateControls())
						result.CreateControls();
				}
				finally
				{
					EndUpdate();
				}
				return result;
			}
		}

		public void Move(int CurIndex, int NewIndex)
		{
			Helpers.IListMove(Items, CurIndex, NewIndex);
			NotifySQLUpdated();
		}

		/// <summary>
		/// Only removes the entry from the list; the item is not disposed here.
		/// </summary>
		public void Delete(int AIndex)
		{
			Items.RemoveAt(AIndex);
		}

		/// <summary>
		/// Returns the item's former index, or -1 when it is not in the group, leaving the list
		/// unchanged.
		/// </summary>
		public int Remove(QueryBase Item)
		{
			int index = Items.IndexOf(Item);
			if(index != -1)
				Items.RemoveAt(index);
			return index;
		}

		public void Clear()
		{
			// Nav bar layout is suspended only when controls exist, so disposing many children
			// does not relayout it after each one.
			if(RootQuery != null && RootQuery.ControlsCreated)
				RootQuery.QueryPage.UnionNavBar.SuspendLayout();
			try
			{
				for(int i = Count - 1; i >= 0; i--)
					Items[i].Dispose();
				Items.Clear();
			}
			finally
			{
				if(RootQuery != null && RootQuery.ControlsCreated)
					RootQuery.QueryPage.UnionNavBar.ResumeLayout();
			}
		}

		/// <summary>
		/// A group contributes no data sources of its own and defers to its parent.
		/// </summary>
		public override void GetDatasourcesBottomUp(ArrayList l)
		{
			if(ParentQuery != null)
				ParentQuery.GetDatasourcesBottomUp(l);
		}

        public ContextMenuStrip LeftBracketPopupMenu()
		{
			QueryBuilder.PopupMenuClear();

			// Enabled only when the group has a sibling before it to swallow.
			bool move_forward_enabled = ParentQuery.IndexOf(this) > 0;
            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveBackward"),
				new EventHandler(MoveLeftForwardEvent), 
				false, false, move_forward_enabled);
			// Enabled only when the group has an item to release.
			bool move_backward_enabled = Count > 0;
            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveForward"),
				new EventHandler(MoveLeftBackwardEvent), 
				false, false, move_backward_enabled);        
		
			QueryBuilder.PopupMenuAddItem(null, "-",
				null, 
				false, false, true);
            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "RemoveBrackets"),
				new EventHandler(RemoveBracketsEvent), 
				false, false, true);
        
			QueryBuilder.PopupMenuCompleted();

			return QueryBuilder.PopupMenu;
		}

		public ContextMenuStrip RightBracketPopupMenu()
		{
			QueryBuilder.PopupMenuClear();

			bool move_forward_enabled = Count > 0;
            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveForward"),
				new EventHandler(MoveRightForwardEvent), 
				false, false, move_forward_enabled);
			// Enabled only when the group has a sibling after it to swallow.
			bool move_backward_enabled = ParentQuery.IndexOf(this) < ParentQuery.Count - 1;
            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("Toolbars", "MoveBackward"),
				new EventHandler(MoveRightBackwardEvent), 
				false, false, move_backward_enabled);    
		
			QueryBuilder.PopupMenuAddItem(null, "-",
				null, 
				false, false, true);

            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "RemoveBrackets"),
				new EventHandler(RemoveBracketsEvent), 
				false, false, true);
        
			QueryBuilder.PopupMenuCompleted();

			return QueryBuilder.PopupMenu;
		}

		/// <summary>
		/// The general popup for the group offers only the remove-brackets action.
		/// </summary>
		public override ContextMenuStrip GetPopupMenu()
		{
			QueryBuilder.PopupMenuClear();

            QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "RemoveBrackets"),
				new EventHandler(RemoveBracketsEvent), 
				false, false, true);
        
			QueryBuilder.PopupMenuCompleted();

			return QueryBuilder.PopupMenu;
		}

		public void LoadFromAST(SQLSubQueryExpressions SubQuery)
		{
			base.LoadFromAST(SubQuery);

			// The node is kept as the template for CreateResultAST.
			astUnionGroup = SubQuery;

			BeginUpdate();
			try
			{
				// Each element becomes a subquery or a nested group according to its node type;
				// other node types are skipped.
				for(int i = 0; i < SubQuery.Count; i++)
					if(SubQuery[i] is SQLSubQuerySelectExpression)
						AddAST((SQLSubQuerySelectExpression)SubQuery[i]);
					else if(SubQuery[i] is SQLSubQueryExpressions)
						AddGroupAST((SQLSubQueryExpressions)SubQuery[i]);

				// Children are extracted from last to first, leaving the stored template empty so
				// CreateResultAST does not duplicate them.
				for(int i = SubQuery.Count - 1; i >= 0; --i)
					SubQuery.Extract(SubQuery[i]);

				NotifySQLUpdated();
			}
			finally
			{
				EndUpdate();
			}
		}
	}
}
