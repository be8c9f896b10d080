/*
 * Gathers linked data sources into a set and writes them back into a DatasourceGroup as an ordered
 * chain of joins. LoadAllLinkedForDatasource moves a data source, and through the links everything
 * connected to it, from the caller's lists into Datasources and Links; ReorderByTemplate can then
 * align their order with another list. WriteToGroup drains Datasources in an order where each new
 * source is tied by links to those already placed. It picks each join kind from the link side
 * types and, for providers that force binary ANSI joins, nests pairs into subgroups.
 * MoveToParentGroup and MoveFromChild move sources and links between a group and its parent or
 * child.
 */
using System;
using System.Collections;

namespace Stimulsoft.Database
{

	internal class DataSourcesSet
	{
		public ArrayList Datasources;

		public ArrayList Links;

		public DataSourcesSet()
		{
			Datasources = new ArrayList();
			Links = new ArrayList();
		}

		/// <summary>
		/// Collects the connected set around ADatasource. ADatasource leaves ADatasources, each
		/// link in ALinks that touches it moves to Links, and the other ends are handled
		/// recursively. Example: with links A-B and B-C and an unlinked D, starting at A gathers A,
		/// B, C and both links, leaving D and no links in the caller's lists.
		/// </summary>
		public void LoadAllLinkedForDatasource(DataSourceBase ADatasource, ArrayList ADatasources, ArrayList ALinks)
		{
			ADatasources.Remove(ADatasource);
			if (Datasources.IndexOf(ADatasource) == -1)
			{
				Datasources.Add(ADatasource);
			}
			int i = ALinks.Count - 1;
			while (i >= 0)
			{
				Link link = (Link)ALinks[i];
				if (link.Datasources.IndexOf(ADatasource) != -1)
				{
					ALinks.RemoveAt(i);
					Links.Add(link);
					for (int j = 0; j < link.fDatasources.Count; j++)
					{
						DataSourceBase ds = (DataSourceBase)link.fDatasources[j];
						if (Datasources.IndexOf(ds) == -1)
						{
							LoadAllLinkedForDatasource(ds, ADatasources, ALinks);
						}
					}
				}
				// The recursive call may remove several links from ALinks, so i is pulled back to
				// the last valid index instead of just decremented.
				if (i >= ALinks.Count)
				{
					i = ALinks.Count - 1;
				}
				else
				{
					i--;
				}
			}
		}

		/// <summary>
		/// Swaps the sources that appear in the template to the front, in template order. Example:
		/// Datasources [C, A, B] with template [A, B, C]: A is swapped to 0, giving [A, C, B], then
		/// B to 1, giving [A, B, C].
		/// </summary>
		public void ReorderByTemplate(IList ADatasources)
		{
			if (Datasources.Count <= 1)
			{
				return;
			}
			int index = 0;
			for (int i = 0; i < ADatasources.Count - 1; i++)
			{
				int index2 = Datasources.IndexOf(ADatasources[i]);
				if (index2 != -1)
				{
					if (index2 != index)
					{
						Helpers.IListExchange(Datasources, index, index2);
					}
					index++;
				}
			}
		}

