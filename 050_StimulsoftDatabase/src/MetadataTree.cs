using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
public class MetadataTree : CustomTreeView
{
    #region Struct

    /// <summary>
    /// Settings for loading one object class (tables, views or procedures) into the tree: which
    /// class to match, the group node caption, whether user and system objects are shown, and the
    /// image index used for each kind of node.
    /// </summary>
    private struct Parameters
    {
        public Type MetadataObjectsClass;
        public string GroupName;
        public bool ShowUserObjects;
        public bool ShowSystemObjects;
        public int DatabaseIndex;
        public int SchemaIndex;
        public int TypeIndex;
        public int UserObjectIndex;
        public int SystemObjectIndex;
        
        public Parameters(Type AMetadataObjectsClass, string AGroupName, 
            bool AShowUserObjects, bool AShowSystemObjects, 
            int ADatabaseIndex, int ASchemaIndex, int ATypeIndex,
            int AUserObjectIndex, int ASystemObjectIndex) 
        {
            this.MetadataObjectsClass = AMetadataObjectsClass;
            this.GroupName = AGroupName;
            this.ShowUserObjects = AShowUserObjects;
            this.ShowSystemObjects = AShowSystemObjects;

            this.DatabaseIndex = ADatabaseIndex;
            this.SchemaIndex = ASchemaIndex;
            this.TypeIndex = ATypeIndex;

            this.UserObjectIndex = AUserObjectIndex;
            this.SystemObjectIndex = ASystemObjectIndex;
        }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Replacing the container through the property moves the update subscription, so only the
    /// current container notifies this tree.
    /// </summary>
    private MetadataContainer fMetadataContainer;
    private EventHandler fUpdateEventHandler;
    /// <summary>
    /// Drag start area around the mouse-down point; Rectangle.Empty means no drag may start.
    /// </summary>
    private Rectangle fDragBoxFromMouseDown;

    #endregion

