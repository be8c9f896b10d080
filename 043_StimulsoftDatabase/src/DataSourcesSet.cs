using System;
using System.Collections;

namespace Stimulsoft.Database
{
	#region DataSourcesSet
	/// <summary>
	/// Working set for one join group: the datasources and links gathered by
	/// LoadAllLinkedForDatasource, then drained into a DatasourceGroup by WriteToGroup.
	/// </summary>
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
		/// Loads datasources and links that belong to the given datasource. Replaces the 
		/// parameter lists with the remaining links and datasources after extraction.
		/// </summary>
		/// <param name="ADatasource">The datasource object.</param>
		/// <param name="ADatasources">The datasource list.</param>
		/// <param name="ALinks">The link list.</param>
		public void LoadAllLinkedForDatasource(DataSourceBase ADatasource, ArrayList ADatasources, ArrayList ALinks)
		{
			// Remove the datasource from the datasource list. This avoids loading
			// the same datasource more than once and also speeds things up. After
			// scanning is complete, the datasource list will be empty.
			ADatasources.Remove(ADatasource);		
			
			int I, J;
			Link link;
			DataSourceBase tempDatasource;

			if (Datasources.IndexOf(ADatasource) == -1)
				Datasources.Add(ADatasource);

			// Scans links from the end so RemoveAt does not shift the links still to be visited.
			I = ALinks.Count - 1;
			while (I >= 0)
			{
				link = (Link)ALinks[I];
				if (link.Datasources.IndexOf(ADatasource) != -1)
				{
					// Move this link from the source link list to the destination link list.
					ALinks.RemoveAt(I);
					Links.Add(link);

					// Check if the added link connects to a datasource which hasn't been
					// removed from the datasource-list yet. If so, load all datasources
					// and links belonging to that datasource.
					for (J = 0; J < link.fDatasources.Count; J++)
					{
						tempDatasource = (DataSourceBase)link.fDatasources[J];
						// Only datasources not yet in this set are followed, which stops the
						// recursion from looping on cycles of links.
						if (Datasources.IndexOf(tempDatasource) == -1)
							LoadAllLinkedForDatasource(tempDatasource, ADatasources, ALinks);
					}
				}

				// Move index to next link.
				if (I >= ALinks.Count)
					I = ALinks.Count - 1;
				else
					I--;
			}
		}

		/// <summary>
		/// Rerders the Datasources to the order they appear in the supplied datasource
		/// list.
		/// </summary>
		/// <param name="ADatasources"></param>
		public void ReorderByTemplate(IList ADatasources)
		{
			if (Datasources.Count > 1)
			{
				int I, J;
				int index = 0;

				// The last template entry is never looked up, but whatever remains after the
				// matched ones are swapped to the front already sits at the end. Example: set
				// {C,A,B} with template {A,B,C} gives A,B,C after two swaps.
				for (I = 0; I < ADatasources.Count - 1; I++)
				{
					J = Datasources.IndexOf(ADatasources[I]);
					if (J != -1)
					{
						if (J != index)
							Helpers.IListExchange(Datasources, index, J);
						index++;
					}											
				}
			}
		}