		public void WriteToGroup(DatasourceGroup AGroup)
		{
			ArrayList added = new ArrayList();
			while (Datasources.Count > 0)
			{
				int index = 0;
				// Picks the first remaining source that CanAddDatasource accepts against those
				// already added. On the first pass, with nothing added, a source for which
				// IsLinkMine holds on any link is passed over.
				while (index < Datasources.Count && !CanAddDatasource((DataSourceBase)Datasources[index], added))
				{
					index++;
				}
				DataSourceBase datasource = (DataSourceBase)Datasources[index];
				Type joinKindType = AssignLinksToDatasource(datasource, added);
				Datasources.RemoveAt(index);
				added.Add(datasource);
				// The first source in the chain carries no join kind. A later source gets the type
				// from AssignLinksToDatasource, and an existing join kind of another type is
				// replaced by a new one that copies it through Assign.
				if (added.Count == 1)
				{
					datasource.JoinKind = null;
				}
				else if (datasource.JoinKind == null)
				{
					datasource.JoinKind = (SQLJoinKind)Activator.CreateInstance(joinKindType, AGroup.QueryBuilder.SyntaxProvider);
				}
				else if (datasource.JoinKind.GetType() != joinKindType)
				{
					SQLJoinKind joinKind = (SQLJoinKind)Activator.CreateInstance(joinKindType, AGroup.QueryBuilder.SyntaxProvider);
					joinKind.Assign(datasource.JoinKind);
					datasource.JoinKind = joinKind;
				}
				// When the provider forces binary ANSI joins, the first two added items are folded
				// into a new subgroup each time a third arrives, so added never holds more than
				// two. Example: A, B, then C gives [G(A, B), C]; adding D then gives [G(G(A, B),
				// C), D].
				if (added.Count <= 2 || !AGroup.QueryBuilder.SyntaxProvider.IsForceBinaryANSIJoins())
				{
					continue;
				}
				ArrayList groupLinks = new ArrayList();
				while (added.Count > 2)
				{
					DataSourceBase first = (DataSourceBase)added[0];
					DataSourceBase second = (DataSourceBase)added[1];
					DatasourceGroup subGroup = new DatasourceGroup(AGroup, AGroup.QueryBuilder, null);
					AGroup.ExtractInternal(subGroup);
					subGroup.astFromSource = new SQLFromItem(AGroup.astFromSource.SyntaxProvider);
					first.Group = subGroup;
					second.Group = subGroup;
					added[0] = subGroup;
					added.RemoveAt(1);
					groupLinks.Clear();
					for (int i = 0; i < AGroup.LinkCount; i++)
					{
						Link link = AGroup.Links[i];
						// Links that lie only inside the new pair (one-source links on second, or
						// simple links between first and second) move into the subgroup. Every
						// other link has first and second replaced by the subgroup.
						if ((link.Datasources.Count == 1 && link.Datasources[0] == second) || (link.Simple && link.Datasources.Count == 2 && link.Datasources.IndexOf(first) != -1 && link.Datasources.IndexOf(second) != -1))
						{
							groupLinks.Add(link);
							continue;
						}
						link.MoveDatasourceIntoGroup(first, subGroup);
						link.MoveDatasourceIntoGroup(second, subGroup);
					}
					for (int j = 0; j < groupLinks.Count; j++)
					{
						((Link)groupLinks[j]).DatasourceGroup = subGroup;
					}
				}
			}
			// Items enter AGroup in join order, each with its cached result ASTs dropped first.
			for (int k = 0; k < added.Count; k++)
			{
				((DataSourceBase)added[k]).DestroyCachedResultASTs();
				AGroup.AddInternal((DataSourceBase)added[k]);
			}
		}

		/// <summary>
		/// For a non-empty ADatasources, the result is true only if at least one link is IsLinkMine
		/// and every such link without NewFlag has side types matching the first such link, read
		/// relative to ADatasource. A link owned by ADatasource is compared directly; any other is
		/// compared with its sides swapped. For an empty list, the result is false as soon as any
		/// link is IsLinkMine, otherwise true.
		/// </summary>
		public bool CanAddDatasource(DataSourceBase ADatasource, ArrayList ADatasources)
		{
			bool result = ADatasources.Count == 0;
			LinkSideType ownSide = LinkSideType.Inner;
			LinkSideType otherSide = LinkSideType.Inner;
			Link firstLink = null;
			for (int i = 0; i < Links.Count; i++)
			{
				Link link = (Link)Links[i];
				if (!IsLinkMine(link, ADatasource, ADatasources))
				{
					continue;
				}
				if (ADatasources.Count == 0)
				{
					return false;
				}
				result = true;
				if (link.NewFlag)
				{
					continue;
				}
				if (firstLink == null)
				{
					firstLink = link;
					if (firstLink.DatasourceOwner == ADatasource || (firstLink.Simple && ADatasource.ContainsDatasource(firstLink.RightDatasource, true)))
					{
						ownSide = firstLink.LeftType;
						otherSide = firstLink.RightType;
					}
					else
					{
						otherSide = firstLink.LeftType;
						ownSide = firstLink.RightType;
					}
				}
				else if (link.DatasourceOwner == ADatasource)
				{
					result = link.LeftType == ownSide && link.RightType == otherSide;
					if (!result)
					{
						return result;
					}
				}
				else
				{
					result = link.LeftType == otherSide && link.RightType == ownSide;
					if (!result)
					{
						return result;
					}
				}
			}
			return result;
		}

