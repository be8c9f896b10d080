/*
 * Supplies the shared machinery of every syntax-tree node and column extender: a syntax provider,
 * per-node lists of used database objects and columns, and reflection-driven child discovery.
 * Subclasses report their child-holding fields through GetASTFields, and GetMyChildren reads those
 * fields. Cloning, assigning, provider propagation, statistics and all the recursive walks go
 * through that child list. Cloning builds a new instance of the runtime type through a cached
 * emitted constructor delegate, then deep-copies the fields in Assign. Statistics need
 * PrepareCalcStatisticsRecursive before CalcStatisticsRecursive, because merging assumes every
 * node's lists already exist.
 */
using System;

namespace Stimulsoft.Database
{
    #region Class AstNodeBase

    /// <summary>
    /// Provides a common for AST's nodes and column extenders behavior.
    /// </summary>
    public class AstNodeBase
    {
        /// <summary>
        /// Syntax provider for AST node.
        /// </summary>
        protected BaseSyntaxProvider fSyntaxProvider;

        /// <summary>
        /// Returns a syntax provider for AST node.
        /// </summary>
        public BaseSyntaxProvider SyntaxProvider
        {
            get
            {
                return fSyntaxProvider;
            }
            set
            {
                SetSyntaxProvider(value);
            }
        }

        /// <summary>
        /// Stays null until PrepareCalcStatistics creates it, so reading statistics on an
        /// unprepared node gives null.
        /// </summary>
        protected StatsObjectList fUsedDatabaseObjects;

        public StatsObjectList UsedDatabaseObjects
        {
            get
            {
                return fUsedDatabaseObjects;
            }
        }

        /// <summary>
        /// Contains used column(s).
        /// </summary>
        protected StatsColumnList fUsedDatabaseObjectColumns;

        public StatsColumnList UsedDatabaseObjectColumns
        {
            get
            {
                return fUsedDatabaseObjectColumns;
            }
        }

        /// <summary>
        /// Helps us store parent data when we build SQL command from some ast.
        /// </summary>
        public object Data;

        public AstNodeBase(BaseSyntaxProvider sp)
        {
            fSyntaxProvider = sp;
        }

        /// <summary>
        /// The new provider cascades to the statistics lists and to every direct child. Each
        /// child's setter calls its own SetSyntaxProvider, so the whole subtree below is updated.
        /// </summary>
        protected virtual void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            fSyntaxProvider = Value;
            if (fUsedDatabaseObjects != null) fUsedDatabaseObjects.SyntaxProvider = this.SyntaxProvider;
            if (fUsedDatabaseObjectColumns != null) fUsedDatabaseObjectColumns.SyntaxProvider = this.SyntaxProvider;
            System.Collections.ArrayList l = new System.Collections.ArrayList();
            GetMyChildren(l);
            for (int i = 0; i < l.Count; ++i)
                ((AstNodeBase)l[i]).SyntaxProvider = this.SyntaxProvider;
        }

        public virtual void GetASTFields(AstFieldList l)
        {
        }

        /// <summary>
        /// Creates an instance of type through its constructor that takes one BaseSyntaxProvider;
        /// the type must declare such a constructor, public or not. The first request for a type
        /// emits a small dynamic method calling that constructor and caches it as a delegate in
        /// Helpers.NodeTypesCache. Later requests for the same type call the cached delegate
        /// without any reflection.
        /// </summary>
        public static AstNodeBase MyCtor(Type type, BaseSyntaxProvider sp)
        {
            AstNodeBaseDelegate NodeCtor;

            // check for cached delegate
            if (Helpers.NodeTypesCache.ContainsKey(type))
            {
                NodeCtor = (AstNodeBaseDelegate)Helpers.NodeTypesCache[type];
                return NodeCtor(sp);
            }
            
            // create delegate dynamically

            System.Reflection.Emit.DynamicMethod dm = new System.Reflection.Emit.DynamicMethod(
                "MyCtor",
                type,
                new Type[] { typeof(BaseSyntaxProvider) },
                typeof(AstNodeBase).Module,
                true);

            // Passing true for skipVisibility above lets the emitted code call non-public
            // constructors. The IL loads the provider argument, constructs the object and returns
            // it.
            System.Reflection.Emit.ILGenerator gen = dm.GetILGenerator();
            gen.Emit(System.Reflection.Emit.OpCodes.Nop);
            gen.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            gen.Emit(System.Reflection.Emit.OpCodes.Newobj, type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[]{typeof(BaseSyntaxProvider)}, null));
            gen.Emit(System.Reflection.Emit.OpCodes.Ret);

