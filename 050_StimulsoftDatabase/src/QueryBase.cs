/*
 * A ControlOwner that is one member of a union: it belongs to a UnionGroup whose Items list sets
 * the member order, and keeps the SQLSubQueryExpression it was loaded from. Setting ParentQuery
 * moves it between groups' Items, makes the group its update parent and notifies both groups;
 * InsertBefore and InsertAfter reorder members within a group. The union operator shown before a
 * member is read from astQueryBase and shown only from the second member on, and a menu handler
 * writes a chosen operator back into that AST.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using System.Globalization;

namespace Stimulsoft.Database
{
	public abstract class QueryBase : ControlOwner 
	{
        private UnionGroup fParentQuery = null;

        /// <summary>
        /// Computed once in the constructor and not recomputed when Owner changes.
        /// </summary>
        private SubQuery fRootQuery;
        public SubQuery RootQuery
        {
            get { return fRootQuery; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnionGroup ParentQuery
        {
            get { return fParentQuery; }
            set { SetParentQuery(value); }
        }

        internal SQLSubQueryExpression astQueryBase = null;

        /// <summary>
        /// May return null; UpdateUnionOperator then does nothing.
        /// </summary>
        internal abstract UnionOperator GetUnionOperator();

        internal UnionOperator UnionOperator
        {
            get { return GetUnionOperator(); }
        }

		public QueryBase(ControlOwner owner, QueryBuilder qb, UnionSubQuery usq) : base(owner, qb, usq) 
        {
            fRootQuery = GetRootQuery();
		}

        internal int InsertBefore(QueryBase q)
        {
            // Joining this group first appends q to Items when it comes from another group; for
            // Items [A, B, C] and an outside D, B.InsertBefore(D) moves D from index 3 to 1 and
            // returns 1.
            q.ParentQuery = ParentQuery;
            int SourceIndex = ParentQuery.Items.IndexOf(q);
            int TargetIndex = ParentQuery.Items.IndexOf(this);

            int res = TargetIndex;
            Helpers.IListMove(ParentQuery.Items, SourceIndex, res);
            NotifySQLUpdated();

            if (this.RootQuery.QueryPage != null)
                this.RootQuery.QueryPage.UnionNavBar.ReAlign();

            return res;
        }

        internal int InsertAfter(QueryBase q)
        {
            int SourceIndex, TargetIndex, TargetIncrement;


            // When q is already a sibling before this query, its removal shifts this query up, so
            // the target index already points after it. A sibling q after this query, or a newly
            // attached q appended at the end, needs +1.
            if (ReferenceEquals(q.ParentQuery, ParentQuery))
            {
                // For example, with Items [q, A, X] and this being A, q sits at 0 before A at 1,
                // so the increment is 0 and q moves to 1.
                TargetIncrement = ParentQuery.Items.IndexOf(q) > ParentQuery.Items.IndexOf(this) ? 1 : 0;
            }
            else
            {
                TargetIncrement = 1;
                q.ParentQuery = ParentQuery;
            }

            TargetIndex = ParentQuery.Items.IndexOf(this);
            SourceIndex = ParentQuery.Items.IndexOf(q);

            int res = TargetIndex + TargetIncrement;
            Helpers.IListMove(ParentQuery.Items, SourceIndex, res);
            NotifySQLUpdated();

            if (this.RootQuery.QueryPage != null)
                this.RootQuery.QueryPage.UnionNavBar.ReAlign();

            return res;
        }



        internal void UpdateUnionOperator() 
        {
            if (UnionOperator == null) 
                return;

            // Visible only for a member loaded from an AST, inside a group, and not first; the
            // first member, at index 0, has no operator before it.
            this.UnionOperator.Visible = astQueryBase != null && ParentQuery != null &&
                ParentQuery.Items.IndexOf(this) > 0;
            if (UnionOperator.Visible) 
            {
                UnionOperator.Operator = astQueryBase.UnionOperator;
                UnionOperator.All = astQueryBase.All;
            }
        }

        /// <summary>
        /// Adds this member's subquery expression after the base class's nodes.
        /// </summary>
        protected override void GetASTChildren(ArrayList l)
        {
            base.GetASTChildren(l);
            if (astQueryBase != null)
                l.Add(astQueryBase);
        }

        internal void SetUnionOperatorEvent(Object Sender, EventArgs e) 
        {
            string firstOperation, uFirstOperation;
            // The current operator is compared with the menu text in upper case, so letter case
            // alone is not a change.
            string uOperation = ((string)astQueryBase.SimpleUnionOperator).ToUpper(CultureInfo.InvariantCulture);
            if (Sender is ToolStripMenuItem) 
            {
                firstOperation = ((ToolStripMenuItem)Sender).Text;
                uFirstOperation = firstOperation.ToUpper(CultureInfo.InvariantCulture);
                if (uFirstOperation != uOperation) 
                {
                    // Menu text such as "Union All" gives "UNION ALL", where " ALL" is found at 5,
                    // so All is set and the last four characters are cut, leaving "Union".
                    bool all = uFirstOperation.IndexOf(" ALL") > 0;
                    if (all) 
                        firstOperation = firstOperation.Substring(0, firstOperation.Length-4);
                    BeginUpdate();
                    try 
                    {
                        astQueryBase.UnionOperator = firstOperation;
                        astQueryBase.All = all;
                        NotifySQLUpdated();
                        // The operator control is refreshed only when it exists; the AST is
                        // updated either way.
                        if (ControlsCreated) 
                        {
                            UnionOperator.Operator = astQueryBase.UnionOperator;
                            UnionOperator.All = astQueryBase.All;
                            UnionOperator.UpdateContent();
                        }
                    }
                    finally 
                    {
                        EndUpdate();
                    }
                }
            }
        }

        public virtual void RequestAlignUnionNavbar()
        {
        }


        private SubQuery GetRootQuery()
        {
            // A SubQuery is its own root; any other member takes its owner's root, or null when
            // the owner is not a QueryBase.
            if (this is SubQuery)
                return (SubQuery)this;

            if (Owner is QueryBase)
                return ((QueryBase)Owner).RootQuery;

            return null;
        }


        public virtual void LoadFromAST(SQLSubQueryExpression astQuery) 
        {
            astQueryBase = astQuery;
            // Without controls only the AST is stored; the operator control is updated when
            // controls exist.
            if (ControlsCreated)
                UpdateUnionOperator();
        }

        private void SetParentQuery(UnionGroup Value)
        {
            if (fParentQuery != Value)
            {
                if (fParentQuery != null)
                {
                    // The old group is notified after removal so it regenerates without this
                    // member.
                    if (fParentQuery.Items != null)
                        fParentQuery.Items.Remove(this);

                    fParentQuery.NotifySQLUpdated();
                }

                fParentQuery = Value;
                // The union group also becomes the update parent, so updates of this member are
                // batched with the group.
                UpdateParent = Value;

                if (fParentQuery != null)
                {
                    // New members are appended at the end; InsertBefore and InsertAfter then move
                    // them into place.
                    fParentQuery.Items.Add(this);
                    fParentQuery.NotifySQLUpdated();

                    if (this.RootQuery.QueryPage != null)
                        this.RootQuery.QueryPage.UnionNavBar.ReAlign();
                }

                // Runs on every change, including detaching to null.
                this.RootQuery.UpdateUnionSubQueriesOrder();
            }
        }


        /// <summary>
        /// Empty by default; overrides add their data sources to l.
        /// </summary>
        public virtual void GetDatasourcesBottomUp(ArrayList l)
        {
        }
    }
}
