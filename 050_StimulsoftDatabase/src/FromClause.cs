/*
 * Moves the simple join conditions in a WHERE expression into Link objects and returns the part of
 * the expression that is left over. LoadWhereJoins brackets the work in BeginUpdate/EndUpdate and
 * hands off to LoadJoin, which walks AND chains and asks LoadExpressionItem to try each term. Each
 * accepted term is detached from its AND node in place. AddLinkAST builds a link for a term,
 * choosing an owner datasource from the term's references when none is given.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    public class FromClause : DatasourceGroup
    {
        public FromClause(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) : base(AOwner, qb, usq)
		{
		}


		/// <summary>
		/// Returns true only when the term was turned into a Where link; the null owner lets
		/// AddLinkAST pick the owner from the term's datasources.
		/// </summary>
		private bool LoadExpressionItem(bool AHaveWhereJoins, SQLExpressionItem e)
		{
            Link l;

            bool result = Link.CanLoadExpressionAsSimpleWhereLink(this, e);
            if (result)
            {
                AHaveWhereJoins = true;
                l = AddLinkAST(null, e, LinkPlace.Where, false);
				if (ControlsCreated && l.CanCreateControls())
					l.CreateControls();
            }
            return result;
        }


		private SQLExpressionItem LoadJoin(bool AHaveWhereJoins, SQLExpressionItem e)
		{
			int i;
			SQLExpressionItem item;
			SQLExpressionItem result=e;

			// Brackets are unwrapped for the type test only; result still holds the original
			// bracketed node, which is what gets returned.
			while ((e != null) && (e is SQLExpressionBrackets))
				e = ((SQLExpressionBrackets)e).LExpression;

			if (e is SQLExpressionAnd)
			{
				i=0;
				while (i < ((SQLExpressionAnd)e).Count)
				{
					item = ((SQLExpressionAnd)e)[i];
					while ((item != null) && (item is SQLExpressionBrackets))
						item = ((SQLExpressionBrackets)item).LExpression;
					
					// A nested AND is passed to the recursive call as its original bracketed item;
					// a null return means all its terms became links, so it is extracted too.
					if (item is SQLExpressionAnd)
					{
						item = LoadJoin(AHaveWhereJoins, ((SQLExpressionAnd)e)[i]);
						if (item == null)
							((SQLExpressionAnd)e).Extract(i);
						else
							i++;
					}
					else
					{
						// After Extract, i is not advanced, so the item now at slot i is checked
						// next.
						if (LoadExpressionItem(AHaveWhereJoins, ((SQLExpressionAnd)e)[i]))
							((SQLExpressionAnd)e).Extract(i);
						else
							i++;
					}
				}
				// An AND emptied of all its terms yields null, so the caller sees no WHERE left.
				if (((SQLExpressionAnd)e).Count == 0)
					result = null;
			}
			else if (!(e is SQLExpressionLogicalCollection))
			{
				// A single non-logical term is consumed whole or kept whole.
				if (LoadExpressionItem(AHaveWhereJoins, result))
					result = null;
			}
			return result;
		}


		/// <summary>
		/// Returns null when AWhere is null or fully consumed, otherwise the same, partly trimmed
		/// expression.
		/// </summary>
		public SQLExpressionItem LoadWhereJoins(SQLExpressionItem AWhere, bool AHaveWhereJoins)
		{
			SQLExpressionItem result;

			if (AWhere != null)
			{
				BeginUpdate();
				try { result = LoadJoin(AHaveWhereJoins, AWhere); }
				finally { EndUpdate(); }
			}
			else
				result = null;
			
			return result;
		}
		
		
		/// <summary>
		/// True when every chain in ll starts with the same object by reference; requires ll and
		/// each chain to be non-empty.
		/// </summary>
		private bool NeedDelete(ArrayList ll)
		{
			int i;
			object l;
			bool AResult = true;

			l = ((ArrayList)ll[0])[0];
			for (i=1; i<ll.Count; i++)
			{
				AResult = (l == ((ArrayList)ll[i])[0]);
				if (!AResult)
					break;
			}
			return AResult;
		}


		public Link AddLinkAST(DataSourceBase ADatasourceOwner, SQLExpressionItem AST, LinkPlace APlace, bool ANewFlag)
		{
            int i;

            if (ADatasourceOwner == null)
            {
                // ---- Get first datasource with effect on result set & group it.
                ArrayList l = new ArrayList();
                AST.GetReferencedDatasourcesRecursive(l);
                if (l.Count > 0)
                {
                    for (i = 0; i<l.Count; i++)
                        l[i] = ((SQLFromSource)l[i]).Data;

                    ArrayList ll = new ArrayList();
                    for (i=0; i<l.Count; i++)
                    {
                        ArrayList l1 = new ArrayList();
                        ll.Add(l1);
                        DataSourceBase ds = (DataSource)l[i];

                        // Builds the ancestor chain root first, e.g. X in group G1 inside F gives
                        // [F, G1, X].
                        while (ds != null)
                        {
                            l1.Insert(0, ds);
                            ds = ds.Group;
                        }
                    }
                    // Strips the shared prefix, so [F, G1, X] and [F, Y] become [G1, X] and [Y],
                    // siblings in F.
                    while (NeedDelete(ll))
                        for (i = 0; i < ll.Count; i++)
                            ((ArrayList)ll[i]).RemoveAt(0);

                    DataSourceBase ds1 = (DataSourceBase)((ArrayList)ll[0])[0];
                    DatasourceGroup grp = ds1.Group;

                    // Picks the sibling placed last in that group: G1 at index 1 and Y at index 3
                    // make Y the owner.
                    int ii = grp.IndexOf(ds1);
                    for (i = 1; i < ll.Count; i++)
                    {
                        ds1 = (DataSourceBase)((ArrayList)ll[i])[0];
                        int j = grp.IndexOf(ds1);
                        if (j > ii) 
                            ii = j;
                    }

                    ADatasourceOwner = grp[ii];
                }
            }

            DatasourceGroup grp2 = ADatasourceOwner.Group;

            // The link is created and the reorder requested within one update of the owner's
            // group.
            grp2.BeginUpdate();
            Link link;
            try
            {
                link = new Link(grp2, this.QueryBuilder, ParentUnionSubQuery);
                link.SetLinkParamsInternal(ADatasourceOwner, AST, APlace, ANewFlag);
                grp2.NotifyReorderNeeded();
            }
            finally { grp2.EndUpdate(); }
            return link;
		}
	}
}