		/// <summary>
		/// Empties Datasources and Links. Each datasource is placed only after its joins with
		/// earlier ones are consistent, and it receives a join kind built from those links.
		/// </summary>
		public void WriteToGroup(DatasourceGroup AGroup)
		{
			int I;
			// Create the list with datasources that are already added to the group

			ArrayList added = new ArrayList();
			while (Datasources.Count > 0)
			{
				// Find a datasource which can be added to the group. The first datasource will
				// automatically be the first in the list because there are no links connecting
				// datasources in the list at all.
				I = 0;
				while ((I < Datasources.Count) && !CanAddDatasource((DataSourceBase)Datasources[I], added))
				{
					// Check the next datasource till we have added all.
					I++;
				}

				DataSourceBase LDatasource = (DataSourceBase)Datasources[I];				
				ArrayList links;
				DataSourceBase datasource;

				// Transfer links linking this datasource with datasources already on the
				// parent group. This also sets the join type for this datasource.
				Type joinType = AssignLinksToDatasource(LDatasource, added);

				// Take out datasource and put it on the parent group
				Datasources.RemoveAt(I);
				added.Add(LDatasource);

				// Assign join type based on the links assigned to the datasource.
				if (added.Count == 1)
					LDatasource.JoinKind = null;
				else if (LDatasource.JoinKind == null)
					LDatasource.JoinKind = (SQLJoinKind)Activator.CreateInstance(joinType, new Object[] { AGroup.QueryBuilder.SyntaxProvider });
				else if ((Type)LDatasource.JoinKind.GetType() != joinType)
				{
					SQLJoinKind joinKind = (SQLJoinKind)Activator.CreateInstance(joinType, new Object[] { AGroup.QueryBuilder.SyntaxProvider });
					joinKind.Assign(LDatasource.JoinKind);
					LDatasource.JoinKind = joinKind; 
				}
				
                // When the provider forces binary joins, the first two entries are folded into a
                // nested group until two remain. Example: A,B,C becomes (A,B),C.
                if (added.Count > 2 && AGroup.QueryBuilder.SyntaxProvider.IsForceBinaryANSIJoins())
                {
                    links = new ArrayList();
                    while (added.Count > 2)
                    {
                        LDatasource = (DataSourceBase)added[0];
                        datasource = (DataSourceBase)added[1];
                        DatasourceGroup grp = new DatasourceGroup(AGroup, AGroup.QueryBuilder, null);
                        AGroup.ExtractInternal(grp);
                        grp.astFromSource = new SQLFromItem(AGroup.astFromSource.SyntaxProvider);
                        LDatasource.Group = grp;
                        datasource.Group = grp;
                        added[0] = grp;
                        added.RemoveAt(1);

                        links.Clear();
                        I = 0;
                        while (I < AGroup.LinkCount)
                        {
                            Link link = AGroup.Links[I];
                            // Links that touch only the second datasource, or simple links between
                            // just the two folded datasources, move into the new group. All other
                            // links are re-pointed to the group.
                            if (link.Datasources.Count == 1 && link.Datasources[0] == datasource)
                            {
                                links.Add(link);
                            }
                            else if (link.Simple && link.Datasources.Count == 2 && link.Datasources.IndexOf(LDatasource) != -1 && link.Datasources.IndexOf(datasource) != -1)
                            {
                                links.Add(link);
                            }
                            else
                            {
                                link.MoveDatasourceIntoGroup(LDatasource, grp);
                                link.MoveDatasourceIntoGroup(datasource, grp);
                            }
                            I++;
                        }

                        I = 0;
                        while (I < links.Count)
                        {
                            ((Link)links[I]).DatasourceGroup = grp;
                            I++;
                        }
                    }
                }
			}

			// Now that all the datasources are gathered and put on the
			// correct groups, set the all the gathered datasources as children
			// of AGroup. This will also transfer all links that belong to this
			// datasource (only those that are acually on the datasource).
			I = 0;
			while (I < added.Count)
			{
                ((DataSourceBase)added[I]).DestroyCachedResultASTs();
                AGroup.AddInternal((DataSourceBase)added[I]);
				I++;
			}
		}