		public bool IsLinkMine(Link ALink, DataSourceBase ADatasource, ArrayList ADatasources)
		{
			bool result;
			// A link is considered only if ADatasource holds its left source, holds the right
			// source of a simple link, or owns a non-simple link. It is then mine when exactly
			// ADatasource remains after the two Helpers.IListAssign steps over the link's sources
			// and ADatasources.
			if ((ALink.Simple && ADatasource.ContainsDatasource(ALink.fRightDatasource, true)) || ADatasource.ContainsDatasource(ALink.fLeftDatasource, true) || (!ALink.Simple && ALink.DatasourceOwner == ADatasource))
			{
				ArrayList remaining = new ArrayList();
				Helpers.IListAssign(remaining, ALink.Datasources, Helpers.IListAssignOp.laCopy, null);
				Helpers.IListAssign(remaining, ADatasources, Helpers.IListAssignOp.laSrcUnique, null);
				result = remaining.Count == 1 && remaining[0] == ADatasource;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public Type AssignLinksToDatasource(DataSourceBase ADatasource, ArrayList ADatasources)
		{
			Type result;
			bool found = false;
			LinkSideType leftSide = LinkSideType.Inner;
			LinkSideType rightSide = LinkSideType.Inner;
			// Runs backward because matching links are removed from Links as it goes.
			for (int i = Links.Count - 1; i >= 0; i--)
			{
				Link link = (Link)Links[i];
				if (IsLinkMine(link, ADatasource, ADatasources))
				{
					found = true;
					Links.RemoveAt(i);
					if (link.Simple && link.DatasourceOwner != ADatasource)
					{
						// Simple links not owned by ADatasource are flipped before their side
						// types are read.
						link.FlipLink();
					}
					if (link.LeftType == LinkSideType.Outer) leftSide = LinkSideType.Outer;
					if (link.RightType == LinkSideType.Outer) rightSide = LinkSideType.Outer;
				}
			}
			if (found)
			{
				// The side types taken from the links decide the join type.
				if (leftSide == LinkSideType.Inner)
				{
					// Any Outer on a link's left side makes the join Left, any Outer on its right
					// side makes it Right, Outer on both makes it Full, and all Inner gives Inner.
					// Example: one link Outer/Inner and another Inner/Inner yield SQLJoinKindLeft.
					result = ((rightSide != LinkSideType.Inner) ? typeof(SQLJoinKindRight) : typeof(SQLJoinKindInner));
				}
				else
				{
					result = ((rightSide != LinkSideType.Inner) ? typeof(SQLJoinKindFull) : typeof(SQLJoinKindLeft));
				}
			}
			else
			{
				// With no link, a cross join is used when the provider supports it; otherwise the
				// result is null.
				result = (ADatasource.QueryBuilder.SyntaxProvider.IsSupportCrossJoin() ? typeof(SQLJoinKindCross) : null);
			}
			return result;
		}

		public void MoveToParentGroup(DatasourceGroup AGroup)
		{
			DatasourceGroup childGroup = AGroup;
			DatasourceGroup parentGroup = AGroup.Group;
			// Sources are inserted just after the child group, walking Datasources backward so
			// they end up in set order. Example: with the child at 2 and sources [X, Y], Y goes to
			// 3, then X goes to 3 and pushes Y to 4.
			int insertIndex = parentGroup.IndexOf(childGroup) + 1;
			for (int i = Datasources.Count - 1; i >= 0; i--)
			{
				DataSourceBase datasource = (DataSourceBase)Datasources[i];
				datasource.Group = parentGroup;
				if (parentGroup.IndexOf(datasource) != insertIndex)
				{
					parentGroup.ExtractInternal(datasource);
					parentGroup.InsertInternal(insertIndex, datasource);
				}
				int j = 0;
				for (; j < parentGroup.LinkCount; j++)
				{
					Link link = parentGroup.Links[j];
					// Each parent link that still names childGroup gets the current source as
					// owner if the group owned it, then recomputes its same-level sources.
					if (link.Datasources.IndexOf(childGroup) != -1)
					{
						if (link.DatasourceOwner == childGroup)
						{
							link.fDatasourceOwner = datasource;
						}
						link.RecalcSameLevelDatasources(link.fDatasourceOwner);
					}
				}
			}
		}

		public void MoveFromChild(DatasourceGroup AGroup)
		{
			// Datasources[0] must be the child DatasourceGroup; the set is then refilled with that
			// group's items and links.
			DatasourceGroup childGroup = (DatasourceGroup)Datasources[0];
			DatasourceGroup parentGroup = AGroup;
			Datasources.Clear();
			// Count only drops if assigning Group takes the item out of childGroup, since nothing
			// else in this loop removes it; the link loop below relies on the same for
			// DatasourceGroup.
			while (childGroup.Count > 0)
			{
				DataSourceBase datasource = childGroup.Items[0];
				datasource.Group = parentGroup;
				Datasources.Add(datasource);
			}
			while (childGroup.LinkCount > 0)
			{
				Link link = childGroup.Links[0];
				link.DatasourceGroup = parentGroup;
				Links.Add(link);
			}
		}
	}
}