    #region Properties
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal MetadataContainer MetadataContainer
    {
        get { return fMetadataContainer; }
        set { SetMetadataContainer(value); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The container update handler is cached in one delegate so that the same instance can be
    /// unregistered later in Dispose and in SetMetadataContainer.
    /// </summary>
    public MetadataTree(QueryBuilder qb)
        : base(qb)
    {
        fUpdateEventHandler = this.MetadataContainerUpdated;
        this.QueryBuilder.MetadataTreeOptions.RegisterUpdateNotification(this.MetadataTreeOptions_Update);
        base.ShowNodeToolTips = true;
    }

    void MetadataTreeOptions_Update(object sender, EventArgs e)
    {
        this.ReloadNodes(true);
    }

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes from the container so that a disposed tree is no longer reloaded by its
        // updates.
        if (fUpdateEventHandler != null)
        {
            if (this.MetadataContainer != null)
            {
                this.MetadataContainer.UnregisterUpdateNotification(fUpdateEventHandler);
            }
        
            fUpdateEventHandler = null;
        }

        base.Dispose(disposing);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Get the node under the mouse cursor.
        base.SelectedNode = base.GetNodeAt(e.X, e.Y);

        if (base.SelectedNode != null)
        {
            // Create a size that the mouse can wiggle in, using the system drag size.
            Size dragSize = SystemInformation.DragSize;

            //Create a rectangle using the DragSize, with the mouse position being at the center of the rectangle.
            this.fDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
        }
        else
        {
            //Reset the rectangle if the mouse is not over a node.
            this.fDragBoxFromMouseDown = Rectangle.Empty;
        }

        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        //Reset the drag rectangle when the mouse button is raised.
        this.fDragBoxFromMouseDown = Rectangle.Empty;
        base.OnMouseUp(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // A drag starts only when the left button is held and the cursor has left the area
        // recorded on mouse-down. Moving slightly inside that area keeps it a click.
        if (base.SelectedNode != null)
        {
            // This checks to see if the mouse has wiggled out of the allowed area.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && this.fDragBoxFromMouseDown != Rectangle.Empty
                && !this.fDragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // The TreeNode itself is the drag payload; drop targets read the MetadataObject
                // from its Tag.
                base.DoDragDrop(base.SelectedNode, DragDropEffects.Copy);
            }
        }
        base.OnMouseMove(e);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        // The tree is only a drag source, so it refuses drops, including a node dragged back onto
        // it.
        drgevent.Effect = DragDropEffects.None;
        base.OnDragOver(drgevent);
    }

    private void SetMetadataContainer(MetadataContainer AMetadataContainer)
    {
        if (fMetadataContainer != null)
        {
            fMetadataContainer.UnregisterUpdateNotification(fUpdateEventHandler);
        }

        fMetadataContainer = AMetadataContainer;
        // A null value here throws; the container must be non-null when assigned.
        fMetadataContainer.RegisterUpdateNotification(fUpdateEventHandler);
    }

    private void MetadataContainerUpdated(object sender, EventArgs e)
    {
        // Container updates can arrive while the control is being torn down; reloading then would
        // touch a dying control.
        if (base.Disposing == false)
        {
            ReloadNodes(false);
        }
    }

    protected override void OnDoubleClick(EventArgs e)
    {
        // Only leaf nodes with a Tag are metadata objects, and a subquery must be active to
        // receive them. The last check requires the mouse to still be over the selected node, so a
        // double-click on empty space or an expand glyph next to it adds nothing.
        if (base.SelectedNode != null
            && base.SelectedNode.Nodes.Count == 0
            && base.SelectedNode.Tag != null
            && this.QueryBuilder.ActiveSubQuery != null
            && this.QueryBuilder.ActiveSubQuery.ActiveUnionSubquery != null
            && base.GetNodeAt(base.PointToClient(Control.MousePosition)) == base.SelectedNode)
        {
			this.AddMetadataObjectFromNode(base.SelectedNode);
        }
        
        base.OnDoubleClick(e);
    }

    /// <summary>
    /// Returns the child of AWhere, or a root node when AWhere is null, that has this caption.
    /// Group nodes (null AObject) are reused when an untagged node with the same text already
    /// exists, so many objects share one Database/Schema/Type node. Object nodes (non-null AObject)
    /// are always added as new nodes, so objects with the same name get separate entries.
    /// </summary>
    private TreeNode GetItemWithName(TreeNode AWhere, string AName, int AImageIndex, object AObject)
    {
        TreeNode node;

        if (AObject == null)
        {
            if (AWhere != null)
            {
                node = AWhere.FirstNode;
            }
            else if (base.Nodes.Count > 0)
            {
                node = base.Nodes[0];

            }
            else
            {
                node = null;
            }

            for (; node != null; node = node.NextNode)
            {
                // Tagged nodes are objects, not groups, so a group never merges with an object of
                // the same caption.
                if (node.Tag == null && node.Text == AName)
                {
                    node.Tag = AObject;
                    node.ImageIndex = AImageIndex;
                    node.SelectedImageIndex = AImageIndex;
                    return node;
                }
            }
        }

        if (AWhere != null)
        {
            node = AWhere.Nodes.Add(AName);
        }
        else
        {
            node = base.Nodes.Add(AName);
        }

        node.Tag = AObject;
        node.ImageIndex = AImageIndex;
        node.SelectedImageIndex = AImageIndex;
        return node;
    }

    private TreeNode CreateOrAddDatabaseNode(TreeNode AParent, MetadataObject AObject, Parameters p)
    {
        TreeNode node;
        string name;

        if (Helpers.IsQualifiedNameEmpty(AObject.Database))
        {
            // Objects without a database are collected under one localized placeholder node.
            name = StiLocalization.Get("QueryBuilder", "Database");
        }
        else
        {
            name = AObject.DatabaseStrNotQuoted;
        }

        node = GetItemWithName(AParent, name, p.DatabaseIndex, null);

        return node;
    }

    private TreeNode CreateOrAddSchemaNode(TreeNode AParent, MetadataObject AObject, Parameters p)
    {
        TreeNode node;

        if (AObject.Schema.IsEmpty() == false)
        {
            node = GetItemWithName(AParent, AObject.SchemaStrNotQuoted, p.SchemaIndex, null);
        }
        else
        {
            // treat "no schema" as "root" node
            node = AParent;
        }

        return node;
    }

    private TreeNode CreateOrAddTypeNode(TreeNode AParent, Parameters p)
    {
        TreeNode node;

        node = GetItemWithName(AParent, p.GroupName, p.TypeIndex, null);
        
        return node;
    }

    /// <summary>
    /// Loads all databases/types/schemas for the given actions in the given order
    /// Each successful node creation corresponds to entering a new group/node (assuming subgroups,etc.)
    /// Call returns a node corresponding to the deepest node in the call chain
    /// i.e. if the node chain consists of Database > Schema> Typechildren, a reference to the type node is returned
    /// If no schema is specified in the MetadataObject, the parent node is used instead of a schema node
    /// </summary>
    /// <param name="AObject">The MetadataObject to sort into the respective nodes</param>
    /// <param name="AActions">A list of loads corresponding to an ordered list of nodes, CreateNodeAction.Database would load Databases, Type->Types, etc.</param>
    /// <param name="p">The params for group names, priority inside the group, sorted type</param>
    /// <returns>A node corresponding to the node deepest in the loading chain</returns>
    private TreeNode LoadNodes(MetadataObject AObject, CreateNodeAction[] AActions, Parameters p)
    {
        // Null stands for the tree root, so an empty action list puts objects directly at the top
        // level.
        TreeNode result = null;

        //child nodes are created after their respective parent (root being null throughout), i.e. from top to bottom
        //first node is the direct child of the root node, and is assined as result to the second loaded node, which will be a child
        //second mode is the direct child of the first node, and is assigned as result to the third loaded node, ...., and so on
        //until the most grand child node i.e. if laod actions is database> schema> type -> grandchild of root node -> child of database node -> child of schema node -> type node 
        //All of these nodes are assigned as resulting in the next node to link to
        //resulting in the most bottom node created in the chain being returned

        for (int i = AActions.GetLowerBound(0); i <= AActions.GetUpperBound(0); i++)
        {
            switch (AActions[i])
            {
                case CreateNodeAction.Database:
                    result = CreateOrAddDatabaseNode(result, AObject, p);
                    break;
                case CreateNodeAction.Schema:
                    result = CreateOrAddSchemaNode(result, AObject, p);
                    break;
                case CreateNodeAction.Type:
                    result = CreateOrAddTypeNode(result, p);
                    break;
                default:
                    break;
            }
        }

        return result;
    }

    private void LoadObjectsOfType(Parameters p)
    {
        MetadataObject o; //metadata object
        TreeNode tn; //Node where the table is loaded

        string name;

        for (int i = 0; i < this.QueryBuilder.MetadataContainer.Count; i++)
        {
            o = this.QueryBuilder.MetadataContainer[i];

            // Matches the exact runtime type, so subclasses of the requested class are not
            // included.
            if ((o.GetType() == p.MetadataObjectsClass)
                && ((o.System == false && p.ShowUserObjects) || (o.System && p.ShowSystemObjects)))
            {
                switch (this.QueryBuilder.MetadataTreeOptions.GroupingType)
                {
                    case ObjectsGroupingType.Database:
                        tn = LoadNodes(o, new[] { CreateNodeAction.Database }, p);
                        // When the grouping has no Type level, the name includes prefixes that the
                        // enclosing groups do not already show; groupings with a Schema level show
                        // only the bare name.
                        name = o.GetNameAsString(false, true, true, IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping);
                        break;
                    case ObjectsGroupingType.Type:
                        tn = LoadNodes(o, [CreateNodeAction.Type], p);
                        name = o.GetNameAsString(true, true, true, IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping);
                        break;
                    case ObjectsGroupingType.DatabaseType:
                        tn = LoadNodes(o, [CreateNodeAction.Database, CreateNodeAction.Type], p);
                        name = o.GetNameAsString(false, true, true, IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping);
                        break;
                    case ObjectsGroupingType.DatabaseSchema:
                        tn = LoadNodes(o, [CreateNodeAction.Database, CreateNodeAction.Schema], p);
                        name = o.NameStrNotQuoted;
                        break;
                    case ObjectsGroupingType.TypeDatabase:
                        tn = LoadNodes(o, [CreateNodeAction.Type, CreateNodeAction.Database], p);
                        name = o.GetNameAsString(false, true, true, IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping);
                        break;
                    case ObjectsGroupingType.DatabaseSchemaType:
                        tn = LoadNodes(o, [CreateNodeAction.Database, CreateNodeAction.Schema, CreateNodeAction.Type], p);
                        name = o.NameStrNotQuoted;
                        break;
                    case ObjectsGroupingType.DatabaseTypeSchema:
                        tn = LoadNodes(o, [CreateNodeAction.Database, CreateNodeAction.Type, CreateNodeAction.Schema], p);
                        name = o.NameStrNotQuoted;
                        break;
                    case ObjectsGroupingType.TypeDatabaseSchema:
                        tn = LoadNodes(o, [CreateNodeAction.Type, CreateNodeAction.Database, CreateNodeAction.Schema], p);
                        name = o.NameStrNotQuoted;
                        break;
                    default:
                        tn = LoadNodes(o, [], p);
                        name = o.GetNameAsString(true, true, true, IdentQuotation.None, this.QueryBuilder.ObjectPrefixSkipping);
                        break;
                }

                // Group nodes are found by caption, but each object gets its own leaf carrying the
                // object as its Tag, with an image for user or system objects.
                if (!o.System)
                {
                    tn = this.GetItemWithName(tn, name, p.UserObjectIndex, o);
                }
                else
                {
                    tn = this.GetItemWithName(tn, name, p.SystemObjectIndex, o);
                }
            }
        }
    }

    /// <summary>
    /// Depth-first pre-order: each parent is added before its descendants.
    /// </summary>
    private void CollectNodesRecursive(TreeNodeCollection tnc, ref List<TreeNode> nodelist)
    {
        foreach (TreeNode tn in tnc)
        {
            nodelist.Add(tn);
            this.CollectNodesRecursive(tn.Nodes, ref nodelist);
        }
    }

    private void RemoveNodeRecursive(TreeNodeCollection tnc, TreeNode node)
    {
        foreach (TreeNode tn in tnc)
        {
            if (tn != null)
            {
                this.RemoveNodeRecursive(tn.Nodes, node);
            }
        }

        tnc.Remove(node);
    }

    public void ReloadNodes(bool AForceReload)
    {
        // Skips reloading before the handle exists or while disposing. Without the force flag, the
        // tree reloads only when the container reports changed objects.
        if (!this.Disposing && this.IsHandleCreated && (AForceReload || this.MetadataContainer.ObjectsUpdated))
        {
            // Clearing and rebuilding inside BeginUpdate/EndUpdate avoids repainting for each
            // added node.
            this.BeginUpdate();
            base.Nodes.Clear();

            // Tables, views and procedures load in this order, so with type-first grouping the
            // root groups appear as Tables, Views, Procedures.
            this.LoadObjectsOfType(new Parameters(typeof(MetadataTable), "Tables", 
                this.QueryBuilder.MetadataTreeOptions.ShowUserTables, this.QueryBuilder.MetadataTreeOptions.ShowSystemTables,
                this.QueryBuilder.MetadataTreeOptions.DatabaseImageIndex, this.QueryBuilder.MetadataTreeOptions.SchemaImageIndex,
                this.QueryBuilder.MetadataTreeOptions.TablesNodeImageIndex, this.QueryBuilder.MetadataTreeOptions.UserTablesImageIndex, this.QueryBuilder.MetadataTreeOptions.SystemTablesImageIndex));
            
            this.LoadObjectsOfType(new Parameters(typeof(MetadataView), "Views", 
                this.QueryBuilder.MetadataTreeOptions.ShowUserViews, this.QueryBuilder.MetadataTreeOptions.ShowSystemViews,
                this.QueryBuilder.MetadataTreeOptions.DatabaseImageIndex, this.QueryBuilder.MetadataTreeOptions.SchemaImageIndex,
                this.QueryBuilder.MetadataTreeOptions.ViewsNodeImageIndex, this.QueryBuilder.MetadataTreeOptions.UserViewsImageIndex, this.QueryBuilder.MetadataTreeOptions.SystemViewsImageIndex));

            this.LoadObjectsOfType(new Parameters(typeof(MetadataProcedure), "Procedures", 
                this.QueryBuilder.MetadataTreeOptions.ShowUserProcedures, this.QueryBuilder.MetadataTreeOptions.ShowSystemProcedures,
                this.QueryBuilder.MetadataTreeOptions.DatabaseImageIndex, this.QueryBuilder.MetadataTreeOptions.SchemaImageIndex,
                this.QueryBuilder.MetadataTreeOptions.ProceduresNodeImageIndex, this.QueryBuilder.MetadataTreeOptions.UserProceduresImageIndex, this.QueryBuilder.MetadataTreeOptions.SystemProceduresImageIndex));

            base.ExpandAll();

            if (base.Nodes.Count > 0)
            {
                // Scrolls back to the top after ExpandAll, which could leave the view scrolled.
                base.TopNode = base.Nodes[0];
            }

            this.EndUpdate();
        }

    }

    public DataSource AddMetadataObject(MetadataObject AMetadataObject)
    {
        // Adds at the origin; needs an active subquery with an active union subquery, which is not
        // checked here.
        return this.AddMetadataObjectAt(AMetadataObject, new Point(0, 0));
    }

    public DataSource AddMetadataObjectAt(MetadataObject AMetadataObject, Point APoint)
    {
        DataSource ds;
        
        if (AMetadataObject is MetadataProcedure)
        {
            // Stored procedures are added by full name text, with the bare name plus "_" passed as
            // the alias base.
            ds = this.QueryBuilder.ActiveSubQuery.ActiveUnionSubquery.AddStoredProcAt(AMetadataObject.FullNameStr, APoint, AMetadataObject.NameStrNotQuoted + "_");
        }
        else
        {
            ds = this.QueryBuilder.ActiveSubQuery.ActiveUnionSubquery.AddObjectAt(AMetadataObject.FullName, APoint, null);
        }

        // Foreign-key links are added only for object data sources, so joins to tables already in
        // the query appear automatically.
        if (ds is DataSourceObject)
        {
            this.QueryBuilder.ActiveSubQuery.ActiveUnionSubquery.AddFKLinksForObject((DataSourceObject)ds);
        }

        return ds;
    }

    public DataSource AddMetadataObjectFromNode(TreeNode ANode)
    {
        return this.AddMetadataObjectFromNodeAt(ANode, new Point(0, 0));
    }

    public DataSource AddMetadataObjectFromNodeAt(TreeNode ANode, Point APoint)
    {
        if (ANode.Tag != null)
        {
			// The Tag must be a MetadataObject; group nodes have a null Tag and give null.
			return this.AddMetadataObjectAt((MetadataObject)ANode.Tag, APoint);
        }

        return null;
    }

    #endregion
}
