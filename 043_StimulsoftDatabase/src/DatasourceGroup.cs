/*
 * Represents a FROM-clause node holding child sources, either leaves or nested groups, and the
 * links (joins) between them. Layout, checks, joins, searches and enumeration all walk Items and
 * descend into nested groups. NotifyReorderNeeded raises a flag along with an SQL update, and the
 * next DoSQLUpdated consumes the flag and runs ReorderDatasourcesInternal. With ANSI joins that
 * method regroups children into connected sets; otherwise it picks join kinds for newly added
 * simple links. CreateResultAST rebuilds the FROM item from the children, and
 * AddWhereJoinConditions merges WHERE-placed link conditions into a WHERE expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Stimulsoft.Database {
	#region DatasourceGroup
	[ToolboxItem(false)]
	public class DatasourceGroup : DataSourceBase {
		/// <summary>
		/// Set by NotifyReorderNeeded and cleared in DoSQLUpdated before reordering, so each
		/// flagged update reorders once.
		/// </summary>
		private bool fReorderNeeded;

		public DatasourceGroup(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) :
			base(AOwner, qb, usq) {
			Items = new List<DataSourceBase>();
			Links = new List<Link>();
		}

		/// <summary>
		/// Item order is the FROM order used by CreateResultAST and ContainsDatasourceBefore.
		/// </summary>
		public readonly List<DataSourceBase> Items;
		public readonly List<Link> Links;

		public int Count { get { return Items.Count; } }
		public DataSourceBase this[int index] { get { return Items[index]; } }
		public int LinkCount { get { return Links.Count; } }

		#region Layout
		#region SaveLayout
		public override void SaveLayout(XmlDocument ADocument, XmlElement AUnionSubQuery) {
			for (int i = 0; i < Count; i++) {
				this[i].SaveLayout(ADocument, AUnionSubQuery);
			}
		}
		#endregion

		#region LoadLayout
		public override void LoadLayout(XmlElement AUnionSubQuery) {
			for (int i = 0; i < Count; i++) {
				this[i].LoadLayout(AUnionSubQuery);
			}
		}
		#endregion
		#endregion
		#region Join
		/// <summary>
		/// Registering adds or removes without any SQL notification, unlike Add and Remove.
		/// </summary>
		public void RegisterDatasourceBase(DataSourceBase ADatasourceBase) {
			Items.Add(ADatasourceBase);
		}

		public void UnregisterDatasourceBase(DataSourceBase ADatasourceBase) {
			Items.Remove(ADatasourceBase);
		}

		public void RegisterLink(Link ALink) {
			Links.Add(ALink);
		}

		public void UnregisterLink(Link ALink) {
			Links.Remove(ALink);
		}
		#endregion
		#region Helper
		public int IndexOf(DataSourceBase AItem) {
			return Items.IndexOf(AItem);
		}
		#endregion

		/// <summary>
		/// The pending reorder runs before the base handling.
		/// </summary>
		protected override void DoSQLUpdated() {
			if (fReorderNeeded) {
				fReorderNeeded = false;
				ReorderDatasourcesInternal();
			}
			base.DoSQLUpdated();
		}
		#region ReorderInternal
		/// <summary>
		/// Returns the index of the appended item.
		/// </summary>
		internal int AddInternal(DataSourceBase Datasource) {
			Items.Add(Datasource);
			return Items.Count - 1;
		}

		internal void InsertInternal(int AIndex, DataSourceBase ADatasource) {
			Items.Insert(AIndex, ADatasource);
		}

		/// <summary>
		/// Returns the removed item's former index, or -1 if it was absent.
		/// </summary>
		protected int RemoveInternal(DataSourceBase Item) {
			int result = Items.IndexOf(Item);
			if (result != -1) Items.RemoveAt(result);
			return result;
		}

		protected void DeleteInternal(int AIndex) {
			Items.RemoveAt(AIndex);
		}

		/// <summary>
		/// Returns the item when it was present, otherwise null.
		/// </summary>
		internal DataSourceBase ExtractInternal(DataSourceBase Item) {
			int Index = Items.IndexOf(Item);
			if (Index > -1) {
				Items.RemoveAt(Index);
				return Item;
			} else
				return null;
		}
		#endregion
		/// <summary>
		/// Only links placed in FROM count with ANSI joins. Each pass builds one set starting from
		/// the first remaining item, and the loop ends only once those calls have emptied
		/// NotLinkedItems.
		/// </summary>
		protected void ReorderDatasourcesInternal() {
			if (this.QueryBuilder.CanReorderDatasources) {
				if (Query.UseANSIJoins) {
					ArrayList LinkedItems = new ArrayList();
					for (int i = 0; i < LinkCount; i++) {
						Link l = Links[i];
						if (l.Place == LinkPlace.From)
							LinkedItems.Add(Links[i]);
					}

					ArrayList NotLinkedItems = new ArrayList();
					for (int i = 0; i < Count; i++) {
						NotLinkedItems.Add(this[i]);
					}

					List<DataSourcesSet> SetList = new List<DataSourcesSet>();
					while (NotLinkedItems.Count > 0) {
						DataSourcesSet set = new DataSourcesSet();
						SetList.Add(set);
						set.LoadAllLinkedForDatasource(NotLinkedItems[0] as DataSourceBase, NotLinkedItems, LinkedItems);
						set.ReorderByTemplate(Items);
					}

					// In a nested group, sets with no links move to the parent group, which is
					// flagged for its own reorder.
					if (Group != null) {
						for (int Index = SetList.Count - 1; Index >= 0; Index--) {
							DataSourcesSet set = SetList[Index];
							if (set.Links.Count == 0) {
								set.MoveToParentGroup(this);
								SetList.RemoveAt(Index);
								Group.NotifyReorderNeeded();
							}
						}
					}
					// A set holding only a group is unpacked into this group through
					// MoveFromChild.
					for (int Index = SetList.Count - 1; Index >= 0; Index--) {
						DataSourcesSet set = SetList[Index];
						if ((set.Datasources.Count == 1) && (set.Datasources[0] is DatasourceGroup))
							set.MoveFromChild(this);
					}
					// Empty sets and sets holding only an empty group are dropped.
					for (int Index = SetList.Count - 1; Index >= 0; Index--) {
						DataSourcesSet set = SetList[Index];
						if (set.Datasources.Count == 0)
							SetList.RemoveAt(Index);
						else if ((set.Datasources.Count == 1) && (set.Datasources[0] is DatasourceGroup) && ((DatasourceGroup)set.Datasources[0]).Count == 0)
							SetList.RemoveAt(Index);
					}

					// Every child is pulled out and then written back set by set, so the final
					// order follows SetList.
					for (int Index = Count - 1; Index >= 0; Index--) {
						ExtractInternal(this[Index]);
					}

					for (int Index = 0; Index < SetList.Count; Index++) {
						DataSourcesSet set = SetList[Index];
						set.WriteToGroup(this);
					}
				} else {
					// Without ANSI joins, each new simple link looks for an older simple link
					// between the same pair in either direction. The older link's side types
					// choose the join kind: Inner/Inner gives inner and Outer/Outer gives outer.
					// In a mixed case with the same orientation and an Inner left side the result
					// is right; a reversed orientation swaps left and right.
					for (int i = 0; i < LinkCount; i++) {
						Link link = Links[i];
						if (link.Simple && link.NewFlag) {
							Link previous_link = null;
							//Check for links between same datasources
							for (int j = 0; j < LinkCount; j++) {
								Link cur_link = Links[j];
								if (!cur_link.NewFlag && cur_link.Simple) {
									if (((link.LeftDatasource == cur_link.LeftDatasource) && (link.RightDatasource == cur_link.RightDatasource)) ||
										((link.LeftDatasource == cur_link.RightDatasource) && (link.RightDatasource == cur_link.LeftDatasource))) {
										previous_link = cur_link;
										break;
									}
								}
							}
							if (previous_link != null) {
								Type JoinType;
								if (previous_link.LeftType == LinkSideType.Inner && previous_link.RightType == LinkSideType.Inner)
									JoinType = typeof(SQLJoinKindInner);
								else if ((previous_link.LeftType == LinkSideType.Outer) && (previous_link.RightType == LinkSideType.Outer))
									JoinType = typeof(SQLJoinKindOuter);
								else if (link.LeftDatasource == previous_link.LeftDatasource) {
									if (previous_link.LeftType == LinkSideType.Inner)
										JoinType = typeof(SQLJoinKindRight);
									else
										JoinType = typeof(SQLJoinKindLeft);
								} else
								{
									if (previous_link.LeftType == LinkSideType.Inner)
										JoinType = typeof(SQLJoinKindLeft);
									else
										JoinType = typeof(SQLJoinKindRight);
								}
								link.SetJoinKindClass(JoinType);
							}
						}
					}
				}
			}
			// NewFlag is cleared on every link even when reordering is disabled, so a link counts
			// as new in one pass only.
			for (int i = 0; i < LinkCount; i++)
				Links[i].NewFlag = false;
		}

		/// <summary>
		/// The request travels up through every ancestor so each one reorders. A nested group
		/// brackets the work with the FROM clause's update, the root group with its own.
		/// </summary>
		public void NotifyReorderNeeded() {
			if (Group != null) {
				Query.FromClause.BeginUpdate();
				try {
					fReorderNeeded = true;
					NotifySQLUpdated();
					Group.NotifyReorderNeeded();
				} finally {
					Query.FromClause.EndUpdate();
				}
			} else {
				BeginUpdate();
				try {
					fReorderNeeded = true;
					NotifySQLUpdated();
				} finally {
					EndUpdate();
				}
			}
		}
		#region Delete
		public void Delete(int AIndex) {
			DeleteInternal(AIndex);
			NotifySQLUpdated();
		}

		public int Remove(DataSourceBase Item) {
			int result = RemoveInternal(Item);
			NotifySQLUpdated();
			return result;
		}
		#endregion
		#region Add
		/// <summary>
		/// The first Add gives the group an empty FROM item AST.
		/// </summary>
		public int Add(DataSourceBase ADatasource) {
			int result = AddInternal(ADatasource);
			if (astFromSource == null)
				astFromSource = new SQLFromItem(this.QueryBuilder.SyntaxProvider);
			NotifySQLUpdated();
			return result;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Nested groups contribute first, then this group's WHERE links. Expressions are cloned,
		/// and the AND is created lazily so it stays null when no such link exists.
		/// </summary>
		protected void GetWhereJoinConditions(ref SQLExpressionAnd AAnd) {
			for (int i = 0; i < Count; i++) {
				DataSourceBase ds = this[i];
				if (ds is DatasourceGroup)
					((DatasourceGroup)ds).GetWhereJoinConditions(ref AAnd);
			}
			for (int i = 0; i < LinkCount; i++) {
				Link link = Links[i];
				if (link.Place == LinkPlace.Where) {
					if (AAnd == null)
						AAnd = new SQLExpressionAnd(QueryBuilder.SyntaxProvider);
					AAnd.Add((SQLExpressionItem)link.LinkExpression.Clone());
				}
			}
		}

		/// <summary>
		/// False when before is absent or first. Earlier items are searched recursively.
		/// </summary>
		public bool ContainsDatasourceBefore(DataSourceBase ds, DataSourceBase before) {
			bool Result = false;
			Result = false;
			int beforeIndex = Items.IndexOf(before);
			if (beforeIndex > 0)
				for (int i = 0; i < beforeIndex; i++) {
					if (this[i].ContainsDatasource(ds, true))
						return true;
				}
			return Result;
		}

		/// <summary>
		/// Each child entry becomes a nested group or a leaf of the type matching its AST class,
		/// and the entry's Data is pointed back at the new leaf. Controls are created only if this
		/// group already has them. All entries are then extracted from the FROM item, leaving the
		/// children in Items for CreateResultAST to rebuild.
		/// </summary>
		public override bool LoadFromAST(SQLFromSource fs) {
			bool Result = base.LoadFromAST(fs);
			SQLFromItem fi = (SQLFromItem)astFromSource;
			for (int i = 0; i < fi.Count; i++)
				if (fi[i] is SQLFromItem) {
					DatasourceGroup g = new DatasourceGroup(this, QueryBuilder, ParentUnionSubQuery);
					Result |= g.LoadFromAST((SQLFromItem)fi[i]);
					if (ControlsCreated && g.CanCreateControls())
						g.CreateControls();
				} else {
					DataSource ds;
					if (fi[i] is SQLFromObject)
						ds = new DataSourceObject(this, QueryBuilder, ParentUnionSubQuery);
					else if (fi[i] is SQLFromQuery)
						ds = new DataSourceQuery(this, QueryBuilder, ParentUnionSubQuery);
					else
						ds = new DataSource(this, QueryBuilder, ParentUnionSubQuery);
					fi[i].Data = ds;
					Result |= ds.LoadFromAST(fi[i]);
					if (ControlsCreated && ds.CanCreateControls())
						ds.CreateControls();
				}
			for (int i = fi.Count - 1; i >= 0; i--)
				fi.Extract(i);
			return Result;
		}

		/// <summary>
		/// The group's own joins load before its children's.
		/// </summary>
		public override void LoadJoins() {
			base.LoadJoins();
			for (int i = 0; i < Count; i++)
				Items[i].LoadJoins();
		}

		public override void UpdateChecks() {
			for (int i = 0; i < Count; i++)
				Items[i].UpdateChecks();
		}
		#endregion
		#region Search
		/// <summary>
		/// Collects every DataSourceObject, then walks backwards removing those whose database
		/// object name differs from ATableName.
		/// </summary>
		public void FindTablesByDBName(SQLQualifiedName ATableName, ArrayList AList) {
			GetDatasourceByClass(typeof(DataSourceObject), AList);
			for (int i = AList.Count - 1; i >= 0; i--) {
				if (!this.QueryBuilder.SyntaxProvider.IsQualifiedNamesEqual(ATableName, ((DataSourceObject)AList[i]).DatabaseObject))
					AList.RemoveAt(i);
			}
		}
		#endregion
		#region Find
		/// <summary>
		/// Only simple links matching in the given direction count. This group is searched first,
		/// then nested groups depth-first; the result is null if none match.
		/// </summary>
		public Link FindLink(DataSourceBase LeftDatasource, SQLQualifiedName LeftField, DataSourceBase RightDatasource, SQLQualifiedName RightField) {
			Link Link;

			for (int i = 0; i < LinkCount; i++) {
				Link = Links[i];
				if (Link.Simple && Link.LeftDatasource == LeftDatasource && Link.RightDatasource == RightDatasource && (this.QueryBuilder.SyntaxProvider.CompareQualifiedNames(Link.LeftField, LeftField) == 0) && (this.QueryBuilder.SyntaxProvider.CompareQualifiedNames(Link.RightField, RightField) == 0))
					return Link;
			}
			for (int i = 0; i < Count; i++)
				if (this[i] is DatasourceGroup) {
					Link = ((DatasourceGroup)this[i]).FindLink(LeftDatasource, LeftField,
						RightDatasource, RightField);
					if (Link != null)
						return Link;
				}
			Link = null;
			return Link;
		}

		/// <summary>
		/// Depth-first, returning the first match, or this group if fo is its own AST.
		/// </summary>
		public DataSourceBase FindDatasourceByAST(SQLFromObject fo) {
			DataSourceBase result;

			if (fo == astFromSource)
				result = this;
			else {
				result = null;
				for (int index = 0; index < Count; index++) {
					DataSourceBase ds = this[index];
					if (ds.AstFromSource == fo) {
						result = ds;
						break;
					}
					if (ds is DatasourceGroup) {
						result = ((DatasourceGroup)ds).FindDatasourceByAST(fo);
						if (result != null)
							break;
					}
				}
			}
			return result;
		}
		#endregion
		#region Enum
		public override void GetDatasources(ArrayList AList) {
			base.GetDatasources(AList);
			for (int i = 0; i < Count; i++)
				Items[i].GetDatasources(AList);
		}

		public override void GetDatasourceByClass(Type ADatasourceClass, ArrayList AList) {
			base.GetDatasourceByClass(ADatasourceClass, AList);
			for (int i = 0; i < Count; i++)
				Items[i].GetDatasourceByClass(ADatasourceClass, AList);
		}

		/// <summary>
		/// Reverse order pairs with the leaves' insert-at-front so the collected list follows Items
		/// order.
		/// </summary>
		public override void GetDatasourcesBottomUp(ArrayList l) {
			for (int i = Count - 1; i >= 0; i--)
				Items[i].GetDatasourcesBottomUp(l);
		}
		#endregion
		#region Check
		/// <summary>
		/// Checks the base, then direct children, then nested groups when Recursive is set.
		/// </summary>
		public override bool ContainsDatasource(DataSourceBase ds, bool Recursive) {
			bool Result = base.ContainsDatasource(ds, Recursive);
			if (!Result)
				Result = Items.IndexOf(ds) != -1;
			if (!Result && Recursive)
				for (int i = 0; i < Count; i++)
					if (this[i] is DatasourceGroup) {
						Result = ((DatasourceGroup)this[i]).ContainsDatasource(ds, Recursive);
						if (Result)
							return Result;
					}
			return Result;
		}
		#endregion
		/// <summary>
		/// Children's ResultASTs are appended in Items order.
		/// </summary>
		protected override AstNode CreateResultAST() {
			AstNode result = base.CreateResultAST();
			if (result != null && Count > 0) {
				for (int i = 0; i < Count; i++)
					((SQLFromItem)result).Add((SQLFromSource)this[i].ResultAST);
			}
			return result;
		}

		/// <summary>
		/// Example: with AWhere = AND(x) and link conditions a and b, the result is AND(a, b, x),
		/// since extracting from last to first and inserting at 0 keeps a before b. A non-AND WHERE
		/// is appended as AND(a, b, where), and a null WHERE gives AND(a, b). With no link
		/// conditions AWhere is returned unchanged.
		/// </summary>
		public SQLExpressionItem AddWhereJoinConditions(SQLExpressionItem AWhere) {
			SQLExpressionItem Result;
			SQLExpressionAnd And = null;

			GetWhereJoinConditions(ref And);
			if (And != null) {
				if (AWhere != null) {
					if (AWhere is SQLExpressionAnd) {
						for (int i = And.Count - 1; i >= 0; i--)
							((SQLExpressionAnd)AWhere).Insert(0, And.Extract(i));
						Result = AWhere;
					} else {
						And.Add(AWhere);
						Result = And;
					}
				} else
					Result = And;
			} else
				Result = AWhere;
			return Result;
		}
	}
	#endregion
}