		/// <summary>
		/// This method checks if the given datasource can be added to the given datasource
		/// list without destroying a join. A join is destroyed if a datasource that is associated
		/// with links that are identified as ansi-joins get addded to the list. A Left join also
		/// cannot be followed by a join to it's left.
		/// </summary>
		/// <param name="ADatasource"></param>
		/// <param name="ADatasources"></param>
		/// <returns></returns>
		public bool CanAddDatasource(DataSourceBase ADatasource, ArrayList ADatasources)
		{
			// An empty target list accepts any datasource that has no link of its own; one that
			// has such a link is refused at once.
			bool result = (ADatasources.Count == 0);
			Link ALink, AAssociatedLink = null;
			LinkSideType JoinLeftType = LinkSideType.Inner;
			LinkSideType JoinRightType = LinkSideType.Inner;
			
			for (int I = 0; I < Links.Count; I++)
			{
				ALink = (Link)Links[I];
				if (IsLinkMine(ALink, ADatasource, ADatasources))
				{
					// Destroy fast...
					if (ADatasources.Count == 0)
						return false;
                    else
                        result = true;

					// Only a new linke that has been flipped or the associated
					// join carries the information about the join type. Empty links
					// (ie links that are joined as NONE) carry an invalid join type
					// and must not be taken into account.
					if (!ALink.NewFlag)
					{						
						if (AAssociatedLink == null)
						{
							AAssociatedLink = ALink;
							if (AAssociatedLink.DatasourceOwner == ADatasource
                                || AAssociatedLink.Simple && ADatasource.ContainsDatasource(AAssociatedLink.RightDatasource, true))
							{
								JoinLeftType = AAssociatedLink.LeftType;
								JoinRightType = AAssociatedLink.RightType;
							}
							else
							{
								JoinRightType = AAssociatedLink.LeftType;
								JoinLeftType = AAssociatedLink.RightType;		
							}
						}
						else
						{
							// Compare sideTypes. If one of them are different, don't allow
							// adding that datasource until all others are gone.
							if (ALink.DatasourceOwner == ADatasource)
								result = (ALink.LeftType == JoinLeftType) && (ALink.RightType == JoinRightType);
							else
								result = (ALink.LeftType == JoinRightType) && (ALink.RightType == JoinLeftType);

							if (!result)
								return result;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Determines if the given link is exclusive for the given datasource.
		/// </summary>
		/// <param name="ALink"></param>
		/// <param name="ADatasource"></param>
		/// <param name="ADatasources"></param>
		/// <returns></returns>
		public bool IsLinkMine(Link ALink, DataSourceBase ADatasource, ArrayList ADatasources)
		{
			ArrayList linkDatasources = new ArrayList();
            bool result;

            if (ALink.Simple && ADatasource.ContainsDatasource(ALink.fRightDatasource, true)
                || ADatasource.ContainsDatasource(ALink.fLeftDatasource, true)
                || !ALink.Simple && ALink.DatasourceOwner == ADatasource)
            {
                Helpers.IListAssign(linkDatasources, ALink.Datasources, Helpers.IListAssignOp.laCopy, null);
                Helpers.IListAssign(linkDatasources, ADatasources, Helpers.IListAssignOp.laSrcUnique, null);
                result = linkDatasources.Count == 1 && linkDatasources[0] == ADatasource;
            }
            else
                result = false;
			return result;
		}


		/// <summary>
		/// Takes ownership of the links that become complete with ADatasource and flips simple
		/// links so it becomes their owner. Returns the join class, or null when no link exists and
		/// cross join is unsupported.
		/// </summary>
		public Type AssignLinksToDatasource(DataSourceBase ADatasource, ArrayList ADatasources)
		{
			bool foundLink = false;
			int I;
			Link link;
			LinkSideType LeftLinkType, RightLinkType;
			Type joinType;

			// A side is outer when a link of the datasource has it outer.
			LeftLinkType = LinkSideType.Inner;
			RightLinkType = LinkSideType.Inner;
			
			for (I = Links.Count - 1; I >= 0; I--)
			{
				link = (Link)Links[I];
				if (IsLinkMine(link, ADatasource, ADatasources))
				{
					foundLink = true;
					Links.RemoveAt(I);	// Take link from this group
					
					if (link.Simple && (link.DatasourceOwner != ADatasource))
						link.FlipLink();
					if (link.LeftType == LinkSideType.Outer) LeftLinkType = LinkSideType.Outer;
					if (link.RightType == LinkSideType.Outer) RightLinkType = LinkSideType.Outer;
				}
			}

			if (foundLink)
			{
				if (LeftLinkType == LinkSideType.Inner)
				{
					if (RightLinkType == LinkSideType.Inner)
						joinType = typeof(SQLJoinKindInner);
					else
						joinType = typeof(SQLJoinKindRight);
				}
				else
				{
					if (RightLinkType == LinkSideType.Inner)
						joinType = typeof(SQLJoinKindLeft);
					else
						joinType = typeof(SQLJoinKindFull);
				}
			}
			else
			{
				if (ADatasource.QueryBuilder.SyntaxProvider.IsSupportCrossJoin())
					joinType = typeof(SQLJoinKindCross);
				else
					// Set the join-type to none, because the parent group cannot
					// handle default inner joins.
					joinType = null;
			}
			return joinType;
		}

		/// <summary>
		/// Move the datasources contained in this list to the parent group of AGroup. This
		/// method also corrects the links based on the new group, and it previous children.
		/// </summary>
		/// <param name="AGroup"></param>
		public void MoveToParentGroup(DatasourceGroup AGroup)
		{
			int dest;
			DataSourceBase datasource;
			DatasourceGroup srcGroup = AGroup;
			DatasourceGroup dstGroup = AGroup.Group;
			
			dest = dstGroup.IndexOf(srcGroup) + 1;
			for (int I = Datasources.Count - 1; I >= 0; I--)
			{
				datasource = (DataSourceBase)Datasources[I];
				datasource.Group = dstGroup;
				if (dstGroup.IndexOf(datasource) != dest)
				{
					dstGroup.ExtractInternal(datasource);
					dstGroup.InsertInternal(dest, datasource);
				}

				int J = 0;
				while (J < dstGroup.LinkCount)
				{
					Link link = dstGroup.Links[J];
					if (link.Datasources.IndexOf(srcGroup) != -1)
					{
						// Links owned by the dissolved group are handed to the datasource being
						// moved, and same-level datasources are recomputed from that owner.
						if (link.DatasourceOwner == srcGroup)
							link.fDatasourceOwner = datasource;

						link.RecalcSameLevelDatasources(link.fDatasourceOwner);
					}
					J++;
				}
			}
		}

		/// <summary>
		/// Gathers the datasources and links from a child group of the given datasource and
		/// transfers them to the given datasource.
		/// </summary>
		/// <param name="AGroup"></param>
		public void MoveFromChild(DatasourceGroup AGroup)
		{			
			DataSourceBase datasource;
			Link link;
			DatasourceGroup srcGroup = (DatasourceGroup)Datasources[0];
			DatasourceGroup dstGroup = AGroup;

			// Transfer links and datasources and take them away from the child group.
			Datasources.Clear();

			// Each pass reads element 0, so setting Group must remove the item from srcGroup or
			// the loop never ends. The link loop below relies on the same rule.
			while (srcGroup.Count > 0)
			{
				datasource = (DataSourceBase)srcGroup.Items[0];
				datasource.Group = dstGroup;
				Datasources.Add(datasource);
			}

			while (srcGroup.LinkCount > 0)
			{
				link = (Link)srcGroup.Links[0];
				link.DatasourceGroup = dstGroup;
				Links.Add(link);
			}
		}
	}

	#endregion
}