            NodeCtor = (AstNodeBaseDelegate)dm.CreateDelegate(typeof(AstNodeBaseDelegate));
            Helpers.NodeTypesCache.Add(type, NodeCtor);

            return NodeCtor(sp);
        }

        /// <summary>
        /// Produces a new object of the same runtime type and lets Assign copy the state, so a
        /// subclass only needs to extend Assign for its clones to be complete.
        /// </summary>
        protected virtual AstNodeBase CloneInternal()
        {
            AstNodeBase rn;
            rn = MyCtor(GetType(), SyntaxProvider);
            rn.Assign(this);
            return rn;
        }

        /// <summary>
        /// A null field produces no output and no trailing space.
        /// </summary>
        protected void BuildASTField(AstNode Field, SQLBuilder Builder, SQLBuilderSelectFormat Format, bool WriteSpaceAfter)
        {
            if (Field != null)
            {
                Field.BuildSQL(Builder, Format);

                if (WriteSpaceAfter)
                    Builder.Space(3);
            }
        }

        #region Methods
        /// <summary>
        /// Children are the non-null values of the fields reported by GetASTFields, in that order.
        /// For AstNode this includes the extender.
        /// </summary>
        public virtual void GetMyChildren(System.Collections.ArrayList AList)
        {
            AstFieldList fl = new AstFieldList();
            GetASTFields(fl);
            for (int i = 0; i < fl.Count; ++i)
            {
                AstNodeBase sn = (AstNodeBase)fl.Fields[i].GetValue(this);
                if (sn != null)
                    AList.Add(sn);
            }
        }

        public virtual void PrepareAndFixup(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
        }

        /// <summary>
        /// Creates the lists on first use and then empties them, so results from an earlier pass
        /// don't accumulate.
        /// </summary>
        public void PrepareCalcStatistics()
        {
            if (fUsedDatabaseObjects == null)
                fUsedDatabaseObjects = new StatsObjectList(SyntaxProvider);

            if (fUsedDatabaseObjectColumns == null)
                fUsedDatabaseObjectColumns = new StatsColumnList(SyntaxProvider);

            UsedDatabaseObjects.Clear();
            UsedDatabaseObjectColumns.Clear();
        }

        /// <summary>
        /// Merges each direct child's lists into this node's lists and returns the sum of what
        /// AddObjects and AddColumns report. The lists of this node and of its children must
        /// already exist, which PrepareCalcStatistics ensures.
        /// </summary>
        public virtual int CalcStatistics()
        {
            int result = 0;
            var l = new System.Collections.ArrayList();

            GetMyChildren(l);
            foreach (AstNodeBase n in l)
            {
                result += UsedDatabaseObjects.AddObjects(n.UsedDatabaseObjects);
                result += UsedDatabaseObjectColumns.AddColumns(n.UsedDatabaseObjectColumns);
            }

            return result;
        }

        public virtual void SimplifyTree()
        {
        }

        /// <summary>
        /// Each field holding a SQLSubSelectStatement is replaced by a new AClass instance that
        /// Activator builds from the provider, AParam and that subquery, so AClass needs a
        /// constructor taking those three arguments. Other fields are left as they are.
        /// </summary>
        public virtual void MoveSubQueryInProxy(object AParam, Type AClass)
        {
            var l = new AstFieldList();
            GetASTFields(l);
            for (int i = 0; i < l.Count; ++i)
            {
                AstNodeBase sn = (AstNodeBase)l.Fields[i].GetValue(this);
                if ((sn != null) && (sn is SQLSubSelectStatement))
                {
                   l.Fields[i].SetValue(this, Activator.CreateInstance(AClass, SyntaxProvider, AParam, (SQLSubSelectStatement)sn));
                }
            }
        }

        public virtual void RemoveReferencesToFromSource(SQLFromSource fs)
        {
        }

        public virtual void GetReferencedDatasources(System.Collections.ArrayList l)
        {
        }

        public virtual void GetReferencedColumns(System.Collections.ArrayList l)
        {
        }

        /// <summary>
        /// Deep copy from another node. The provider is stored directly rather than through the
        /// setter, so it is not cascaded to children here. Data is shared by reference. Statistics
        /// lists are created and copied only when the source has at least one of them.
        /// </summary>
        public virtual void Assign(object Source)
        {
            if (Source is AstNodeBase)
            {
                fSyntaxProvider = ((AstNodeBase)Source).SyntaxProvider;
                Data = ((AstNodeBase)Source).Data;
                if ((((AstNodeBase)Source).UsedDatabaseObjects != null) || (((AstNodeBase)Source).UsedDatabaseObjectColumns != null))
                {
                    PrepareCalcStatistics();
                    if (((AstNodeBase)Source).UsedDatabaseObjectColumns != null)
                        fUsedDatabaseObjectColumns.Assign(((AstNodeBase)Source).UsedDatabaseObjectColumns);
                    if (((AstNodeBase)Source).UsedDatabaseObjects != null)
                        fUsedDatabaseObjects.Assign(((AstNodeBase)Source).UsedDatabaseObjects);
                }
                // Fields are matched by position in the two GetASTFields lists and copied only
                // when both entries come from the same declaring class. Each copied child is
                // cloned, and every unmatched field of this node is set to null. For example, if
                // this node reports three fields and the source only two, the third is cleared.
                AstFieldList myFields = new AstFieldList();
                GetASTFields(myFields);
                AstFieldList theirFields = new AstFieldList();
                ((AstNodeBase)Source).GetASTFields(theirFields);
                for (int i = 0; i < myFields.Count; ++i)
                {
                    if ((i < theirFields.Count) && (theirFields.Fields[i].DeclaringType == myFields.Fields[i].DeclaringType))
                    {
                        object cloneObj = theirFields.Fields[i].GetValue(Source);
                        if (cloneObj != null)
                            myFields.Fields[i].SetValue(this, ((AstNodeBase)cloneObj).Clone());
                        else
                            myFields.Fields[i].SetValue(this, null);
                    }
                    else
                    {
                        myFields.Fields[i].SetValue(this, null);
                    }
                }
            }
        }

        public virtual object Clone()
        {
            return CloneInternal();
        }

        /// <summary>
        /// Pre-order walk that calls the procedure on each descendant but not on this node itself.
        /// A child is visited, then its whole subtree, before the next child.
        /// </summary>
        public void TraverseASTTreeDepthFirst(AstTraverseProc ATraverseProc)
        {
            var cl = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(cl);
                foreach (AstNodeBase child in cl)
                {
                    ATraverseProc(child);
                    child.TraverseASTTreeDepthFirst(ATraverseProc);
                }
            }
            finally
            {
                cl.Clear();
            }
        }

        /// <summary>
        /// Visits all direct children first, then walks each child's subtree depth-first, so only
        /// the top level is handled level by level.
        /// </summary>
        public void TraverseASTTreeSiblingFirst(AstTraverseProc ATraverseProc)
        {
            var cl = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(cl);
                for (int i = 0; i < cl.Count; ++i)
                {
                    ATraverseProc((AstNodeBase)cl[i]);
                }

                for (int i = 0; i < cl.Count; ++i)
                {
                    ((AstNodeBase)cl[i]).TraverseASTTreeDepthFirst(ATraverseProc);
                }
            }
            finally
            {
                cl.Clear();
            }
        }

        /// <summary>
        /// Appends all descendants to AList. A node's direct children are added together before any
        /// of their own children.
        /// </summary>
        public void GetMyChildrenRecursive(ref System.Collections.ArrayList AList)
        {
            var l = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l);
                for (int i = 0; i < l.Count; ++i)
                {
                    AList.Add(l[i]);
                }

                for (int i = 0; i < l.Count; ++i)
                {
                    ((AstNodeBase)l[i]).GetMyChildrenRecursive(ref AList);
                }
            }
            finally
            {
                l.Clear();
            }
        }

        /// <summary>
        /// Post-order: children are fixed up before this node, so a node's own PrepareAndFixup sees
        /// children that are already prepared.
        /// </summary>
        public virtual void PrepareAndFixupRecursive(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            var l = new System.Collections.ArrayList();
            GetMyChildren(l);
            for (int i = 0; i < l.Count; ++i)
                ((AstNodeBase)l[i]).PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);


            PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
        }

        /// <summary>
        /// Calls SimplifyTree on the direct children of this node.
        /// </summary>
        public void SimplifyTreeRecursive()
        {
            var l = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l);
                for (int i = 0; i < l.Count; ++i)
                    ((AstNodeBase)l[i]).SimplifyTree();
            }
            finally
            {
                l.Clear();
            }
        }

        /// <summary>
        /// The replacement happens on this node before its children are collected, so the recursion
        /// descends into the newly created proxy nodes.
        /// </summary>
        public void MoveSubQueryInProxyRecursive(object AParam, Type AClass)
        {
            MoveSubQueryInProxy(AParam, AClass);
            var l = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l);
                for (int i = 0; i < l.Count; ++i)
                    ((AstNodeBase)l[i]).MoveSubQueryInProxyRecursive(AParam, AClass);
            }
            finally
            {
                l.Clear();
            }
        }

        /// <summary>
        /// Pre-order: this node drops its references to fs, then each child in turn does the same.
        /// </summary>
        public void RemoveReferencesToFromSourceRecursive(SQLFromSource fs)
        {
            RemoveReferencesToFromSource(fs);
            var l = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l);
                for (int i = 0; i < l.Count; ++i)
                    ((AstNodeBase)l[i]).RemoveReferencesToFromSourceRecursive(fs);
            }
            finally
            {
                l.Clear();
            }
        }

        /// <summary>
        /// Pre-order collection into the single list l shared by the whole walk; nothing here
        /// filters duplicates.
        /// </summary>
        public void GetReferencedDatasourcesRecursive(System.Collections.ArrayList l)
        {
            GetReferencedDatasources(l);
            var l2 = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l2);
                for (int i = 0; i < l2.Count; ++i)
                    ((AstNodeBase)l2[i]).GetReferencedDatasourcesRecursive(l);
            }
            finally
            {
                l2.Clear();
            }
        }

        public void GetReferencedColumnsRecursive(System.Collections.ArrayList l)
        {
            GetReferencedColumns(l);
            var l2 = new System.Collections.ArrayList();
            try
            {
                GetMyChildren(l2);
                foreach (AstNodeBase n in l2)
                    n.GetReferencedColumnsRecursive(l);
            }
            finally
            {
                l2.Clear();
            }
        }

        /// <summary>
        /// Run this before CalcStatisticsRecursive so that every node in the subtree has empty
        /// statistics lists.
        /// </summary>
        public void PrepareCalcStatisticsRecursive()
        {
            var l = new System.Collections.ArrayList();

            this.PrepareCalcStatistics();

            GetMyChildren(l);

            for (int i = 0; i < l.Count; ++i)
                ((AstNodeBase)l[i]).PrepareCalcStatisticsRecursive();
        }

        /// <summary>
        /// Children are processed first, so by the time this node merges their lists they already
        /// include everything from below. The returned count adds the children's results to this
        /// node's own merge count.
        /// </summary>
        public virtual int CalcStatisticsRecursive()
        {
            int result = 0;

            var l = new System.Collections.ArrayList();

            try
            {
                GetMyChildren(l);
                foreach (AstNodeBase n in l)
                {
                    result += n.CalcStatisticsRecursive();
                }
            }
            finally
            {
                l.Clear();
            }

            result += CalcStatistics();

            return result;
        }

        protected virtual void RestoreColumnPrefix()
        {
        }

        /// <summary>
        /// Pre-order: this node restores its prefix before its children do.
        /// </summary>
        public void RestoreColumnPrefixRecursive()
        {
            var l = new System.Collections.ArrayList();
            RestoreColumnPrefix();

            try
            {
                GetMyChildren(l);
                foreach (AstNodeBase n in l)
                    n.RestoreColumnPrefixRecursive();
            }
            finally
            {
                l.Clear();
            }
        }
        #endregion
    }
    #endregion
}
