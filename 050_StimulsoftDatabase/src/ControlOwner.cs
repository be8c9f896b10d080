/*
 * Maintains a tree of objects that own WinForms controls and a cached SQL AST, linked in two ways:
 * the ownership tree (Owner and Children) and a separate update tree (UpdateParent and
 * fUpdateChildren) that batches change notifications. A BeginUpdate climbs the UpdateParent chain
 * to its top, which pushes an update depth down through its update children; the matching
 * EndUpdate unwinds it. Each object whose depth drops to zero after NotifySQLUpdated flagged it
 * runs DoSQLUpdated, drops its cached AST and, through DoAfterUpdated, notifies its Owner.
 * Subclasses supply the control count, the controls and the result AST through virtual hooks; the
 * AST is built lazily and cached until such an update completes. Controls are created parent-first
 * and destroyed children-first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WF = System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
    public class ControlOwner : Component
	{
        /// <summary>
        /// Value returned by CalcAcOwnerFromOwner; the constructor and Dispose cast it to
        /// ControlOwner, so a non-null value must be one.
        /// </summary>
        private Component fAcOwner;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Component Owner
        {
            get { return fAcOwner; }
            // Assigns the field only; it does not add or remove this object in any Children list.
            set { fAcOwner = value; }
        }

        /// <summary>
        /// Ownership children: each child adds itself here in its constructor and removes itself in
        /// its Dispose.
        /// </summary>
        public readonly List<ControlOwner> Children;

        private QueryBuilder fQueryBuilder;
        public QueryBuilder QueryBuilder { get { return fQueryBuilder; } }

        private UnionSubQuery fParentUnionSubquery;
        public UnionSubQuery ParentUnionSubQuery { get { return fParentUnionSubquery; } }

        /// <summary>
        /// Separates "not yet built" from "built and null", so a null result of CreateResultAST is
        /// cached as well.
        /// </summary>
        private bool fResultASTGenerated = false;
        private AstNode fResultAST;
        private bool fControlsCreated = false;

        public bool ControlsCreated { get { return fControlsCreated; } }


        /// <summary>
        /// One slot per index from 0 to ControlCount - 1, filled by CreateControlInternal; null
        /// slots are skipped when destroying or updating.
        /// </summary>
        internal readonly List<WF::Control> Controls;


        /// <summary>
        /// True only while DoDestroyControls runs, even if it throws; read through
        /// IsDestroyingControls.
        /// </summary>
        private bool fDestroyingControls = false;

        public int ControlCount
        {
            get { return GetControlCount(); }
        }

        /// <summary>
        /// Kept apart from Owner and changed only through SetUpdateParent, which keeps the update
        /// counters of both parents consistent.
        /// </summary>
        private ControlOwner fUpdateParent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlOwner UpdateParent
        {
            get { return fUpdateParent; }
            set { SetUpdateParent(value); }
        }
        /// <summary>
        /// Nesting depth of this object's own BeginUpdate calls; only the step from 0 to 1 and back
        /// reaches the update tree.
        /// </summary>
        private int fUserSQLUpdating = 0;
        private ArrayList fUpdateChildren;
        /// <summary>
        /// Number of begin requests that passed through this object on the way up the UpdateParent
        /// chain; SetUpdateParent moves these to a new parent.
        /// </summary>
        private int fParentSQLUpdating;
        /// <summary>
        /// Depth pushed down to the update children; SetUpdateParent uses it to bring a newly
        /// attached child to the same depth.
        /// </summary>
        private int fChildUpdating;
        /// <summary>
        /// Effective update depth received from the top of the update tree; IsUpdating is true
        /// while it is above zero.
        /// </summary>
        private int fSQLUpdating;
        public bool IsUpdating
        {
            get { return GetIsUpdating(); }
        }
        /// <summary>
        /// Set by NotifySQLUpdated and consumed when the update depth of this object unwinds to
        /// zero.
        /// </summary>
        private bool fSQLUpdated;

        public int ResultASTCount
        {
            get { return GetResultASTCount(); }
        }

        public AstNode ResultAST
        {
            // Returns a clone of the cached tree, so callers can change it without changing the
            // cache.
            get { return GetResultAST(); }
        }


        public string ResultSQL
        {
            get { return GetResultSQL(); }
        }

        /// <summary>
        /// Read as SubSelectStatementProxy items by the root-node lookups below.
        /// </summary>
        internal ArrayList fOwnedSubQueries;
        private bool fIsDisposing = false;

        internal bool IsDisposing { get { return fIsDisposing; } }

        public ControlOwner(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) 
        {
            fAcOwner = CalcAcOwnerFromOwner(AOwner);
            if (fAcOwner != null)
                ((ControlOwner)fAcOwner).RegisterChild(this);

            // The owner's RegisterChild above already ran, so an owner can see this object before
            // its lists exist.
            InitResultASTsCache();
            Children = new List<ControlOwner>();
            fQueryBuilder = qb;
            fParentUnionSubquery = usq;
            fOwnedSubQueries = new ArrayList();
            // Must exist before UpdateParent is set, because BeginUpdateInternal iterates this
            // list during the catch-up in SetUpdateParent.
            fUpdateChildren = new ArrayList();
            fUpdateParent = null;
            // Goes through the property so SetUpdateParent registers this object and catches up
            // with an update already running in the owner.
            UpdateParent = InitUpdatingParentFromOwner(AOwner);
            Controls = new List<Control>();
            // ControlCount is virtual and is called here before any derived constructor body runs,
            // so an override sees derived fields at their defaults.
            Helpers.IListSetSize(Controls, ControlCount);

            fIsDisposing = false;
        }


        protected override void Dispose(bool disposing) 
        {
            // Set first so code reached during teardown can check IsDisposing.
            fIsDisposing = true;

            if (ControlsCreated)
                DestroyControls();

            // Backwards because each child's Dispose removes it from this list through
            // UnregisterChild.
            for (int i = Children.Count - 1; i >= 0; i--)
                Children[i].Dispose();
            Children.Clear();

            // Detaching through SetUpdateParent ends any pending update levels held in the old
            // update parent.
            UpdateParent = null;
            DestroyCachedResultASTs();
            if (Owner != null)
                ((ControlOwner)Owner).UnregisterChild(this);
            base.Dispose(disposing);
        }

        private int GetChildrenCount()
        {
            return Children.Count;
        }


        private bool RegisterChild(ControlOwner AChild)
        {
            Children.Add(AChild);
            // The constructor ignores this result.
            return IsUpdating;
        }

        private void UnregisterChild(ControlOwner AChild)
        {
            Children.Remove(AChild);
        }

        private void InitResultASTsCache()
        {
            fResultAST = null;
            fResultASTGenerated = false;
        }

        private AstNode GetOrGenerateResultAST()
        {
            if (!fResultASTGenerated)
            {
                fResultAST = CreateResultAST();
                fResultASTGenerated = true;
            }

            return fResultAST;
        }

        private AstNode GetResultAST()
        {
            AstNode res = GetOrGenerateResultAST();
            if (res != null)
                res = (AstNode)res.Clone();

            return res;
        }

        private string GetResultSQL()
        {
            // Builds the AST if needed and renders it with the query builder's identifier quoting,
            // prefix skipping and default database and schema names; empty string when no AST is
            // produced.
            return (GetOrGenerateResultAST() != null) ? GetOrGenerateResultAST().SimpleSQL(
                this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                this.QueryBuilder.MetadataContainer.DefaultSchemaNames) : "";
        }

        private bool GetIsUpdating()
        {
            return fSQLUpdating > 0;
        }

        /// <summary>
        /// Counts the request at each level of the UpdateParent chain and starts the update only at
        /// the top; for example, with C under B under A, C's request raises the counter in C, B and
        /// A, and A's BeginUpdateInternal then raises the depth of A, B and C if each is registered
        /// as an update child.
        /// </summary>
        private void BeginUpdateParent()
        {
            fParentSQLUpdating++;
            if (UpdateParent != null)
                UpdateParent.BeginUpdateParent();
            else
                BeginUpdateInternal();
        }

        private void EndUpdateParent()
        {
            fParentSQLUpdating--;
            if (UpdateParent != null)
                UpdateParent.EndUpdateParent();
            else
                EndUpdateInternal();
        }

        /// <summary>
        /// Pushes one level of depth down the whole update subtree.
        /// </summary>
        private void BeginUpdateInternal()
        {
            fSQLUpdating++;
            fChildUpdating++;
            foreach (ControlOwner child in fUpdateChildren)
                child.BeginUpdateInternal();
        }

        private void EndUpdateInternal()
        {
            try
            {
                // Children are ended first, in reverse order, so their callbacks run before this
                // object's.
                for (int i = fUpdateChildren.Count - 1; i >= 0; i--)
                    ((ControlOwner)fUpdateChildren[i]).EndUpdateInternal();
                fChildUpdating--;
                // A depth of 1 means this call brings it to zero, so the batched work runs once
                // per outermost update.
                if (fSQLUpdating == 1)
                {
                    if (fSQLUpdated == true)
                    {
                        try
                        {
                            DoSQLUpdated();
                        }
                        finally
                        {
                            // Cleared even when DoSQLUpdated throws; in that case the cache is
                            // kept and DoAfterUpdated is skipped.
                            fSQLUpdated = false;
                        }
                        DestroyCachedResultASTs();

                        DoAfterUpdated();
                    }
                }
            }
            finally
            {
                // Decremented in finally so the depth stays balanced when a callback throws.
                fSQLUpdating--;
            }
        }

        /// <summary>
        /// Called from the base constructor, before derived constructor bodies, to pick the
        /// ownership parent; the default keeps the given owner.
        /// </summary>
        protected virtual Component CalcAcOwnerFromOwner(Component AOwner)
        {
            return AOwner;
        }

        internal void DestroyCachedResultASTs()
        {
            this.fResultAST = null;
            this.fResultASTGenerated = false;
        }

        /// <summary>
        /// The base class produces no AST; subclasses override the count and CreateResultAST.
        /// </summary>
        protected virtual int GetResultASTCount() { return 0; }

        protected virtual AstNode CreateResultAST()
        {
            return null;
        }

        #region Control methods
        /// <summary>
        /// True only when an owner exists and already has its controls.
        /// </summary>
        public virtual bool CanCreateControls()
        {
            return (Owner != null) && ((ControlOwner)Owner).ControlsCreated;
        }

        protected virtual Control CreateControlInternal(int i) { return null; }

        protected virtual void SaveControlParams(int i)
        {
        }

        protected virtual void RestoreControlParams(int i)
        {
        }

        protected virtual void UpdateContolParams(int i)
        {
        }

        protected virtual bool MakeVisible(int i)
        {
            return true;
        }

        /// <summary>
        /// For each index: create the control, reapply parameters saved at the last destruction,
        /// then show it when MakeVisible allows.
        /// </summary>
        protected void DoCreateControls()
        {
            if (ControlCount > 0)
            {
                Helpers.IListSetSize(Controls, ControlCount);
                for (int i = 0; i < ControlCount; i++)
                {
                    Controls[i] = CreateControlInternal(i);                    
                    RestoreControlParams(i);

                    if (MakeVisible(i))
                        Controls[i].Visible = true;
                }
            }
            // Marked created before recursing, so children that check their owner's
            // ControlsCreated see true.
            fControlsCreated = true;
            foreach (ControlOwner child in Children)
                child.CreateControls();
        }

        /// <summary>
        /// Tears down children first, then this object's controls in reverse order.
        /// </summary>
        protected void DoDestroyControls()
        {
            fDestroyingControls = true;
            try
            {
                try
                {
                    for (int i = Children.Count - 1; i >= 0; i--)
                        Children[i].DestroyControls();
                }
                finally
                {
                    // Cleared in finally so the flag is reset even when a child throws.
                    fControlsCreated = false;
                }
                if (ControlCount > 0)
                {
                    for (int i = ControlCount - 1; i >= 0; i--)
                    {
                        if (Controls[i] != null)
                        {
                            // Parameters are saved before Dispose so RestoreControlParams can
                            // reapply them on the next creation.
                            SaveControlParams(i);
                            Controls[i].Dispose();
                            Controls[i] = null;
                        }
                    }
                }

                // Emptied so the next DoCreateControls resizes the list from ControlCount.
                this.Controls.Clear();
            }
            finally
            {
                fDestroyingControls = false;
            }
        }

        /// <summary>
        /// Refreshes parameters of existing controls, then recurses through the ownership tree, not
        /// the update tree; does nothing while controls are not created.
        /// </summary>
        public void DoUpdateContolParams()
        {
            if (ControlsCreated)
            {
                if (ControlCount > 0)
                {
                    for (int i = 0; i < ControlCount; i++)
                        if (Controls[i] != null)
                            UpdateContolParams(i);
                }

                foreach (ControlOwner child in Children)
                    child.DoUpdateContolParams();
            }
        }
        #endregion Control methods

        protected virtual int GetControlCount() { return 0; }

        /// <summary>
        /// Duplicates are ignored, so BeginUpdateInternal and EndUpdateInternal reach each child
        /// once per level.
        /// </summary>
        protected void RegisterUpdateChild(ControlOwner AChild)
        {
            if (fUpdateChildren.IndexOf(AChild) == -1)
                fUpdateChildren.Add(AChild);
        }

        protected void UnregisterUpdateChild(ControlOwner AChild)
        {
            fUpdateChildren.Remove(AChild);
        }

        protected virtual void DoSQLUpdated() { }

        /// <summary>
        /// Carries a finished change up the ownership tree, which can differ from the update tree.
        /// </summary>
        protected virtual void DoAfterUpdated()
        {
            if ((Owner != null) && (Owner is ControlOwner))
                ((ControlOwner)Owner).NotifySQLUpdated();
        }


        /// <summary>
        /// Wraps this owner and the AST root in an InternalSubqueriesLoader and passes it with the
        /// SubSelectStatementProxy type to the AST's recursive move; a null AST does nothing.
        /// </summary>
        protected virtual void LoadSubQueries(AstNode ast)
        {
            if (ast != null)
            {
                InternalSubqueriesLoader loader = new InternalSubqueriesLoader();
                loader.Loader = this;
                loader.RootNode = ast;
                ast.MoveSubQueryInProxyRecursive(loader, typeof(SubSelectStatementProxy));
            }
        }


        protected void GetSubqueriesByRootNode(AstNode RootNode, ArrayList l)
        {
            // Compares references, so an overloaded equality on AstNode is not used.
            foreach (SubSelectStatementProxy subQuery in fOwnedSubQueries)
                if ((object)subQuery.RootNode == (object)RootNode)
                    l.Add(subQuery);
        }

        protected int GetSubqueriesByRootNodeCount(AstNode RootNode)
        {
            int res = 0;
            foreach (SubSelectStatementProxy subQuery in fOwnedSubQueries)
                if ((object)subQuery.RootNode == (object)RootNode)
                    res++;

            return res;
        }

        /// <summary>
        /// Rebuilds the query builder's popup with one item per subquery, labelled with its
        /// shortened SQL and carrying the proxy as item data for EditSubquery.
        /// </summary>
        protected void ShowSubQueriesPopup(Point APos, ArrayList ASubQueries)
        {
            QueryBuilder.PopupMenuClear();
            foreach (SubSelectStatementProxy query in ASubQueries)
            {
                AstNode ast = query.GetASTTree();
                QueryBuilder.PopupMenuAddItem(null, Helpers.ShortQuery(
                    ast.SimpleSQL(
                    this.QueryBuilder.GetQuoteAllIdentifiersInternal(), this.QueryBuilder.ObjectPrefixSkipping, this.QueryBuilder.MetadataContainer.DefaultDatabaseName,
                this.QueryBuilder.MetadataContainer.DefaultSchemaNames)),
                                                new EventHandler(EditSubquery), false, false, true, query);
            }
            QueryBuilder.PopupMenuCompleted();
            QueryBuilder.PopupMenuPopup(APos);
        }

        protected void EditSubquery(Object Sender, EventArgs e)
        {
            // Makes the subquery stored as the clicked item's data the query builder's active
            // subquery.
            if (Sender is ToolStripMenuItem)
                QueryBuilder.ActiveSubQuery =
                    ((SubSelectStatementProxy)((CustomMenuItem)Sender).Data).SubQuery;
        }

        internal void OnEditPropsEvent(Object sender, EventArgs e)
        {
            EditProps(FormStartPosition.CenterParent);
        }

        internal virtual void RemoveEvent(Object sender, EventArgs e)
        {
            // Dispose also removes this object from its owner's Children.
            Dispose();
        }

        protected virtual void GetASTChildren(ArrayList l)
        {
        }

        /// <summary>
        /// Collects in pre-order: this object's AST nodes, then each child's subtree.
        /// </summary>
        protected void GetASTChildrenForSubtree(ArrayList l)
        {
            GetASTChildren(l);
            foreach (ControlOwner child in Children)
                child.GetASTChildrenForSubtree(l);
        }

        protected virtual bool NotifyDatasourceDestroyingInternal(DataSource ADatasource) { return false; }

        /// <summary>
        /// Runs inside one update so all resulting notifications are handled once at the end;
        /// returns only this object's own result.
        /// </summary>
        public bool NotifyDatasourceDestroying(DataSource ADatasource)
        {
            BeginUpdate();
            bool res;
            try
            {
                res = NotifyDatasourceDestroyingInternal(ADatasource);
                if (!res)
                {
                    // Asked only when this object did not handle the data source; children
                    // reporting true are disposed, and the loop runs backwards because disposal
                    // removes them from Children.
                    for (int i = Children.Count - 1; i >= 0; i--)
                        if (Children[i].NotifyDatasourceDestroying(ADatasource))
                            Children[i].Dispose();
                }
            }
            finally
            {
                EndUpdate();
            }
            return res;
        }

        public bool IsDestroyingControls()
        {
            return this.fDestroyingControls;
        }

        public virtual void CreateControls()
        {
            if (!ControlsCreated)
                DoCreateControls();
        }

        public virtual void DestroyControls()
        {
            if (ControlsCreated)
                DoDestroyControls();
        }

        /// <summary>
        /// Only the outermost call climbs the update tree; calls must be paired with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            fUserSQLUpdating++;
            if (fUserSQLUpdating == 1)
                BeginUpdateParent();
        }

        public void EndUpdate()
        {
            fUserSQLUpdating--;
            if (fUserSQLUpdating == 0)
                EndUpdateParent();
        }

        public void NotifySQLUpdated()
        {
            // When no update is running, the method opens its own, so the flag is handled at once
            // by the closing EndUpdate.
            bool BeginEndUpdate = !IsUpdating;
            if (BeginEndUpdate)
                BeginUpdate();
            try
            {
                fSQLUpdated = true;
                // Flags every object up the UpdateParent chain, so each one's callbacks run when
                // its depth unwinds.
                if (UpdateParent != null)
                    UpdateParent.NotifySQLUpdated();
            }
            finally
            {
                if (BeginEndUpdate)
                    EndUpdate();
            }
        }


        public virtual void EditProps(FormStartPosition Position)
        {
            BasePropertiesForm f;

            // The syntax provider chooses the form type; when it returns null no form is shown.
            Type EditPropsFormClass =
                this.QueryBuilder.SyntaxProvider.GetEditPropsFormClass(this);

            if (EditPropsFormClass != null)
            {
                f = (BasePropertiesForm)Activator.CreateInstance(EditPropsFormClass);

                try
                {
                    f.StartPosition = Position;
                    BeginUpdate();
                    try
                    {
                        // The change is announced only when Edit returns true; the surrounding
                        // update defers the callbacks until EndUpdate.
                        if (f.Edit(this, this.QueryBuilder.SyntaxProvider))
                            NotifySQLUpdated();
                    }
                    finally
                    {
                        EndUpdate();
                    }
                }
                finally
                {
                    // Closed in finally, also when editing throws.
                    f.Close();
                }
            }
        }


        public virtual ContextMenuStrip GetPopupMenu()
        {
            return null;
        }


        /// <summary>
        /// Only a ControlOwner can serve as update parent; any other component gives null.
        /// </summary>
        protected ControlOwner InitUpdatingParentFromOwner(Component AOwner)
        {
            if (AOwner is ControlOwner)
                return (ControlOwner)AOwner;
            else
                return null;
        }

        /// <summary>
        /// Walks the Owner chain from the candidate until it reaches this object's Owner or a
        /// non-ControlOwner; true when Owner was reached, including when the candidate is Owner
        /// itself.
        /// </summary>
        private bool IsUpdateParentUnderOwnerControl(ControlOwner AUpdateParent)
        {
            Component obj = AUpdateParent;
            while ((obj != Owner) && (obj is ControlOwner))
                obj = ((ControlOwner)obj).Owner;

            return obj == Owner;
        }

        private void SetUpdateParent(ControlOwner Value)
        {
            if (fUpdateParent != Value)
            {
                // Unregistered before the counters move, so propagation from the old parent no
                // longer reaches this object.
                if (fUpdateParent != null)
                    fUpdateParent.UnregisterUpdateChild(this);

                ControlOwner OldValue, NewValue;

                OldValue = fUpdateParent;
                NewValue = Value;

                // For each pending begin request, the new parent is begun before the old one is
                // ended, so a batch spanning both is not closed in between.
                for (int i = 0; i < fParentSQLUpdating; i++)
                {
                    if (NewValue != null)
                        NewValue.BeginUpdateParent();
                    if (OldValue != null)
                        OldValue.EndUpdateParent();
                }
                // Catch-up, for example from depth 0 to a new parent whose fChildUpdating is 2:
                // BeginUpdateInternal runs twice, so the parent's later EndUpdateInternal calls
                // bring this object back to 0.
                if (NewValue != null)
                    for (int i = fSQLUpdating; i < NewValue.fChildUpdating; i++)
                        BeginUpdateInternal();
                // Runs EndUpdateInternal once per step from the current depth up to the old
                // parent's fChildUpdating.
                if (OldValue != null)
                    for (int i = fSQLUpdating; i < OldValue.fChildUpdating; i++)
                        EndUpdateInternal();

                fUpdateParent = Value;
                // Registered last, so the catch-up above is the only depth change this object
                // receives.
                if (fUpdateParent != null)
                    fUpdateParent.RegisterUpdateChild(this);
            }
        }

        /// <summary>
        /// Like NotifySQLUpdated, but first flags every update descendant recursively before
        /// notifying upward.
        /// </summary>
        public void NotifySQLUpdatedRecursive()
        {
            bool BeginEndUpdate = !IsUpdating;
            if (BeginEndUpdate)
                BeginUpdate();
            try
            {
                fSQLUpdated = true;
                for (int i = 0; i < fUpdateChildren.Count; i++)
                    ((ControlOwner)fUpdateChildren[i]).NotifySQLUpdatedRecursive();
                if (UpdateParent != null)
                    UpdateParent.NotifySQLUpdated();
            }
            finally
            {
                if (BeginEndUpdate)
                    EndUpdate();
            }
        }

        /// <summary>
        /// The base version only forwards to the ownership parent; with no owner it adds nothing.
        /// </summary>
        public virtual void GatherPrepareAndFixupContext(ArrayList ACTEList, ArrayList AFromSourceList, Boolean AInclParentQueryFromSources)
        {
            if (fAcOwner != null)
                ((ControlOwner)fAcOwner).GatherPrepareAndFixupContext(ACTEList, AFromSourceList, AInclParentQueryFromSources);
        }


        /// <summary>
        /// The base version only forwards the change down the ownership tree.
        /// </summary>
        internal virtual void LanguageChanged()
        {
            foreach (ControlOwner child in Children)
                child.LanguageChanged();
        }
	}
}
