/*
 * Groups the data sources of one FROM item, both plain sources and nested groups, together with
 * the links that join them. CreateResultAST appends each child's result node to this group's FROM
 * item. LoadFromAST goes the other way: it builds one child per entry of a parsed FROM item and
 * then empties that item. NotifyReorderNeeded sets fReorderNeeded and passes the request up the
 * Group chain, and the next DoSQLUpdated consumes the flag. The reorder that follows either
 * regroups children by their FROM-placed links (ANSI joins) or derives join kinds for new links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class DatasourceGroup : DataSourceBase
	{
		#region Fields and properties

		/// <summary>
		/// Cleared before the reorder starts, so SQL updates raised during the reorder do not run
		/// it again.
		/// </summary>
		private bool fReorderNeeded;

		/// <summary>
		/// Children in FROM order; readonly fixes only the list reference, not its contents, which
		/// Add, Remove, the Register methods and the *Internal methods change.
		/// </summary>
		public readonly List<DataSourceBase> Items;
		/// <summary>
		/// Links held at this group level; FindLink and GetWhereJoinConditions also search nested
		/// groups.
		/// </summary>
		public readonly List<Link> Links;

		public int Count
		{
			get
			{
				return Items.Count;
			}
		}

		public DataSourceBase this[int index]
		{
			get
			{
				return Items[index];
			}
		}

		public int LinkCount
		{
			get
			{
				return Links.Count;
			}
		}
		#endregion

		#region Constructors

		public DatasourceGroup(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) : base(AOwner, qb, usq)
		{
			Items = new List<DataSourceBase>();
			Links = new List<Link>();
		}
		#endregion

		#region Protected methods

		/// <summary>
		/// The base node is cast to a FROM item; if there is no base node or no children, it is
		/// returned unchanged.
		/// </summary>
		protected override AstNode CreateResultAST()
		{
			AstNode ast = base.CreateResultAST();
			if (ast != null && Count > 0)
			{
				for (int i = 0; i < Count; i++)
				{
					((SQLFromItem)ast).Add((SQLFromSource)this[i].ResultAST);
				}
			}
			return ast;
		}

		/// <summary>
		/// A pending reorder runs before the base SQL update, so that update sees the new child
		/// order.
		/// </summary>
		protected override void DoSQLUpdated()
		{
			if (fReorderNeeded)
			{
				fReorderNeeded = false;
				ReorderDatasourcesInternal();
			}
			base.DoSQLUpdated();
		}

		/// <summary>
		/// Returns the removed index, or -1 when the item is not a child; unlike Remove, it raises
		/// no notification.
		/// </summary>
		protected int RemoveInternal(DataSourceBase Item)
		{
			int index = Items.IndexOf(Item);
			if (index != -1)
			{
				Items.RemoveAt(index);
			}
			return index;
		}

		protected void DeleteInternal(int AIndex)
		{
			Items.RemoveAt(AIndex);
		}

		protected void ReorderDatasourcesInternal()
		{
			// Nothing is reordered unless the builder allows it, but the NewFlag reset at the end
			// runs in every case.
			if (QueryBuilder.CanReorderDatasources)
			{
				if (Query.UseANSIJoins)
				{
					// With ANSI joins, only links placed in the FROM clause connect sources for
					// grouping.
					ArrayList fromLinks = new ArrayList();
					for (int i = 0; i < LinkCount; i++)
					{
						if (Links[i].Place == LinkPlace.From)
						{
							fromLinks.Add(Links[i]);
						}
					}

					ArrayList pending = new ArrayList();
					for (int i = 0; i < Count; i++)
					{
						pending.Add(this[i]);
					}

					List<DataSourcesSet> sets = new List<DataSourcesSet>();
					// Each pass seeds a set from the first pending source and calls
					// LoadAllLinkedForDatasource; the loop ends only if that call removes what it
					// takes from pending. Each set is then ordered with Items as template.
					while (pending.Count > 0)
					{
						DataSourcesSet newSet = new DataSourcesSet();
						sets.Add(newSet);
						newSet.LoadAllLinkedForDatasource((DataSourceBase)pending[0], pending, fromLinks);
						newSet.ReorderByTemplate(Items);
					}

					// In a nested group, sets without links move up to the parent and the parent
					// is flagged to reorder; the top group keeps them.
					if (Group != null)
					{
						for (int i = sets.Count - 1; i >= 0; i--)
						{
							DataSourcesSet unlinkedSet = sets[i];
							if (unlinkedSet.Links.Count == 0)
							{
								unlinkedSet.MoveToParentGroup(this);
								sets.RemoveAt(i);
								Group.NotifyReorderNeeded();
							}
						}
					}

					// A set that holds only a nested group is handed to MoveFromChild with this
					// group.
					for (int i = sets.Count - 1; i >= 0; i--)
					{
						DataSourcesSet childSet = sets[i];
						if (childSet.Datasources.Count == 1 && childSet.Datasources[0] is DatasourceGroup)
						{
							childSet.MoveFromChild(this);
						}
					}

					// Sets left empty, or holding only an empty nested group, are dropped so they
					// write nothing back.
					for (int i = sets.Count - 1; i >= 0; i--)
					{
						DataSourcesSet emptySet = sets[i];
						if (emptySet.Datasources.Count == 0)
						{
							sets.RemoveAt(i);
						}
						else if (emptySet.Datasources.Count == 1 && emptySet.Datasources[0] is DatasourceGroup && ((DatasourceGroup)emptySet.Datasources[0]).Count == 0)
						{
							sets.RemoveAt(i);
						}
					}

					// Every child is detached, walking backwards so removals do not shift indexes
					// still to be visited; the remaining sets then write their sources back in set
					// order.
					for (int i = Count - 1; i >= 0; i--)
					{
						ExtractInternal(this[i]);
					}

					for (int i = 0; i < sets.Count; i++)
					{
						sets[i].WriteToGroup(this);
					}
				}
				else
				{
					// Without ANSI joins, a new simple link that pairs the same two sources as an
					// older simple link (in either direction) takes its join kind from the old
					// link's side types. Both Inner gives inner, and both Outer gives outer.
					// Otherwise it depends on which side of the old link is Inner, mirrored when
					// the new link runs the other way. For example, old A–B with A Inner and B
					// Outer gives Right for a new A–B, and Left for a new B–A.
					for (int i = 0; i < LinkCount; i++)
					{
						Link link = Links[i];
						if (link.Simple && link.NewFlag)
						{
							Link oldLink = null;
							for (int j = 0; j < LinkCount; j++)
							{
								Link other = Links[j];
								if (!other.NewFlag && other.Simple)
								{
									if ((link.LeftDatasource == other.LeftDatasource && link.RightDatasource == other.RightDatasource) ||
										(link.LeftDatasource == other.RightDatasource && link.RightDatasource == other.LeftDatasource))
									{
										oldLink = other;
										break;
									}
								}
							}

							if (oldLink != null)
							{
								Type joinKind;
								if (oldLink.LeftType == LinkSideType.Inner && oldLink.RightType == LinkSideType.Inner)
								{
									joinKind = typeof(SQLJoinKindInner);
								}
								else if (oldLink.LeftType == LinkSideType.Outer && oldLink.RightType == LinkSideType.Outer)
								{
									joinKind = typeof(SQLJoinKindOuter);
								}
								else if (link.LeftDatasource == oldLink.LeftDatasource)
								{
									if (oldLink.LeftType == LinkSideType.Inner)
									{
										joinKind = typeof(SQLJoinKindRight);
									}
									else
									{
										joinKind = typeof(SQLJoinKindLeft);
									}
								}
								else if (oldLink.LeftType == LinkSideType.Inner)
								{
									joinKind = typeof(SQLJoinKindLeft);
								}
								else
								{
									joinKind = typeof(SQLJoinKindRight);
								}
								link.SetJoinKindClass(joinKind);
							}
						}
					}
				}
			}

			// NewFlag is cleared after every attempt, so each link counts as new for one pass
			// only.
			for (int i = 0; i < LinkCount; i++)
			{
				Links[i].NewFlag = false;
			}
		}

		/// <summary>
		/// Nested groups are visited first, then this level's WHERE-placed links. AAnd is created
		/// on first use, so it stays null when there are no such links. Each expression is cloned
		/// so the links keep their own.
		/// </summary>
		protected void GetWhereJoinConditions(ref SQLExpressionAnd AAnd)
		{
			for (int i = 0; i < Count; i++)
			{
				DataSourceBase ds = this[i];
				if (ds is DatasourceGroup)
				{
					((DatasourceGroup)ds).GetWhereJoinConditions(ref AAnd);
				}
			}

			for (int i = 0; i < LinkCount; i++)
			{
				Link link = Links[i];
				if (link.Place == LinkPlace.Where)
				{
					if (AAnd == null)
					{
						AAnd = new SQLExpressionAnd(QueryBuilder.SyntaxProvider);
					}
					AAnd.Add((SQLExpressionItem)link.LinkExpression.Clone());
				}
			}
		}
		#endregion

		#region Internal methods

		/// <summary>
		/// Appends without notifying and returns the new index.
		/// </summary>
		internal int AddInternal(DataSourceBase Datasource)
		{
			Items.Add(Datasource);
			return Items.Count - 1;
		}

		internal void InsertInternal(int AIndex, DataSourceBase ADatasource)
		{
			Items.Insert(AIndex, ADatasource);
		}

		/// <summary>
		/// Removes without notifying and returns the item, or null when it was not a child.
		/// </summary>
		internal DataSourceBase ExtractInternal(DataSourceBase Item)
		{
			int index = Items.IndexOf(Item);
			if (index > -1)
			{
				Items.RemoveAt(index);
				return Item;
			}
			return null;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Register and Unregister change the lists directly and raise no SQL update.
		/// </summary>
		public void RegisterDatasourceBase(DataSourceBase ADatasourceBase)
		{
			Items.Add(ADatasourceBase);
		}

		public void UnregisterDatasourceBase(DataSourceBase ADatasourceBase)
		{
			Items.Remove(ADatasourceBase);
		}

		public void RegisterLink(Link ALink)
		{
			Links.Add(ALink);
		}

		public void UnregisterLink(Link ALink)
		{
			Links.Remove(ALink);
		}

		/// <summary>
		/// A nested group brackets the query's FROM clause and forwards the request to its parent,
		/// so every ancestor up to the top is flagged as well. The top group brackets itself. Each
		/// level raises an SQL update after setting its flag.
		/// </summary>
		public void NotifyReorderNeeded()
		{
			if (Group != null)
			{
				Query.FromClause.BeginUpdate();
				try
				{
					fReorderNeeded = true;
					NotifySQLUpdated();
					Group.NotifyReorderNeeded();
				}
				finally
				{
					Query.FromClause.EndUpdate();
				}
			}
			else
			{
				BeginUpdate();
				try
				{
					fReorderNeeded = true;
					NotifySQLUpdated();
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		/// <summary>
		/// Searches children that sit before 'before', descending into groups; the result is false
		/// when 'before' is first or is not a child.
		/// </summary>
		public bool ContainsDatasourceBefore(DataSourceBase ds, DataSourceBase before)
		{
			int beforeIndex = Items.IndexOf(before);
			if (beforeIndex > 0)
			{
				for (int i = 0; i < beforeIndex; i++)
				{
					if (this[i].ContainsDatasource(ds, true))
					{
						return true;
					}
				}
			}
			return false;
		}

		public int IndexOf(DataSourceBase AItem)
		{
			return Items.IndexOf(AItem);
		}

		/// <summary>
		/// If this group has no node yet, the first Add creates an empty FROM item for it; an SQL
		/// update is raised afterwards.
		/// </summary>
		public int Add(DataSourceBase ADatasource)
		{
			int index = AddInternal(ADatasource);
			if (astFromSource == null)
			{
				astFromSource = new SQLFromItem(QueryBuilder.SyntaxProvider);
			}
			NotifySQLUpdated();
			return index;
		}

		public void Delete(int AIndex)
		{
			DeleteInternal(AIndex);
			NotifySQLUpdated();
		}

		public int Remove(DataSourceBase Item)
		{
			int index = RemoveInternal(Item);
			NotifySQLUpdated();
			return index;
		}

		/// <summary>
		/// Appends every DataSourceObject in this subtree to AList, then walks backwards removing
		/// those whose database object name differs from ATableName.
		/// </summary>
		public void FindTablesByDBName(SQLQualifiedName ATableName, ArrayList AList)
		{
			GetDatasourceByClass(typeof(DataSourceObject), AList);
			for (int i = AList.Count - 1; i >= 0; i--)
			{
				if (!QueryBuilder.SyntaxProvider.IsQualifiedNamesEqual(ATableName, ((DataSourceObject)AList[i]).DatabaseObject))
				{
					AList.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Matches only simple links with the same two sources in the same direction and equal
		/// field names. This level is searched before nested groups, and the first hit is returned.
		/// </summary>
		public Link FindLink(DataSourceBase LeftDatasource, SQLQualifiedName LeftField, DataSourceBase RightDatasource, SQLQualifiedName RightField)
		{
			Link link;
			for (int i = 0; i < LinkCount; i++)
			{
				link = Links[i];
				if (link.Simple && link.LeftDatasource == LeftDatasource && link.RightDatasource == RightDatasource &&
					QueryBuilder.SyntaxProvider.CompareQualifiedNames(link.LeftField, LeftField) == 0 &&
					QueryBuilder.SyntaxProvider.CompareQualifiedNames(link.RightField, RightField) == 0)
				{
					return link;
				}
			}

			for (int i = 0; i < Count; i++)
			{
				if (this[i] is DatasourceGroup)
				{
					link = ((DatasourceGroup)this[i]).FindLink(LeftDatasource, LeftField, RightDatasource, RightField);
					if (link != null)
					{
						return link;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Compares nodes by reference: first this group, then each child in order, descending into
		/// nested groups; null when nothing matches.
		/// </summary>
		public DataSourceBase FindDatasourceByAST(SQLFromObject fo)
		{
			if (fo == astFromSource)
			{
				return this;
			}

			DataSourceBase res = null;
			for (int i = 0; i < Count; i++)
			{
				DataSourceBase ds = this[i];
				if (ds.AstFromSource == fo)
				{
					res = ds;
					break;
				}
				if (ds is DatasourceGroup)
				{
					res = ((DatasourceGroup)ds).FindDatasourceByAST(fo);
					if (res != null)
					{
						break;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// With no conditions, AWhere is returned as is, and with no AWhere the conditions alone
		/// are returned. An AND gets the conditions inserted at its front, taken last to first at
		/// index 0, so conditions c1, c2 and x AND y give c1 AND c2 AND x AND y. Any other
		/// expression is appended after the conditions in a new AND.
		/// </summary>
		public SQLExpressionItem AddWhereJoinConditions(SQLExpressionItem AWhere)
		{
			SQLExpressionAnd joinConditions = null;
			GetWhereJoinConditions(ref joinConditions);
			if (joinConditions == null)
			{
				return AWhere;
			}

			if (AWhere == null)
			{
				return joinConditions;
			}

			if (AWhere is SQLExpressionAnd)
			{
				for (int i = joinConditions.Count - 1; i >= 0; i--)
				{
					((SQLExpressionAnd)AWhere).Insert(0, joinConditions.Extract(i));
				}
				return AWhere;
			}

			joinConditions.Add(AWhere);
			return joinConditions;
		}
		#endregion

		#region virtual

		/// <summary>
		/// The group writes no element of its own; each child saves itself, and nested groups
		/// recurse.
		/// </summary>
		public override void SaveLayout(XmlDocument ADocument, XmlElement AUnionSubQuery)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].SaveLayout(ADocument, AUnionSubQuery);
			}
		}

		public override void LoadLayout(XmlElement AUnionSubQuery)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].LoadLayout(AUnionSubQuery);
			}
		}

		/// <summary>
		/// Nested FROM items become groups, objects become DataSourceObject, subqueries become
		/// DataSourceQuery, and anything else becomes a plain DataSource. The result is true if the
		/// base or any child reports a change. Controls are created only when this group already
		/// has its own controls.
		/// </summary>
		public override bool LoadFromAST(SQLFromSource fs)
		{
			bool res = base.LoadFromAST(fs);
			SQLFromItem fromItem = (SQLFromItem)astFromSource;
			for (int i = 0; i < fromItem.Count; i++)
			{
				if (fromItem[i] is SQLFromItem)
				{
					DatasourceGroup group = new DatasourceGroup(this, QueryBuilder, ParentUnionSubQuery);
					res = group.LoadFromAST((SQLFromItem)fromItem[i]) | res;
					if (ControlsCreated && group.CanCreateControls())
					{
						group.CreateControls();
					}
				}
				else
				{
					DataSource ds;
					if (fromItem[i] is SQLFromObject)
					{
						ds = new DataSourceObject(this, QueryBuilder, ParentUnionSubQuery);
					}
					else if (fromItem[i] is SQLFromQuery)
					{
						ds = new DataSourceQuery(this, QueryBuilder, ParentUnionSubQuery);
					}
					else
					{
						ds = new DataSource(this, QueryBuilder, ParentUnionSubQuery);
					}
					// Non-group entries get their new data source attached to the parsed node
					// before it is loaded.
					fromItem[i].Data = ds;
					res = ds.LoadFromAST(fromItem[i]) | res;
					if (ControlsCreated && ds.CanCreateControls())
					{
						ds.CreateControls();
					}
				}
			}

			// Entries are extracted last to first so indexes stay valid, which leaves this group's
			// node empty.
			for (int i = fromItem.Count - 1; i >= 0; i--)
			{
				fromItem.Extract(i);
			}
			return res;
		}

		public override void LoadJoins()
		{
			base.LoadJoins();
			for (int i = 0; i < Count; i++)
			{
				Items[i].LoadJoins();
			}
		}

		public override void UpdateChecks()
		{
			for (int i = 0; i < Count; i++)
			{
				Items[i].UpdateChecks();
			}
		}

		public override void GetDatasources(ArrayList AList)
		{
			// The base contributes first, then each child depth-first; a plain DataSource adds
			// only itself.
			base.GetDatasources(AList);
			for (int i = 0; i < Count; i++)
			{
				Items[i].GetDatasources(AList);
			}
		}

		public override void GetDatasourceByClass(Type ADatasourceClass, ArrayList AList)
		{
			base.GetDatasourceByClass(ADatasourceClass, AList);
			for (int i = 0; i < Count; i++)
			{
				Items[i].GetDatasourceByClass(ADatasourceClass, AList);
			}
		}

		public override void GetDatasourcesBottomUp(ArrayList l)
		{
			// Children are visited last to first, and each plain source prepends its node, so the
			// list ends in forward FROM order.
			for (int i = Count - 1; i >= 0; i--)
			{
				Items[i].GetDatasourcesBottomUp(l);
			}
		}

		public override bool ContainsDatasource(DataSourceBase ds, bool Recursive)
		{
			// Checks the base, then the direct children, and descends into nested groups only when
			// Recursive is set, returning on the first hit.
			bool res = base.ContainsDatasource(ds, Recursive);
			if (!res)
			{
				res = Items.IndexOf(ds) != -1;
			}
			if (!res && Recursive)
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i] is DatasourceGroup)
					{
						res = ((DatasourceGroup)this[i]).ContainsDatasource(ds, Recursive);
						if (res)
						{
							return res;
						}
					}
				}
			}
			return res;
		}
		#endregion
	}
}
