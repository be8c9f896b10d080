/*
 * Loads the parts of a parsed SELECT statement into a list of CriteriaItem rows and rebuilds those
 * parts from the rows. Each LoadXxxFromAST method runs inside BeginUpdate/EndUpdate, keeps the
 * given list node as a shell, loads each element into a row (FindOrAddSelectItem reuses a row with
 * an equal expression), then strips the elements out of the node. CreateResultAST, GetGroupByTree,
 * GetConditionTree and GetOrderByClause work the other way, starting from the shell and adding
 * each row's contribution. After each update, DoAfterUpdated leaves exactly one trailing empty row
 * and refills the single grid control.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class CriteriaList: ControlOwner
	{
		#region Fields
		private UnionSubQuery		fUnionSubQuery = null;
		/// <summary>
		/// Rows that ORDER BY entries were loaded into, kept in ORDER BY order, so GetOrderByClause
		/// follows this sequence rather than the row order. The same row can appear more than once.
		/// </summary>
		internal ArrayList			fOrderByItems;
		/// <summary>
		/// True only while FillList runs; the finally there clears it even if the grid refill
		/// throws.
		/// </summary>
		private bool				fIsListLoading = false;
		#endregion Fields

		#region Protected
		/// <summary>
		/// Select-list node kept by LoadCriteriaListFromAST after its elements are removed;
		/// CreateResultAST clones it as the shell for the output.
		/// </summary>
		protected SQLSelectItems		astSelectList = null;
		protected SQLGroupByList		astGroupBy = null;
		#endregion Protected
		
		#region Public
		/// <summary>
		/// Rows in display order; after DoAfterUpdated the last row has no expression and the row
		/// before it has one.
		/// </summary>
		public readonly List<CriteriaItem>	Items;
		#endregion

		#region Properties

		public bool IsListLoading
		{
			get { return fIsListLoading; }
		}

		public UnionSubQuery UnionSubQuery
		{
			get { return fUnionSubQuery; }
		}

		internal CriteriaListControl SelectListControl
		{
			get { return GetListControl(); }
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public CriteriaItem this[int index]
		{
			get { return Items[index]; }
		}

		public SQLGroupByList GroupByAST
		{get{return astGroupBy;}}

		#endregion  // Properties

		#region Constructors

		public CriteriaList(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
			: base(AOwner, qb, usq)
		{
			// The owner, not the usq argument, becomes the union subquery; the cast throws
			// InvalidCastException if the owner is another kind of ControlOwner.
			fUnionSubQuery = (UnionSubQuery)AOwner;
			fOrderByItems = new ArrayList();
			Items = new List<CriteriaItem>();
			// Starts with one empty row, so the grid always has a blank row to type into.
			AddEmptyRow();
		}
		#endregion  // Constructors

		/// <summary>
		/// Returns null until the control exists, which is why FillList checks for null first.
		/// </summary>
		private CriteriaListControl GetListControl()
		{
			if (Controls.Count >= 1)
				return (CriteriaListControl)Controls[0];
			return null;
		}

		protected override int GetControlCount()
		{
			return 1;
		}

		/// <summary>
		/// The grid is put on the union page's bottom panel and stored in slot 0, where
		/// SelectListControl looks for it.
		/// </summary>
		protected override Control CreateControlInternal(int i)
		{
			if (i == 0)
			{
				CriteriaListControl ctrl = new CriteriaListControl(this);
				UnionSubQuery.UnionPage.BottomPanel.Controls.Add(ctrl);
				Controls[i] = ctrl;
				return ctrl;
			}
			return null;
		}

		/// <summary>
		/// Unlike UpdateContolParams, restoring also refills the grid from the rows.
		/// </summary>
		protected override void RestoreControlParams(int i)
		{
			if (i == 0)
			{
				SelectListControl.Columns[1].Width = QueryBuilder.ExpressionColumnWidth;
				SelectListControl.Font = QueryBuilder.CriteriaListFont;
				FillList();
			}
		}

		protected override void UpdateContolParams(int i)
		{
			base.UpdateContolParams(i);
			if (i == 0)
			{
				SelectListControl.Columns[1].Width = QueryBuilder.ExpressionColumnWidth;
				SelectListControl.Font = QueryBuilder.CriteriaListFont;
			}
		}

		protected void FillList()
		{
			if (SelectListControl != null)
			{
				fIsListLoading = true;
				try
				{
					SelectListControl.FillList();
				}
				finally
				{
					fIsListLoading = false;
				}
			}
		}

		/// <summary>
		/// Trims trailing rows. Example: rows [A, empty, empty, empty] add nothing, because the
		/// last row is already empty, then drop rows while the second-to-last is empty, ending at
		/// [A, empty]. Rows [A, B] get one empty row appended. All of this is skipped while the
		/// QueryBuilder is disposing.
		/// </summary>
		protected override void DoAfterUpdated()
		{
			if (!QueryBuilder.IsDisposing)
			{
				if (Count == 0 || Items[Count - 1].astExpression != null) AddEmptyRow();
				while (Count > 1 && Items[Count - 2].astExpression == null) RemoveLastRow();
				FillList();
				UnionSubQuery.FromClause.UpdateChecks();
			}
			base.DoAfterUpdated();
		}

		/// <summary>
		/// First looks for a row whose GroupByType is in compatibleTypes and whose expression is
		/// equal, upgrading a plain Expression row to AddType. Otherwise it loads ei into the first
		/// row with no expression, or into a new row if there is none.
		/// </summary>
		protected CriteriaItem FindOrAddSelectItem(SQLExpressionItem ei, GroupByType[] compatibleTypes, GroupByType AddType)
		{
			for (int i = 0; i < Count; i++)
			{
				if (ArrayList.Adapter(compatibleTypes).Contains(this[i].GroupByType) &&
					this[i].IsEqualExpression(ei))
				{
					CriteriaItem item = Items[i];
					if (item.GroupByType == GroupByType.Expression) item.GroupByType = AddType;
					return item;
				}
			}
			CriteriaItem firstItem = null;
			for (int i = 0; i < Count; i++)
			{
				if (Items[i].astExpression == null)
				{
					firstItem = Items[i];
					break;
				}
			}
			if (firstItem == null)
			{
				firstItem = AddEmptyRow();
			}
			firstItem.LoadFromAST(ei);
			if (firstItem.GroupByType == GroupByType.Expression) firstItem.GroupByType = AddType;
			// For WHERE, a row that LoadFromAST classed as Aggregate or AggregateStar is forced to
			// Where.
			if (AddType == GroupByType.Where )
			{
				if (firstItem.GroupByType == GroupByType.AggregateStar ||
					firstItem.GroupByType == GroupByType.Aggregate)
					firstItem.GroupByType = AddType;
			}
			return firstItem;
		}

		/// <summary>
		/// Creates the row's controls only if the list's own controls already exist; otherwise they
		/// are created later with the rest.
		/// </summary>
		protected CriteriaItem AddEmptyRow()
		{
			CriteriaItem Item = new CriteriaItem(this, QueryBuilder, ParentUnionSubQuery);
			Items.Add(Item);
			if (ControlsCreated && Item.CanCreateControls())
				Item.CreateControls();
			return Item;
		}

		/// <summary>
		/// Appends the row and then moves it to AIndex; the update bracket batches the notification
		/// that Move sends.
		/// </summary>
		internal CriteriaItem InsertEmptyRow(int AIndex)
		{
			CriteriaItem Item;
			BeginUpdate();
			try
			{
				Item = AddEmptyRow();
				Move(Items.IndexOf(Item), AIndex);
			}
			finally
			{
				EndUpdate();
			}
			return Item;
		}

		/// <summary>
		/// Used only by the trimming loop in DoAfterUpdated.
		/// </summary>
		protected void RemoveLastRow()
		{
			Items.RemoveAt(Count - 1);
		}

		/// <summary>
		/// Adds the kept shell nodes so they are listed among this owner's AST children.
		/// </summary>
		protected override void GetASTChildren(ArrayList l)
		{
			base.GetASTChildren(l);
			if (astSelectList != null) l.Add(astSelectList);
			if (astGroupBy != null) l.Add(astGroupBy);
		}

		protected override int GetResultASTCount()
		{
			return 1;
		}

		/// <summary>
		/// Adds a row's ResultAST only when the row is selected and has an expression. If nothing
		/// qualifies, an SQLSelectItemAllColumns item is added, so the list is never empty.
		/// </summary>
		protected override AstNode CreateResultAST()
		{
			AstNode l = (AstNode)astSelectList.Clone();
			for (int i = 0; i < Count; i++)
				if (Items[i].Select && Items[i].astExpression != null)
					((SQLSelectItems)l).Add(Items[i].ResultAST);
			if (((SQLSelectItems)l).Count == 0)
				((SQLSelectItems)l).Add(new SQLSelectItemAllColumns(l.SyntaxProvider));
			return l;
		}

		/// <summary>
		/// The row loads a clone, not AExpression itself.
		/// </summary>
		public CriteriaItem AddASTExpression(SQLSelectItem AExpression)
		{
			CriteriaItem ARes = AddEmptyRow();
			SQLSelectItem Clone = (SQLSelectItem)AExpression.Clone();
			if (ARes.LoadFromAST(Clone))
				Clone = null;
			return ARes;
		}

		public CriteriaItem InsertASTExpression(int AIndex, SQLSelectItem AExpression)
		{
			CriteriaItem ARes = InsertEmptyRow(AIndex);
			SQLSelectItem Clone = (SQLSelectItem)AExpression.Clone();
			if (ARes.LoadFromAST(Clone))
				Clone = null;
			return ARes;
		}

		public int IndexOf(CriteriaItem Item)
		{
			return Items.IndexOf(Item);
		}

		/// <summary>
		/// Rows are cleared in place, not removed, so Count is unchanged here.
		/// </summary>
		public void Clear()
		{
			BeginUpdate();
			try
			{
				for (int i = Count - 1; i >= 0; i--)
					Items[i].Clear();
				NotifySQLUpdated();
			}
			finally
			{
				EndUpdate();
			}
		}

		public void Move(int OldIndex, int NewIndex)
		{
			Helpers.IListMove(Items, OldIndex, NewIndex);
			NotifySQLUpdated();
		}

		/// <summary>
		/// Overwrites rows from index 0 and appends rows while i &gt;= Count. Example: 3 elements
		/// with 1 existing row adds rows 1 and 2. A list that holds only an all-columns item loads
		/// no rows.
		/// </summary>
		public void LoadCriteriaListFromAST(SQLSelectItems sl)
		{
			BeginUpdate();
			try
			{
				if (sl == null)
					sl = new SQLSelectItems(QueryBuilder.SyntaxProvider);
				astSelectList = sl;
				bool[] ItemsArr = new bool[sl.Count];
				if (sl.Count != 1 || !(sl[0] is SQLSelectItemAllColumns))
				{
					for (int i = 0; i < sl.Count; i++)
					{
						while (i >= Count)
						{
							AddEmptyRow();
						}
						ItemsArr[i] = Items[i].LoadFromAST(sl[i]);
					}
				}

				// Every element leaves sl, so astSelectList is left as an empty shell. Elements
				// that a row accepted (LoadFromAST returned true) go through Delete, and the rest
				// through Extract.
				for (int i = sl.Count - 1; i >= 0; i--)
				{
					if (ItemsArr[i])
						sl.Delete(i);
					else
						sl.Extract(i);
				}
				NotifySQLUpdated();
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Each GROUP BY expression is matched to a compatible row or placed in an empty row as
		/// GroupBy, then extracted from gl.
		/// </summary>
		public void LoadGroupByListFromAST(SQLGroupByList gl)
		{
			BeginUpdate();
			try
			{
				if (gl == null)
					gl = new SQLGroupByList(QueryBuilder.SyntaxProvider);
				astGroupBy = gl;
				for (int i = 0; i < gl.Count; i++)
				{
					FindOrAddSelectItem((SQLExpressionItem)gl[i], Helpers.GroupByGroupCompatible, GroupByType.GroupBy);
				}
				for (int i = gl.Count - 1; i >= 0; i--)
				{
					gl.Extract(i);
				}
				NotifySQLUpdated();
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// GroupByAll lets any row with an equal expression match, and AddType Expression leaves a
		/// newly loaded row's type unchanged. Any sort other than Asc becomes Desc.
		/// </summary>
		public void LoadOrderByListFromAST(SQLOrderByClause ob)
		{
			BeginUpdate();
			try
			{
				for (int i = 0; i < ob.Count; i++)
				{
					CriteriaItem newItem = FindOrAddSelectItem(ob.GetItem(i).Expression, Helpers.GroupByAll, GroupByType.Expression);
					fOrderByItems.Add(newItem);
					if (ob[i].Sort == SQLOrderByOrders.Asc)
						newItem.SortType = ItemSortType.Asc;
					else
						newItem.SortType = ItemSortType.Desc;
				}
				for (int i = ob.Count - 1; i >= 0; i--)
				{
					ob.Extract(i);
				}
				NotifySQLUpdated();
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// WHERE and HAVING use different compatibility sets; conditions for any other group are
		/// dropped. The index i is the OR-branch column the condition goes into.
		/// </summary>
		private void Load(GroupByType Group, Int32 i, SQLExpressionItem e, SQLExpressionItem ei)
		{
			CriteriaItem Item;
			if (Group == GroupByType.Where)
				Item = FindOrAddSelectItem(ei, Helpers.GroupByWhereCompatible, Group);
			else if (Group == GroupByType.Having)
				Item = FindOrAddSelectItem(ei, Helpers.GroupByGroupCompatible, Group);
			else
				Item = null;
			if (Item != null)
				Item.AddCondition(i, e);
		}

		/// <summary>
		/// FindExpressionItem gives ei, the expression being tested, which picks the row, and the
		/// condition e that is stored in that row. GetConditionTree later restores the row's
		/// expression into the condition with RestoreLExpression.
		/// </summary>
		private void LoadConditionItem(GroupByType Group, Int32 i, SQLExpressionItem e)
		{
			SQLExpressionItem ei;
			e = e.FindExpressionItem(out ei);
			Load(Group, i, e, ei);
		}

		/// <summary>
		/// Strips brackets. For an AND, each term goes into column AIndex and is extracted from the
		/// AND, and the method returns false. Any other node is loaded whole, brackets included,
		/// and returns true so the caller extracts that OR branch. A null node returns false.
		/// </summary>
		private Boolean LoadConditionGroup(GroupByType Group, Int32 AIndex, SQLExpressionItem e)
		{
			SQLExpressionItem ee = e;
			while (ee != null && ee is SQLExpressionBrackets)
				ee = ((SQLExpressionBrackets)ee).LExpression;
			if (ee != null)
			{
				if (ee is SQLExpressionAnd)
				{
					for (int i = 0; i < ((SQLExpressionAnd)ee).Count; i++)
						LoadConditionItem(Group, AIndex, (((SQLExpressionAnd)ee)[i]));
					for (int i = ((SQLExpressionAnd)ee).Count - 1; i >= 0; i--)
						((SQLExpressionAnd)ee).Extract(i);
					return false;
				}
				else
				{
					LoadConditionItem(Group, AIndex, e);
					return true;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Example: (a=1 AND b=2) OR c=3 puts a=1 and b=2 in column 0 of rows a and b, and c=3 in
		/// column 1 of row c; branch 1 returned true, so it is extracted. Returns false only for a
		/// single non-AND, non-OR condition.
		/// </summary>
		public Boolean LoadConditionFromAST(SQLExpressionItem w, GroupByType Group)
		{
			BeginUpdate();
			try
			{
				w = Helpers.PrepareLogicalExpressionForLoading(w);
				SQLExpressionItem ew = w;
				while (ew != null && ew is SQLExpressionBrackets)
					ew = ((SQLExpressionBrackets)ew).LExpression;
				Boolean ff;
				if (ew != null)
				{
					if (ew is SQLExpressionOr)
					{
						Boolean[] bb = new Boolean[((SQLExpressionOr)ew).Count];
						for (int i = 0; i < ((SQLExpressionOr)ew).Count; i++)
							bb[i] = LoadConditionGroup(Group, i, ((SQLExpressionOr)ew)[i]);
						for (int i = ((SQLExpressionOr)ew).Count - 1; i >= 0; i--)
							if (bb[i])
								((SQLExpressionOr)ew).Extract(i);
						ff = true;
					}
					else if (ew is SQLExpressionAnd)
					{
						LoadConditionGroup(Group, 0, w);
						ff = true;
					}
					else
					{
						LoadConditionItem(Group, 0, w);
						ff = false;
					}
				}
				else
					ff = true;
				NotifySQLUpdated();
				return ff;
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// The reverse of LoadConditionFromAST: the conditions in column i across the matching rows
		/// are ANDed, and the columns are ORed. Example: a[=1], b[=2], c[null, =3] gives (a=1 AND
		/// b=2) OR c=3. A single item is not wrapped, and null is returned when there are no
		/// conditions.
		/// </summary>
		public SQLExpressionItem GetConditionTree(GroupByType[] Types)
		{
			int maxcount = 0;
			for (int i = 0; i < Count; i++)
				if (ArrayList.Adapter(Types).Contains(Items[i].GroupByType) && Items[i].ConditionCount > maxcount)
				{
					// Shrinking happens only for rows whose raw count exceeds the running maximum.
					Items[i].ShrinkConditionList();
					int c = Items[i].ConditionCount;
					if (c > maxcount)
						maxcount = c;
				}
			SQLExpressionItem Or;
			if (maxcount > 0)
			{
				ArrayList Ands = new ArrayList();
				ArrayList Conditions = new ArrayList();
				for (int i = 0; i < maxcount; i++)
				{
					Conditions.Clear();
					for (int j = 0; j < Count; j++)
						if (ArrayList.Adapter(Types).Contains(Items[j].GroupByType) && Items[j].ConditionCount > i && Items[j].astConditions[i] != null)
						{
							SQLExpressionItem e = (SQLExpressionItem)Items[j].astConditions[i];
							// Cloned so the row keeps its own condition when the expression is
							// restored into it.
							e = (SQLExpressionItem)e.Clone();
							e.RestoreLExpression((SQLExpressionItem)Items[j].astExpression);
							Conditions.Add(e);
						}
					if (Conditions.Count > 1)
					{
						SQLExpressionLogicalCollection And = new SQLExpressionAnd(QueryBuilder.SyntaxProvider);
						for (int j = 0; j < Conditions.Count; j++)
							And.Add((SQLExpressionItem)Conditions[j]);
						Ands.Add(And);
					}
					else if (Conditions.Count == 1)
						Ands.Add((SQLExpressionItem)Conditions[0]);
				}
				if (Ands.Count > 1)
				{
					SQLExpressionLogicalCollection Or1 = new SQLExpressionOr(QueryBuilder.SyntaxProvider);
					for (int i = 0; i < Ands.Count; i++)
						Or1.Add((SQLExpressionItem)Ands[i]);
					Or = Or1;
				}
				else if (Ands.Count == 1)
					Or = (SQLExpressionItem)Ands[0];
				else
					Or = null;

				if (Or != null)
					Or = Helpers.TransformExpression(Or);
			}
			else
				Or = null;
			return Or;
		}

		/// <summary>
		/// Starts from a clone of the GROUP BY shell and appends clones of GroupBy row expressions;
		/// returns null when the result is empty.
		/// </summary>
		public SQLGroupByList GetGroupByTree()
		{
			SQLGroupByList Res = (SQLGroupByList)astGroupBy.Clone();
			for (int i = 0; i < Count; i++)
				if (this[i].GroupByType == GroupByType.GroupBy)
					Res.Add((AstNode)(this[i].astExpression.Clone()));
			if (Res.Count == 0)
				Res = null;
			return Res;
		}


		/// <summary>
		/// Rows with SortType None are skipped, so a non-null but empty clause can be returned.
		/// </summary>
		public SQLOrderByClause GetOrderByClause()
		{
			SQLOrderByClause Res;
			if (fOrderByItems.Count > 0)
			{
				Res = new SQLOrderByClause(astSelectList.SyntaxProvider);
				for (int i = 0; i < fOrderByItems.Count; i++)
					if (((CriteriaItem)fOrderByItems[i]).SortType != ItemSortType.None)
						Res.Add(((CriteriaItem)fOrderByItems[i]).GetOrderByItem());
			}
			else
				Res = null;
			return Res;
		}

		/// <summary>
		/// Matches on the data source's AstFromSource and on a column name compared by the syntax
		/// provider; a null FieldName matches rows that have no column. Returns the first match or
		/// null.
		/// </summary>
		public CriteriaItem FindField(DataSource Datasource, SQLQualifiedName FieldName)
		{
			CriteriaItem Res = null;
			for (int i = 0; i < Count; i++)
			{
				CriteriaItem Item = Items[i];
				if (Item.Datasource == Datasource.AstFromSource)
				{
					if (FieldName == null && Item.Column == null || FieldName != null && Item.Column != null && QueryBuilder.SyntaxProvider.CompareQualifiedNames(Item.Column, FieldName) == 0)
					{
						Res = Item;
						break;
					}
				}
			}
			return Res;
		}

		public CriteriaItem InsertField(Int32 AIndex ,DataSource ADatasource, SQLQualifiedName AFieldName)
		{
			CriteriaItem Res;
			BeginUpdate();
			try
			{
				Res = this.InsertEmptyRow(AIndex);
				Res.SetFieldExpression(ADatasource, AFieldName);
			}
			finally
			{
				this.EndUpdate();
			}
			return Res;
		}
		/// <summary>
		/// Quotes the name as needed before parsing; a name that fails to parse throws instead of
		/// adding a row.
		/// </summary>
		public CriteriaItem AddField(DataSource Datasource, string FieldName)
		{
			SQLQualifiedName QualifiedFieldName = QueryBuilder.SyntaxProvider.ParseQualifiedNameQuoteIfNeed(FieldName);
			if (QualifiedFieldName == null)
				throw new Exception("Failed to parse specified field name.");
			return AddField(Datasource, QualifiedFieldName);
		}

		public CriteriaItem AddField(DataSource Datasource, SQLQualifiedName FieldName)
		{
			CriteriaItem Res = null;
			this.BeginUpdate();
			try
			{
				Res = this.AddEmptyRow();
				Res.SetFieldExpression(Datasource, FieldName);
			}
			finally
			{
				this.EndUpdate();
			}
			return Res;
		}

		public CriteriaItem InsertExpression(Int32 AIndex ,String AExpression)
		{
			CriteriaItem Res;
			BeginUpdate();
			try
			{
				Res = this.InsertEmptyRow(AIndex);
				Res.Expression = AExpression;
			}
			finally
			{
				this.EndUpdate();
			}
			return Res;
		}

		public CriteriaItem AddExpression(String AExpression)
		{
			CriteriaItem Res = null;
			this.BeginUpdate();
			try
			{
				Res = this.AddEmptyRow();
				Res.Expression = AExpression;
			}
			finally
			{
				this.EndUpdate();
			}
			return Res;
		}

		/// <summary>
		/// Every matching row is unselected; rows that hold only an expression are also cleared and
		/// collected.
		/// </summary>
		public void RemoveFields(DataSource Datasource, SQLQualifiedName FieldName)
		{
			this.BeginUpdate();
			try
			{
				List<CriteriaItem> l = new List<CriteriaItem>();
				for (int i = 0; i < Count; i++)
				{
					CriteriaItem Item = Items[i];
					if (Item.Datasource == Datasource.AstFromSource)
						if (FieldName == null && Item.Column == null || FieldName != null && Item.Column != null && QueryBuilder.SyntaxProvider.CompareQualifiedNames(Item.Column, FieldName) == 0)
						{
							Item.Select = false;
							if (Item.ExpressionOnly())
							{
								l.Add(Item);
								Item.Clear();
							}
						}
				}
				// n is the last index that still has an expression (Count-1 if none). Cleared rows
				// before it are moved to n, so they leave the middle of the grid.
				if (l.Count > 0)
				{
					int n = Count - 1;
					for (int i = Count - 1; i >= 0; i--)
					{
						if (Items[i].astExpression != null)
						{
							n = i;
							break;
						}
					}
					for (int i = 0; i < l.Count; i++)
					{
						int j = Items.IndexOf(l[i]);
						if (j < n)
							Helpers.IListMove(Items, j, n);
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Refreshes the grid headers only if the control has been created.
		/// </summary>
		internal override void LanguageChanged()
		{
			if (Controls.Count >= 1)
				((CriteriaListControl)Controls[0]).UpdateHeaders();
			base.LanguageChanged();
		}
	}
}
