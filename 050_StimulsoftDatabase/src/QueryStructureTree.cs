/*
 * Shows the query builder's query as a tree: the root query, its union parts or nested union
 * groups, each part's selected fields and FROM sources, and its child subqueries, with each node
 * tagged with the model object it shows. UpdateTree rebuilds the whole tree from
 * QueryBuilder.Query. It saves which nodes were expanded and selected, then restores that state,
 * matching old and new nodes by their tag. Selecting a node makes its query, union part or
 * criteria row the builder's active one, and double-clicking opens that object's property editor.
 * The fUpdating counter, raised by BeginUpdate and lowered by EndUpdate, turns those reactions off
 * while the tree is rebuilt or searched.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    public class QueryStructureTree : CustomTreeView
    {
        /// <summary>
        /// Nesting depth of BeginUpdate calls. While it is above zero, selection and double-click
        /// do nothing, so the selections LoadTreeData makes during a rebuild don't change the
        /// builder's active query.
        /// </summary>
        internal int fUpdating;

        public QueryStructureTree(QueryBuilder qb) :
            base(qb)
        {
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (fUpdating == 0)
                if (SelectedNode != null)
                    if (SelectedNode.Tag != null)
                    {
                        // The tag must be a ControlOwner or the cast throws. Tags of types not
                        // listed below leave the builder's state unchanged.
                        ControlOwner obj = (ControlOwner)SelectedNode.Tag;
                        if (obj is SubQuery)
                        {
                            QueryBuilder.ActiveSubQuery = (SubQuery)obj;
                        }
                        else if (obj is UnionSubQuery)
                        {
                            // The second assignment goes through ActiveSubQuery, so the root query
                            // must be made active first. The same two-step order is used in the
                            // branches below.
                            QueryBuilder.ActiveSubQuery = ((UnionSubQuery)obj).RootQuery;
                            QueryBuilder.ActiveSubQuery.ActiveUnionSubquery = (UnionSubQuery)obj;
                        }
                        else if (obj is DataSource)
                        {
                            // A FROM source activates the root query and the union part returned
                            // by its Query.
                            QueryBuilder.ActiveSubQuery = ((DataSource)obj).Query.RootQuery;
                            QueryBuilder.ActiveSubQuery.ActiveUnionSubquery = ((DataSource)obj).Query;
                        }
                        else if (obj is CriteriaItem)
                        {
                            CriteriaItem lCrItem = (CriteriaItem)obj;
                            QueryBuilder.ActiveSubQuery = lCrItem.fList.UnionSubQuery.RootQuery;
                            QueryBuilder.ActiveSubQuery.ActiveUnionSubquery = lCrItem.fList.UnionSubQuery;
                            // Also moves the select list control's current cell to [0, n], where n
                            // is the item's index in its list. For example, the third item gives
                            // [0, 2].
                            QueryBuilder.ActiveSubQuery.ActiveUnionSubquery.SelectList.SelectListControl.CurrentCell = QueryBuilder.ActiveSubQuery.ActiveUnionSubquery.SelectList.SelectListControl[0, lCrItem.fList.IndexOf(lCrItem)];
                        }
                        else if (obj is CriteriaList)
                        {
                            QueryBuilder.ActiveSubQuery = ((CriteriaList)obj).UnionSubQuery.RootQuery;
                            QueryBuilder.ActiveSubQuery.ActiveUnionSubquery = ((CriteriaList)obj).UnionSubQuery;
                        }
                    }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (fUpdating == 0)
                if (SelectedNode != null)
                    if (SelectedNode.Tag != null)
                    {
                        ControlOwner obj = (ControlOwner)SelectedNode.Tag;
                        // Opens the tagged object's property editor centred on the parent form.
                        // This is skipped during updates and for nodes without a tag.
                        obj.EditProps(FormStartPosition.CenterParent);
                    }
        }

        protected ContextMenuStrip GetPopupMenu()
        {
            if ((fUpdating == 0) && (SelectedNode != null))
            {
                _ = SelectedNode.Tag;
                return null;
            }
            return null;
        }

        /// <summary>
        /// Counts nested calls, so the guard stays on until the outermost EndUpdate. These methods
        /// hide the base ones, so calls made through a TreeView-typed reference skip the counter.
        /// </summary>
        public void BeginUpdate()
        {
            fUpdating++;
            base.BeginUpdate();
        }

        public void EndUpdate()
        {
            base.EndUpdate();
            fUpdating--;
        }

        /// <summary>
        /// Searches ANodes and their descendants depth-first for the node tagged with AObject and
        /// returns the first match, or null. A null AObject returns null at once. Each recursive
        /// call raises and lowers the counter again, and the finally block restores it on every
        /// return.
        /// </summary>
        public TreeNode FindTreePosition(ControlOwner AObject, TreeNodeCollection ANodes)
        {
            BeginUpdate();
            try
            {
                if (AObject == null)
                {
                    return null;
                }
                TreeNode fnd = null;
                foreach (TreeNode n in ANodes)
                {
                    if ((ControlOwner)n.Tag == AObject)
                    {
                        return n;
                    }
                    if (n.Nodes.Count > 0)
                    {
                        fnd = FindTreePosition(AObject, n.Nodes);
                        if (fnd != null)
                            return fnd;
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
            return null;
        }

        /// <summary>
        /// Searches depth-first for the node tagged with d.Obj whose text is the unions caption
        /// exactly when d.Unions is set. A query node and its unions node carry the same SubQuery
        /// tag, and only the text tells them apart.
        /// </summary>
        private TreeNode FindNodeForData(TreeNodeCollection nodes, TreeNodeData d)
        {
            TreeNode res = null;
            for (int i = 0; i < nodes.Count && res == null; i++)
            {
                TreeNode n = nodes[i];
                if (n.Tag == d.Obj)
                {
                    if ((!d.Unions && n.Text != QueryBuilder.QueryStructureTreeOptions.UnionsNodeText) ||
                        (d.Unions && n.Text == QueryBuilder.QueryStructureTreeOptions.UnionsNodeText))
                    {
                        res = n;
                        // Ends the loop, because the loop condition requires res to be null.
                        continue;
                    }
                }
                // Reached both for non-matching nodes and for a tag match of the wrong kind, so
                // the search continues into the children.
                res = FindNodeForData(n.Nodes, d);
            }
            return res;
        }

        /// <summary>
        /// Records one TreeNodeData per node in preorder, each node before its children.
        /// </summary>
        private void SaveTreeData(TreeNodeCollection nodes, ArrayList TreeData)
        {
            foreach (TreeNode n in nodes)
            {
                TreeNodeData d = new TreeNodeData();
                // Leaf nodes are stored as expanded, so if the same object has children after the
                // rebuild, they are shown open.
                if (n.Nodes.Count > 0)
                    d.Expanded = n.IsExpanded;
                else
                    d.Expanded = true;
                d.Focused = SelectedNode == n;
                d.Obj = (ControlOwner)(n.Tag);
                d.Unions = n.Text == QueryBuilder.QueryStructureTreeOptions.UnionsNodeText;
                TreeData.Add(d);
                SaveTreeData(n.Nodes, TreeData);
            }
        }

        /// <summary>
        /// For each saved entry whose object still has a node, expands that node if it was saved as
        /// expanded and reselects it if it held the selection. Entries for removed objects are
        /// skipped.
        /// </summary>
        private void LoadTreeData(ArrayList TreeData)
        {
            for (int i = 0; i < TreeData.Count; i++)
            {
                TreeNode n = FindNodeForData(Nodes, (TreeNodeData)TreeData[i]);
                if (n != null)
                {
                    if (((TreeNodeData)TreeData[i]).Expanded)
                        n.Expand();
                    if (((TreeNodeData)TreeData[i]).Focused)
                        SelectedNode = n;
                }
            }
        }

        /// <summary>
        /// A null parent adds the node at the top level. The same image index is used for the
        /// normal and the selected image.
        /// </summary>
        private TreeNode AddNode(TreeNode AParent, string AText, ControlOwner AObject, int AImageIndex)
        {
            TreeNode node;

            if (AParent == null)
                node = Nodes.Add(AText);
            else
                node = AParent.Nodes.Add(AText);

            node.Tag = AObject;
            node.ImageIndex = AImageIndex;
            node.SelectedImageIndex = AImageIndex;
            return node;
        }

        /// <summary>
        /// Nested datasource groups get no node of their own. Their sources are placed directly
        /// under root, each captioned with its SQL.
        /// </summary>
        private void LoadFromGroup(TreeNode root, DatasourceGroup f)
        {
            for (int i = 0; i < f.Count; i++)
            {
                if (f[i] is DatasourceGroup)
                {
                    LoadFromGroup(root, (DatasourceGroup)f[i]);
                }
                else
                {
                    AddNode(root, f[i].ResultSQL, f[i], QueryBuilder.QueryStructureTreeOptions.FromObjImageIndex);
                }
            }
        }

        /// <summary>
        /// Under a union part's node, adds an optional fields node tagged with the select list,
        /// with one child per select item whose Select flag is set. It then adds an optional FROM
        /// node. Each of these is controlled by the tree options.
        /// </summary>
        private void LoadUnionSubQuery(TreeNode n, UnionSubQuery u)
        {
            TreeNode root;
            int i;
            if (QueryBuilder.QueryStructureTreeOptions.ShowFields)
            {
                root = AddNode(n, QueryBuilder.QueryStructureTreeOptions.FieldsNodeText, u.SelectList, QueryBuilder.QueryStructureTreeOptions.FieldsImageIndex);
                for (i = 0; i < u.SelectList.Count; i++)
                    if (u.SelectList[i].Select)
                        AddNode(root, u.SelectList[i].Expression, u.SelectList[i], QueryBuilder.QueryStructureTreeOptions.FieldImageIndex);
                if (QueryBuilder.QueryStructureTreeOptions.ExpandFieldsNodes)
                    root.Expand();
            }
            // A part without a FROM clause gets no FROM node, even when ShowFrom is on.
            if (u.FromClause != null)
            {
                if (QueryBuilder.QueryStructureTreeOptions.ShowFrom)
                {
                    root = AddNode(n, QueryBuilder.QueryStructureTreeOptions.FromNodeText, u.FromClause, QueryBuilder.QueryStructureTreeOptions.FromImageIndex);
                    LoadFromGroup(root, u.FromClause);
                    if (QueryBuilder.QueryStructureTreeOptions.ExpandFromNodes)
                        root.Expand();
                }
            }
        }

        /// <summary>
        /// Adds a node for the group and, under it, one node per member. Nested groups recurse with
        /// the caption "()", and union parts get their SQL text plus their fields and sources.
        /// </summary>
        private void LoadUnionGroup(TreeNode root, UnionGroup g, String ACaption)
        {
            TreeNode n = AddNode(root, ACaption, g, QueryBuilder.QueryStructureTreeOptions.QueriesImageIndex);
            for (int i = 0; i < g.Count; i++)
            {
                if (g.Items[i] is UnionGroup)
                {
                    LoadUnionGroup(n, (UnionGroup)g.Items[i], "()");
                }
                else if (g.Items[i] is UnionSubQuery)
                {
                    UnionSubQuery u = (UnionSubQuery)g.Items[i];
                    TreeNode newn = AddNode(n, u.ResultSQL, u, QueryBuilder.QueryStructureTreeOptions.QueriesImageIndex);
                    LoadUnionSubQuery(newn, u);
                }
            }
        }

        /// <summary>
        /// Builds a query's node and everything under it, recursing into child subqueries, and
        /// returns that node.
        /// </summary>
        private TreeNode LoadQuery(TreeNode root, SubQuery q)
        {
            TreeNode n = AddNode(root, q.Caption, q, QueryBuilder.QueryStructureTreeOptions.QueriesImageIndex);
            // A query whose only member is a union part shows that part's fields and sources
            // directly under it. Any other shape gets an intermediate unions node tagged with the
            // query itself.
            if ((q.Count == 1) && ((q.Items[0]) is UnionSubQuery))
                LoadUnionSubQuery(n, (UnionSubQuery)(q.Items[0]));
            else
                LoadUnionGroup(n, q, QueryBuilder.QueryStructureTreeOptions.UnionsNodeText);
            for (int i = 0; i < q.SubQueryCount; i++)
                LoadQuery(n, (SubQuery)(q.SubQueries[i]));

            if (QueryBuilder.QueryStructureTreeOptions.ExpandQueryNodes)
                n.Expand();
            return n;
        }

        public void UpdateTree()
        {
            // Does nothing while the builder is being disposed, before the control has a window
            // handle, or when the tree is hidden.
            if (QueryBuilder.IsDisposing || !IsHandleCreated || !QueryBuilder.QueryStructureTreeOptions.TreeVisible)
                return;

            ArrayList TreeData = new ArrayList();
            // GetNodeCount(true) counts nodes at every level, which is exactly the number of
            // entries SaveTreeData adds.
            TreeData.Capacity = GetNodeCount(true);

            BeginUpdate();
            try
            {
                // State must be saved before Clear removes the nodes and restored only after the
                // rebuild. The root query node is always expanded, whatever ExpandQueryNodes says.
                SaveTreeData(Nodes, TreeData);
                Nodes.Clear();
                LoadQuery(null, QueryBuilder.Query).Expand();
                LoadTreeData(TreeData);
            }
            finally
            {
                EndUpdate();
            }

        }
    }
}
