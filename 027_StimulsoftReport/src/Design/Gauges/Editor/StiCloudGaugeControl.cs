/*
 * Edits the structure of one gauge as a tree: the root node is the gauge, below it sit its scales,
 * then each scale's elements, then the leaf items of some elements (ranges, custom tick values,
 * bar range infos, state indicator filters), and every node's Tag holds the model object it shows.
 * Selecting a node pushes that Tag into the shared property grid and enables the toolbar buttons
 * that fit it. Add, remove and move handlers change the gauge's collections directly and then call
 * Build, which recreates the whole tree, restores the selection by object reference and repaints
 * the gauge panel. The two add menus (toolbar drop-down and tree context menu) are filled on first
 * open, and their enabled state is recomputed from the selection, guarded by flags that each
 * selection change resets.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Primitives;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Gauge.Design;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design.Gauges.Editor
{
	/// <summary>
	/// The control holds no gauge of its own: the gauge, its preview panel and the property grid
	/// all belong to the form passed to the constructor, so every edit made here changes that
	/// form's gauge in place.
	/// </summary>
	[ToolboxItem(false)]
    public class StiCloudGaugeControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The gauge being edited; every tree node's Tag is this object or an object reachable from
        /// it, and Build reads it from scratch on every call.
        /// </summary>
        private StiGauge gauge;
        
        /// <summary>
        /// Set at the start of Build to the Tag of the node that was selected, so the rebuilt tree
        /// can select the same model object again; reset to null at the end of Build.
        /// </summary>
        private object lastSelectedObject;
        /// <summary>
        /// Set during Build by whichever builder meets lastSelectedObject; Build selects it when
        /// the rebuild ends and then clears it, so it never outlives one rebuild.
        /// </summary>
        private TreeNode selectedNode;

        /// <summary>
        /// Taken from the owning form; it always shows the Tag of the selected tree node, or
        /// nothing when no node is selected.
        /// </summary>
        private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid propertyGrid;
        /// <summary>
        /// The gauge preview; Build invalidates it after each rebuild so the drawing follows
        /// structural changes.
        /// </summary>
        internal StiGaugePanel gaugePanel;

        /// <summary>
        /// The mi items make up the toolbar's "Add New Item" drop-down; none of them exists until
        /// CreateMenu runs on the first opening of that drop-down.
        /// </summary>
        private ButtonItem miAddRadialScale;
        private ButtonItem miAddLinearScale;
        private ButtonItem miAddRadialTickMarkMajor;
        private ButtonItem miAddRadialTickMarkMinor;
        private ButtonItem miAddRadialTickMarkCustom;
        private ButtonItem miAddRadialTickLabelMajor;
        private ButtonItem miAddRadialTickLabelMinor;
        private ButtonItem miAddRadialTickLabelCustom;
        private ButtonItem miAddRadialRangeList;
        private ButtonItem miAddRadialBar;
        private ButtonItem miAddRadialMarker;
        private ButtonItem miAddNeedle;
        private ButtonItem miAddLinearTickMarkMajor;
        private ButtonItem miAddLinearTickMarkMinor;
        private ButtonItem miAddLinearTickMarkCustom;
        private ButtonItem miAddLinearTickLabelMajor;
        private ButtonItem miAddLinearTickLabelMinor;
        private ButtonItem miAddLinearTickLabelCustom;
        private ButtonItem miAddLinearRangeList;
        private ButtonItem miAddLinearBar;
        private ButtonItem miAddLinearMarker;
        private ButtonItem miAddLinearStateIndicator;
        private ButtonItem miAddRadialRange;
        private ButtonItem miAddLinearRange;
        private ButtonItem miAddTickCustomValue;
        private ButtonItem miAddStateIndicatorFilter;
        private ButtonItem miAddBarRangeList;
        /// <summary>
        /// The ci items mirror the mi items for the tree's context menu; they are created by
        /// CreateContextMenu the first time ciRoot opens with no sub-items.
        /// </summary>
        private ButtonItem ciAddRadialScale;
        private ButtonItem ciAddRadialTickMarkMajor;
        private ButtonItem ciAddRadialTickMarkMinor;
        private ButtonItem ciAddRadialTickMarkCustom;
        private ButtonItem ciAddRadialTickLabelMajor;
        private ButtonItem ciAddRadialTickLabelMinor;
        private ButtonItem ciAddRadialTickLabelCustom;
        private ButtonItem ciAddRadialRangeList;
        private ButtonItem ciAddRadialBar;
        private ButtonItem ciAddRadialMarker;
        private ButtonItem ciAddNeedle;
        private ButtonItem ciAddRadialStateIndicator;
        private ButtonItem ciGroupRadialScale;
        private ButtonItem ciGroupLinearScale;
        private ButtonItem ciAddTickCustomValue;
        private ButtonItem ciAddStateIndicatorFilter;
        private ButtonItem ciAddBarRangeList;
        private ButtonItem ciAddLinearScale;
        private ButtonItem ciAddLinearTickMarkMajor;
        private ButtonItem ciAddLinearTickMarkMinor;
        private ButtonItem ciAddLinearTickMarkCustom;
        private ButtonItem ciAddLinearTickLabelMajor;
        private ButtonItem ciAddLinearTickLabelMinor;
        private ButtonItem ciAddLinearTickLabelCustom;
        private ButtonItem ciAddLinearRangeList;
        private ButtonItem ciAddLinearBar;
        private ButtonItem ciAddLinearMarker;
        private ButtonItem ciAddLinearStateIndicator;
        private ButtonItem ciAddRadialRange;
        private ButtonItem ciAddLinearRange;
        /// <summary>
        /// Container for the designer-created components such as ilButtons; disposed along with the
        /// control in Dispose.
        /// </summary>
        private IContainer components;
        private Bar stiToolBar1;
        /// <summary>
        /// Toolbar drop-down for adding items; it starts with only the miEmpty placeholder, is
        /// enabled whenever a tree node is selected, and receives its real sub-items from
        /// CreateMenu.
        /// </summary>
        private ButtonItem miAddNewItem;
        private ButtonItem btRemoveItem;
        private ButtonItem btMoveUp;
        private ButtonItem btMoveDown;
        private ButtonItem miGroupRadialScale;
        private ButtonItem miGroupLinearScale;
        private ButtonItem miAddRadialStateIndicator;
        /// <summary>
        /// The structure tree; each node's Tag is the model object it stands for, and the root
        /// node's Tag is the gauge itself.
        /// </summary>
        private TreeView tvGauge;
        /// <summary>
        /// Placeholder sub-item that keeps the drop-down openable before CreateMenu runs;
        /// CreateMenu removes it and sets this field to null.
        /// </summary>
        private LabelItem miEmpty;
        /// <summary>
        /// Tree and toolbar icons; the image indexes used in Build refer to positions in this list,
        /// and DoScaling copies it in the same order.
        /// </summary>
        private ImageList ilButtons;
        private StiGroupLine toolBarPanel;
        private StiGroupLine stiGroupLine1;
        private ContextMenuBar contextMenuBar1;
        /// <summary>
        /// Root of the tree's context menu; it has no sub-items until CreateContextMenu runs on its
        /// first opening.
        /// </summary>
        private ButtonItem ciRoot;

        /// <summary>
        /// Dirty flags, one per add menu: each selection change sets both to true, and
        /// SetVisibleItems clears the one it serves so the menu's enabled state is worked out only
        /// once per selection.
        /// </summary>
        private bool updateContextMenu = true;
        private bool updateMenu = true;

        /// <summary>
        /// The set of flags CheckState computes from the selected node and SetVisibleItems turns
        /// into the Enabled state of the add-menu items.
        /// </summary>
        private class stateHelper
        {
            /// <summary>
            /// Scale flags enable the element items of that scale type; range flags enable the
            /// range item of that type.
            /// </summary>
            public bool linearScaleVisible = false;
            public bool radialScaleVisible = false;
            public bool linearRangeVisible = false;
            public bool radialRangeVisible = false;
            /// <summary>
            /// These three enable the items that add a custom tick value, a bar range info and a
            /// state indicator filter.
            /// </summary>
            public bool tickCustomValueVisible = false;
            public bool scaleRangeListVisible = false;
            public bool stateIndicatorFilterVisible = false;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wires the control to the form's gauge, panel and property grid, fills the tree and
        /// attaches the context menu; only DoScaling runs when the control is hosted by the Visual
        /// Studio designer.
        /// </summary>
        public StiCloudGaugeControl(StiCloudGaugeForm cloudGaugeDesigner)
        {
            InitializeComponent();

            // Inside the Windows Forms designer there is no real form to read a gauge from, so all
            // model wiring is skipped there.
            if (!DesignMode)
            {
                this.gauge = cloudGaugeDesigner.Gauge;
                this.gaugePanel = cloudGaugeDesigner.GaugePanel;

                // Build needs gauge and gaugePanel, so it must run after the two assignments
                // above.
                Localize();
                Build();

                // Attaches ciRoot as the tree's context menu; its items are only created later in
                // CreateContextMenu.
                this.contextMenuBar1.SetContextMenuEx(this.tvGauge, this.ciRoot);

                this.propertyGrid = cloudGaugeDesigner.PropertyGrid;
                // Standard tabs are set and the help area is hidden on the form's property grid,
                // which the control uses from here on.
                this.propertyGrid.SetStandardPropertyTabs();
                this.propertyGrid.HelpVisible = false;
            }

            // Runs outside the DesignMode check, so the tree icons and toolbar images are scaled
            // in the designer as well.
            DoScaling();
        }
        #endregion

        #region Events
        /// <summary>
        /// Keeps the property grid and toolbar in step with the selection: the selected node's Tag
        /// becomes the grid's object, and remove and move are allowed for every node except the
        /// gauge root.
        /// </summary>
        private void tvGauge_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selection changed, so both add menus must recompute which items are enabled the
            // next time they open.
            this.updateContextMenu = true;
            this.updateMenu = true;

            if (this.tvGauge.SelectedNode != null)
            {
                object tag = this.tvGauge.SelectedNode.Tag;
                this.propertyGrid.SelectedObject = tag;

                this.miAddNewItem.Enabled = true;
                // The gauge root can't be removed or reordered, so only adding stays possible for
                // it.
                if (this.tvGauge.SelectedNode.Tag is StiGauge)
                {
                    this.btRemoveItem.Enabled = false;
                    this.btMoveUp.Enabled = false;
                    this.btMoveDown.Enabled = false;
                }
                else
                {
                    this.btRemoveItem.Enabled = true;
                    // Move up and down depend on the item's position among its siblings, which
                    // CheckStateMoveButtons works out.
                    this.CheckStateMoveButtons(tag);
                }
            }
            else
            {
                this.propertyGrid.SelectedObject = null;
                this.miAddNewItem.Enabled = false;
                this.btRemoveItem.Enabled = false;
                this.btMoveUp.Enabled = false;
                this.btMoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// Makes the Delete key act like the remove button on the selected node.
        /// </summary>
        private void tvGauge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Marks the key as consumed before removing, and passes null sender and args
                // because btRemoveItem_Click uses neither.
                e.Handled = true;
                this.btRemoveItem_Click(null, null);
            }
        }

        /// <summary>
        /// Recomputes which add items are enabled for the toolbar drop-down (false selects the
        /// toolbar menu, not the context menu).
        /// </summary>
        private void miAddNewItem_PopupShowing(object sender, EventArgs e)
        {
            this.CheckState(false);
        }

        /// <summary>
        /// Creates the real drop-down items on first opening only.
        /// </summary>
        private void miAddNewItem_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Unsubscribing here means CreateMenu runs once; a second run would remove a real item
            // at index 0 instead of the placeholder.
            this.miAddNewItem.PopupOpen -= miAddNewItem_PopupOpen;
            this.CreateMenu();
        }

        /// <summary>
        /// Removes the selected model object from the collection that owns it, rebuilds the tree
        /// and selects a neighbour; the gauge root is never removed.
        /// </summary>
        private void btRemoveItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvGauge.SelectedNode;

            if (selectedNode != null)
            {
                object tag = selectedNode.Tag;
                if (tag is StiGauge) return;
                
                // Chooses what to select after removal: the previous sibling, or the next one when
                // the removed node is first, or the parent when it has no siblings. With siblings
                // A, B, C, removing A selects B and removing C selects B.
                object nextTag = null;
                if (selectedNode.Parent.Nodes.Count > 1)
                {
                    int index = selectedNode.Parent.Nodes.IndexOf(selectedNode);
                    nextTag = index > 0 ? selectedNode.Parent.Nodes[index - 1].Tag : selectedNode.Parent.Nodes[index + 1].Tag;
                }
                else
                {
                    nextTag = selectedNode.Parent.Tag;
                }

                // The owner is always the parent node's Tag, which is cast to the type whose
                // collection holds the removed object.
                object rootTag = selectedNode.Parent.Tag;
                // Branches are tried in order and the first type that matches picks the owning
                // collection: scale range list, tick custom element, bar, state indicator, and
                // finally the gauge for scales or the scale for elements.
                if (tag is StiRangeBase)
                    (rootTag as StiScaleRangeList).Ranges.Remove(tag as StiRangeBase);

                else if (tag is StiCustomValueBase)
                    (rootTag as IStiTickCustom).Values.Remove(tag as StiCustomValueBase);

                else if (tag is StiIndicatorRangeInfo)
                    (rootTag as StiBarBase).RangeList.Remove(tag as StiIndicatorRangeInfo);

                else if (tag is StiStateIndicatorFilter)
                    (rootTag as StiStateIndicator).Filters.Remove(tag as StiStateIndicatorFilter);

                else if (tag is StiElementBase)
                {
                    // Scales live in the gauge's Scales collection and other elements in their
                    // scale's Items, so the scale test must come first.
                    if (tag is StiScaleBase)
                        (rootTag as StiGauge).Scales.Remove(tag as StiScaleBase);

                    else if (tag is StiGaugeElement)
                        (rootTag as StiScaleBase).Items.Remove(tag as StiGaugeElement);
                }

                // Build cannot restore the removed object, so it selects the root;
                // SelectedNodeByTag then moves the selection to the neighbour chosen above.
                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Nodes, nextTag);
            }
        }

        /// <summary>
        /// Moves the selected object one place earlier in its owning collection; the owner is the
        /// parent node's Tag, picked by the same type order as removal.
        /// </summary>
        private void btMoveUp_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvGauge.SelectedNode;

            if (selectedNode != null)
            {
                object tag = selectedNode.Tag;
                if (tag is StiGauge) return;

                // Every node below the root has a parent, so this lookup is only reached for
                // non-root nodes after the gauge check above.
                object rootTag = selectedNode.Parent.Tag;
                bool moved = false;
                if (tag is StiRangeBase)
                    moved = (rootTag as StiScaleRangeList).Ranges.MoveUp(tag as StiRangeBase);

                else if (tag is StiCustomValueBase)
                    moved = (rootTag as IStiTickCustom).Values.MoveUp(tag as StiCustomValueBase);

                else if (tag is StiIndicatorRangeInfo)
                    moved = (rootTag as StiBarBase).RangeList.MoveUp(tag as StiIndicatorRangeInfo);

                else if (tag is StiStateIndicatorFilter)
                    moved = (rootTag as StiStateIndicator).Filters.MoveUp(tag as StiStateIndicatorFilter);

                else if (tag is StiScaleBase)
                    moved = (rootTag as StiGauge).Scales.MoveUp(tag as StiScaleBase);

                else if (tag is StiGaugeElement)
                    moved = (rootTag as StiScaleBase).Items.MoveUp(tag as StiGaugeElement);

                // MoveUp reports whether anything changed; the tree is rebuilt only then, and
                // Build keeps the moved object selected because it captures the selection first.
                if (moved)
                    this.Build();
            }
        }

        /// <summary>
        /// Mirror of btMoveUp_Click that moves the selected object one place later in its owning
        /// collection.
        /// </summary>
        private void btMoveDown_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = this.tvGauge.SelectedNode;
            if (selectedNode != null)
            {
                object tag = selectedNode.Tag;
                if (tag is StiGauge) return;

                object rootTag = selectedNode.Parent.Tag;
                bool moved = false;

                if (tag is StiRangeBase)
                    moved = (rootTag as StiScaleRangeList).Ranges.MoveDown(tag as StiRangeBase);

                else if (tag is StiCustomValueBase)
                    moved = (rootTag as IStiTickCustom).Values.MoveDown(tag as StiCustomValueBase);

                else if (tag is StiIndicatorRangeInfo)
                    moved = (rootTag as StiBarBase).RangeList.MoveDown(tag as StiIndicatorRangeInfo);

                else if (tag is StiStateIndicatorFilter)
                    moved = (rootTag as StiStateIndicator).Filters.MoveDown(tag as StiStateIndicatorFilter);

                else if (tag is StiScaleBase)
                    moved = (rootTag as StiGauge).Scales.MoveDown(tag as StiScaleBase);

                else if (tag is StiGaugeElement)
                    moved = (rootTag as StiScaleBase).Items.MoveDown(tag as StiGaugeElement);

                // No rebuild when the item is already last and MoveDown reports no change.
                if (moved) this.Build();
            }            
        }

        /// <summary>
        /// Shared click handler of both scale items; the item's Tag holds the scale type to create.
        /// </summary>
        private void AddNewScale_Click(object sender, EventArgs e)
        {
            Type type = (sender as ButtonItem).Tag as Type;
            // StiActivator builds an instance of the Type stored in the menu item's Tag, so one
            // handler serves every scale type.
            StiScaleBase element = StiActivator.CreateObject(type) as StiScaleBase;
            this.AddNewScale(element, type);
        }

        /// <summary>
        /// Shared handler for every element item in both menus; the element type comes from the
        /// clicked item's Tag and the target scale from the selection.
        /// </summary>
        private void AddNewGaugeElement_Click(object sender, EventArgs e)
        {
            Type type = (sender as ButtonItem).Tag as Type;
            StiGaugeElement element = StiActivator.CreateObject(type) as StiGaugeElement;
            this.AddNewGaugeElement(element, type);
        }

        /// <summary>
        /// Handler for the linear and radial range items; the new range is added to the selected
        /// range list or the selection's parent range list.
        /// </summary>
        private void AddNewRange_Click(object sender, EventArgs e)
        {
            Type type = (sender as ButtonItem).Tag as Type;
            StiRangeBase rangeBase = StiActivator.CreateObject(type) as StiRangeBase;
            this.AddNewRange(rangeBase);
        }

        /// <summary>
        /// These three handlers carry no type in their menu item; the type to create is chosen from
        /// the selected node instead.
        /// </summary>
        private void AddNewTickCustomValue_Click(object sender, EventArgs e)
        {
            this.AddNewTickCustomValue();
        }

        private void AddNewBarRangeList_Click(object sender, EventArgs e)
        {
            this.AddNewBarRangeList();
        }

        private void AddNewStateIndicatorFilter_Click(object sender, EventArgs e)
        {
            this.AddNewStateIndicatorFilter();
        }

        /// <summary>
        /// Opens the context menu only over a node, selects that node first so the menu acts on it,
        /// and builds the menu items on first use.
        /// </summary>
        private void ciRoot_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // The cursor position is turned into tree coordinates to find which node was clicked.
            Point screenPos = System.Windows.Forms.Cursor.Position;
            Point locationOnTreeView = this.tvGauge.PointToClient(screenPos);
            TreeNode selectedNode = this.tvGauge.GetNodeAt(locationOnTreeView);

            if (selectedNode == null)
            {
                // Clicking on empty tree space cancels the menu, because every add action needs a
                // selected node.
                e.Cancel = true;
                return;
            }

            // A right click does not select a tree node on its own, so the node under the cursor
            // is selected explicitly; this also refreshes the grid and flags through
            // tvGauge_AfterSelect.
            this.tvGauge.SelectedNode = selectedNode;

            // An empty ciRoot means CreateContextMenu has not run yet.
            if (this.ciRoot.SubItems.Count == 0)
                this.CreateContextMenu();
            
            // true makes SetVisibleItems update the ci items rather than the mi items.
            this.CheckState(true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the remove and move buttons get localized tooltips; menu item texts are fixed
        /// strings set in CreateMenu and CreateContextMenu.
        /// </summary>
        private void Localize()
        {
            this.btRemoveItem.Tooltip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete"));
            this.btMoveUp.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesUp"));
            this.btMoveDown.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesDown"));
        }

        /// <summary>
        /// Recreates the whole tree from the gauge model and restores the selection by object
        /// reference; every add, remove and move path calls it after changing the model.
        /// </summary>
        private void Build()
        {
            // Remembers the selected model object so the builders below can find its new node by
            // reference.
            if (this.tvGauge.SelectedNode != null) this.lastSelectedObject = this.tvGauge.SelectedNode.Tag;

            // Layout is suspended while every node is cleared and recreated.
            this.tvGauge.SuspendLayout();
            this.tvGauge.Nodes.Clear();

            // Image indexes refer to ilButtons; 3 is the gauge icon.
            TreeNode rootNode = new TreeNode(this.gauge.Name, 3, 3);
            rootNode.Tag = this.gauge;

            foreach (StiScaleBase scale in this.gauge.Scales)
            {
                TreeNode scaleNode = null;

                // Any scale that is not linear is handled as radial.
                if (scale is StiLinearScale)
                {
                    scaleNode = new TreeNode("LinearScale", 4, 4);
                    this.BuildLinearScale(scale as StiLinearScale, scaleNode);
                }
                else
                {
                    scaleNode = new TreeNode("RadialScale", 5, 5);
                    this.BuildRadialScale(scale as StiRadialScale, scaleNode);
                }

                scaleNode.Tag = scale;
                rootNode.Nodes.Add(scaleNode);

                // A selected scale is matched here; deeper objects are matched inside the builder
                // methods.
                if (this.lastSelectedObject == scale) this.selectedNode = scaleNode;
            }

            this.tvGauge.Nodes.Add(rootNode);
            // The tree is fully expanded so every element and leaf item is visible after each
            // rebuild.
            this.tvGauge.ExpandAll();
            // Falls back to the root gauge node when the previously selected object is no longer
            // in the model, as after a removal.
            this.tvGauge.SelectedNode = this.selectedNode ?? this.tvGauge.Nodes[0];
            
            this.tvGauge.ResumeLayout(false);
            // Repaints the gauge preview so structural changes show at once.
            this.gaugePanel.Invalidate();

            // Clears the restore state so a later rebuild does not reuse a stale selection.
            this.lastSelectedObject = null;
            this.selectedNode = null;
        }

        /// <summary>
        /// Adds one node per element of a linear scale, using the linear icons 6 to 15 of
        /// ilButtons, and fills child nodes for elements that own leaf items.
        /// </summary>
        private void BuildLinearScale(StiLinearScale scale, TreeNode scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                TreeNode elementNode = null;
                // Each element type gets its own fixed label and image index; a TickMarkMajor, for
                // instance, uses index 6.
                if (element is StiLinearTickMarkMajor)
                    elementNode = new TreeNode("TickMarkMajor", 6, 6);

                else if (element is StiLinearTickMarkMinor)
                    elementNode = new TreeNode("TickMarkMinor", 7, 7);

                else if (element is StiLinearTickMarkCustom)
                {
                    elementNode = new TreeNode("TickMarkCustom", 8, 8);
                    // Custom tick marks list their custom values as child nodes.
                    this.BuildTickCustom(element as IStiTickCustom, elementNode, 8);
                }
                else if (element is StiLinearTickLabelMajor)
                    elementNode = new TreeNode("TickLabelMajor", 9, 9);

                else if (element is StiLinearTickLabelMinor)
                    elementNode = new TreeNode("TickLabelMinor", 10, 10);

                else if (element is StiLinearTickLabelCustom)
                {
                    elementNode = new TreeNode("TickLabelCustom", 11, 11);
                    this.BuildTickCustom(element as IStiTickCustom, elementNode, 11);
                }
                else if (element is StiLinearRangeList)
                {
                    elementNode = new TreeNode("RangeList", 12, 12);
                    this.BuildLinearRangeList(element as StiLinearRangeList, elementNode);
                }
                else if (element is StiLinearBar)
                {
                    elementNode = new TreeNode("LinearBar", 13, 13);
                    this.BuildBar(element as StiBarBase, elementNode, 13);
                }
                else if (element is StiLinearMarker)
                    elementNode = new TreeNode("LinearMarker", 14, 14);

                else if (element is StiStateIndicator)
                {
                    elementNode = new TreeNode("StateIndicator", 15, 15);
                    this.BuildIndicatorState(element as StiStateIndicator, elementNode, 15);
                }
                // Element types that match none of the branches above get no node and are left out
                // of the tree.
                if (elementNode != null)
                {
                    elementNode.Tag = element;

                    scaleNode.Nodes.Add(elementNode);

                    // Notes the new node as the one to reselect when it holds the previously
                    // selected object.
                    if (this.lastSelectedObject == element)
                        this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Radial counterpart of BuildLinearScale, using the radial icons 16 to 26 and adding a
        /// Needle branch that linear scales don't have.
        /// </summary>
        private void BuildRadialScale(StiRadialScale scale, TreeNode scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                TreeNode elementNode = null;
                if (element is StiRadialTickMarkMajor)
                    elementNode = new TreeNode("TickMarkMajor", 16, 16);

                else if (element is StiRadialTickMarkMinor)
                    elementNode = new TreeNode("TickMarkMinor", 17, 17);

                else if (element is StiRadialTickMarkCustom)
                {
                    elementNode = new TreeNode("TickMarkCustom", 18, 18);
                    this.BuildTickCustom(element as IStiTickCustom, elementNode, 18);
                }
                else if (element is StiRadialTickLabelMajor)
                    elementNode = new TreeNode("TickLabelMajor", 19, 19);

                else if (element is StiRadialTickLabelMinor)
                    elementNode = new TreeNode("TickLabelMinor", 20, 20);

                else if (element is StiRadialTickLabelCustom)
                {
                    elementNode = new TreeNode("TickLabelCustom", 21, 21);
                    this.BuildTickCustom(element as IStiTickCustom, elementNode, 21);
                }
                else if (element is StiRadialRangeList)
                {
                    elementNode = new TreeNode("RangeList", 22, 22);
                    this.BuildRadialRangeList(element as StiRadialRangeList, elementNode);
                }
                else if (element is StiRadialBar)
                {
                    elementNode = new TreeNode("RadialBar", 23, 23);
                    this.BuildBar(element as StiBarBase, elementNode, 23);
                }
                else if (element is StiRadialMarker)
                    elementNode = new TreeNode("RadialMarker", 24, 24);

                else if (element is StiNeedle)
                    elementNode = new TreeNode("Needle", 25, 25);

                else if (element is StiStateIndicator)
                {
                    // The same StiStateIndicator type gets image 26 here and 15 on a linear scale,
                    // so its icon follows the scale it belongs to.
                    elementNode = new TreeNode("StateIndicator", 26, 26);
                    this.BuildIndicatorState(element as StiStateIndicator, elementNode, 26);
                }
                if (elementNode != null)
                {
                    elementNode.Tag = element;
                    scaleNode.Nodes.Add(elementNode);

                    if (this.lastSelectedObject == element)
                        this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Adds one child node per range of a linear range list, labelled with the range's start
        /// and end values.
        /// </summary>
        private void BuildLinearRangeList(StiLinearRangeList rangeList, TreeNode rangeListNode)
        {
            foreach (StiLinearRange range in rangeList.Ranges)
            {
                // A range from 0 to 50, for example, is shown as "Range: 0-50"; the label is only
                // refreshed when Build runs again.
                TreeNode rangeNode = new TreeNode(string.Format("Range: {0}-{1}", range.StartValue, range.EndValue), 27, 27);
                rangeNode.Tag = range;
                rangeListNode.Nodes.Add(rangeNode);

                if (this.lastSelectedObject == range)
                    this.selectedNode = rangeNode;
            }
        }

        /// <summary>
        /// Radial counterpart of BuildLinearRangeList, differing only in the range type and icon
        /// 28.
        /// </summary>
        private void BuildRadialRangeList(StiRadialRangeList rangeList, TreeNode rangeListNode)
        {
            foreach (StiRadialRange range in rangeList.Ranges)
            {
                TreeNode rangeNode = new TreeNode(string.Format("Range: {0}-{1}", range.StartValue, range.EndValue), 28, 28);
                rangeNode.Tag = range;
                rangeListNode.Nodes.Add(rangeNode);

                if (this.lastSelectedObject == range)
                    this.selectedNode = rangeNode;
            }
        }

        /// <summary>
        /// Adds one node per custom value of a tick mark or label element, with icon 31 for every
        /// kind of custom value.
        /// </summary>
        private void BuildTickCustom(IStiTickCustom tickCustom, TreeNode rootNode, int imageIndex)
        {
            foreach (StiCustomValueBase customValue in tickCustom.Values)
            {
                // The label joins the value's localized name and its value, for example "name:
                // Value=10".
                TreeNode valueNode = new TreeNode(string.Format("{0}: Value={1}", customValue.LocalizedName, customValue.Value), 31, 31);
                valueNode.Tag = customValue;
                rootNode.Nodes.Add(valueNode);

                if (this.lastSelectedObject == customValue)
                    this.selectedNode = valueNode;
            }
        }

        /// <summary>
        /// Adds one node per indicator range info of a bar, labelled with its value and shown with
        /// icon 29.
        /// </summary>
        private void BuildBar(StiBarBase bar, TreeNode rootNode, int imageIndex)
        {
            foreach (StiIndicatorRangeInfo info in bar.RangeList)
            {
                TreeNode infoNode = new TreeNode("IndicatorRangeInfo: Value=" + info.Value.ToString(), 29, 29);
                infoNode.Tag = info;
                rootNode.Nodes.Add(infoNode);

                if (this.lastSelectedObject == info)
                    this.selectedNode = infoNode;
            }
        }

        /// <summary>
        /// Adds one node per filter of a state indicator, using the filter's own ToString as the
        /// label and icon 30.
        /// </summary>
        private void BuildIndicatorState(StiStateIndicator indicator, TreeNode rootNode, int imageIndex)
        {
            foreach (StiStateIndicatorFilter filter in indicator.Filters)
            {
                TreeNode filterNode = new TreeNode(filter.ToString(), 30, 30);
                filterNode.Tag = filter;
                rootNode.Nodes.Add(filterNode);

                if (this.lastSelectedObject == filter)
                    this.selectedNode = filterNode;
            }
        }

        /// <summary>
        /// Selects the first node, in depth-first order, whose Tag is the same object reference as
        /// tag; it returns true once one is found and false, with the selection unchanged, when
        /// none matches.
        /// </summary>
        private bool SelectedNodeByTag(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag)
                {
                    this.tvGauge.SelectedNode = node;
                    return true;
                }
                else if (node.Nodes.Count > 0)
                {
                    if (this.SelectedNodeByTag(node.Nodes, tag))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the "Loading..." placeholder of the toolbar drop-down with the full set of add
        /// items; it runs once, from the first PopupOpen.
        /// </summary>
        private void CreateMenu()
        {
            this.SuspendLayout();
            this.stiToolBar1.BeginInit();
            
            // Index 0 is the miEmpty placeholder added in InitializeComponent.
            this.miAddNewItem.SubItems.RemoveAt(0);
            this.miEmpty = null;
            // Every drop-down item is created fresh here; SetVisibleItems depends on these fields
            // being non-null.
            this.miGroupRadialScale = new ButtonItem();
            this.miAddRadialScale = new ButtonItem();
            this.miAddRadialTickMarkMajor = new ButtonItem();
            this.miAddRadialTickMarkMinor = new ButtonItem();
            this.miAddRadialTickMarkCustom = new ButtonItem();
            this.miAddRadialTickLabelMajor = new ButtonItem();
            this.miAddRadialTickLabelMinor = new ButtonItem();
            this.miAddRadialTickLabelCustom = new ButtonItem();
            this.miAddRadialRangeList = new ButtonItem();
            this.miAddRadialBar = new ButtonItem();
            this.miAddRadialMarker = new ButtonItem();
            this.miAddNeedle = new ButtonItem();
            this.miAddRadialStateIndicator = new ButtonItem();
            this.miGroupLinearScale = new ButtonItem();
            this.miAddLinearScale = new ButtonItem();
            this.miAddLinearTickMarkMajor = new ButtonItem();
            this.miAddLinearTickMarkMinor = new ButtonItem();
            this.miAddLinearTickMarkCustom = new ButtonItem();
            this.miAddLinearTickLabelMajor = new ButtonItem();
            this.miAddLinearTickLabelMinor = new ButtonItem();
            this.miAddLinearTickLabelCustom = new ButtonItem();
            this.miAddLinearRangeList = new ButtonItem();
            this.miAddLinearBar = new ButtonItem();
            this.miAddLinearMarker = new ButtonItem();
            this.miAddLinearStateIndicator = new ButtonItem();
            this.miAddRadialRange = new ButtonItem();
            this.miAddLinearRange = new ButtonItem();
            this.miAddTickCustomValue = new ButtonItem();
            this.miAddStateIndicatorFilter = new ButtonItem();
            this.miAddBarRangeList = new ButtonItem();
            
            // 
            // miGroupRadialScale
            // 
            this.miGroupRadialScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_scale;
            this.miGroupRadialScale.Text = "Radial Scale";
            // The radial group holds the scale item first, then the element items for radial
            // scales.
            this.miGroupRadialScale.SubItems.AddRange(new BaseItem[] {
            this.miAddRadialScale,
            this.miAddRadialTickMarkMajor,
            this.miAddRadialTickMarkMinor,
            this.miAddRadialTickMarkCustom,
            this.miAddRadialTickLabelMajor,
            this.miAddRadialTickLabelMinor,
            this.miAddRadialTickLabelCustom,
            this.miAddRadialRangeList,
            this.miAddRadialBar,
            this.miAddRadialMarker,
            this.miAddNeedle,
            this.miAddRadialStateIndicator});
            // 
            // miAddRadialScale
            // 
            this.miAddRadialScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_scale;
            // A menu item's Tag stores the model type that AddNewScale_Click or
            // AddNewGaugeElement_Click creates.
            this.miAddRadialScale.Tag = typeof(StiRadialScale);
            this.miAddRadialScale.Text = "Radial Scale";
            this.miAddRadialScale.Click += new System.EventHandler(this.AddNewScale_Click);
            // 
            // miAddRadialTickMarkMajor
            // 
            this.miAddRadialTickMarkMajor.BeginGroup = true;
            this.miAddRadialTickMarkMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_major;
            this.miAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.miAddRadialTickMarkMajor.Text = "Radial Tick Mark Major";
            this.miAddRadialTickMarkMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialTickMarkMinor
            // 
            this.miAddRadialTickMarkMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_minor;
            this.miAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.miAddRadialTickMarkMinor.Text = "Radial Tick Mark Minor";
            this.miAddRadialTickMarkMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialTickMarkCustom
            // 
            this.miAddRadialTickMarkCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_custom;
            this.miAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.miAddRadialTickMarkCustom.Text = "Radial Tick Mark Custom";
            this.miAddRadialTickMarkCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialTickLabelMajor
            // 
            this.miAddRadialTickLabelMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_major;
            this.miAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.miAddRadialTickLabelMajor.Text = "Radial Tick Label Major";
            this.miAddRadialTickLabelMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialTickLabelMinor
            // 
            this.miAddRadialTickLabelMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_minor;
            this.miAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.miAddRadialTickLabelMinor.Text = "Radial Tick Label Minor";
            this.miAddRadialTickLabelMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialTickLabelCustom
            // 
            this.miAddRadialTickLabelCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_custom;
            this.miAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.miAddRadialTickLabelCustom.Text = "Radial Tick Label Custom";
            this.miAddRadialTickLabelCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialRangeList
            // 
            this.miAddRadialRangeList.BeginGroup = true;
            this.miAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.miAddRadialRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_range;
            this.miAddRadialRangeList.Text = "Radial Range List";
            this.miAddRadialRangeList.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialBar
            // 
            this.miAddRadialBar.BeginGroup = true;
            this.miAddRadialBar.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_bar;
            this.miAddRadialBar.Tag = typeof(StiRadialBar);
            this.miAddRadialBar.Text = "Radial Bar";
            this.miAddRadialBar.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            //
            // miAddRadialMarker
            //
            this.miAddRadialMarker.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_marker;
            this.miAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.miAddRadialMarker.Text = "Radial Marker";
            this.miAddRadialMarker.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            //
            // miAddNeedle
            //
            this.miAddNeedle.Image = global::Stimulsoft.Report.Design.Properties.Resources.needle;
            this.miAddNeedle.Tag = typeof(StiNeedle);
            this.miAddNeedle.Text = "Needle";
            this.miAddNeedle.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            //
            // miAddRadialStateIndicator
            //
            this.miAddRadialStateIndicator.BeginGroup = true;
            this.miAddRadialStateIndicator.Image = global::Stimulsoft.Report.Design.Properties.Resources.state_indicator;
            // Linear and radial state indicator items both create StiStateIndicator; the scale it
            // goes into comes from the selection.
            this.miAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddRadialStateIndicator.Text = "State Indicator";
            this.miAddRadialStateIndicator.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miGroupLinearScale
            // 
            this.miGroupLinearScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_scale;
            this.miGroupLinearScale.Text = "Linear Scale";
            this.miGroupLinearScale.SubItems.AddRange(new BaseItem[] {
            this.miAddLinearScale,
            this.miAddLinearTickMarkMajor,
            this.miAddLinearTickMarkMinor,
            this.miAddLinearTickMarkCustom,
            this.miAddLinearTickLabelMajor,
            this.miAddLinearTickLabelMinor,
            this.miAddLinearTickLabelCustom,
            this.miAddLinearRangeList,
            this.miAddLinearBar,
            this.miAddLinearMarker,
            this.miAddLinearStateIndicator});
            // 
            // miAddLinearScale
            // 
            this.miAddLinearScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_scale;
            this.miAddLinearScale.Tag = typeof(StiLinearScale);
            this.miAddLinearScale.Text = "Linear Scale";
            this.miAddLinearScale.Click += new System.EventHandler(this.AddNewScale_Click);
            // 
            // miAddLinearTickMarkMajor
            // 
            this.miAddLinearTickMarkMajor.BeginGroup = true;
            this.miAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.miAddLinearTickMarkMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_major;
            this.miAddLinearTickMarkMajor.Text = "Linear Tick Mark Major";
            this.miAddLinearTickMarkMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearTickMarkMinor
            // 
            this.miAddLinearTickMarkMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_minor;
            this.miAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.miAddLinearTickMarkMinor.Text = "Linear Tick Mark Minor";
            this.miAddLinearTickMarkMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearTickMarkCustom
            // 
            this.miAddLinearTickMarkCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_custom;
            this.miAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.miAddLinearTickMarkCustom.Text = "Linear Tick Mark Custom";
            this.miAddLinearTickMarkCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearTickLabelMajor
            // 
            this.miAddLinearTickLabelMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_major;
            this.miAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.miAddLinearTickLabelMajor.Text = "Linear Tick Label Major";
            this.miAddLinearTickLabelMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearTickLabelMinor
            // 
            this.miAddLinearTickLabelMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_minor;
            this.miAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.miAddLinearTickLabelMinor.Text = "Linear Tick Label Minor";
            this.miAddLinearTickLabelMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearTickLabelCustom
            // 
            this.miAddLinearTickLabelCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_custom;
            this.miAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.miAddLinearTickLabelCustom.Text = "Linear Tick Label Custom";
            this.miAddLinearTickLabelCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearRangeList
            // 
            this.miAddLinearRangeList.BeginGroup = true;
            this.miAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.miAddLinearRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.Linear_Range;
            this.miAddLinearRangeList.Text = "Linear Range List";
            this.miAddLinearRangeList.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearBar
            // 
            this.miAddLinearBar.BeginGroup = true;
            this.miAddLinearBar.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_bar;
            this.miAddLinearBar.Tag = typeof(StiLinearBar);
            this.miAddLinearBar.Text = "Linear Bar";
            this.miAddLinearBar.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearMarker
            // 
            this.miAddLinearMarker.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_maker;
            this.miAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.miAddLinearMarker.Text = "Linear Marker";
            this.miAddLinearMarker.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddLinearStateIndicator
            // 
            this.miAddLinearStateIndicator.BeginGroup = true;
            this.miAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddLinearStateIndicator.Image = global::Stimulsoft.Report.Design.Properties.Resources.state_indicator_linear;
            this.miAddLinearStateIndicator.Text = "State Indicator";
            this.miAddLinearStateIndicator.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // miAddRadialRange
            // 
            this.miAddRadialRange.BeginGroup = true;
            this.miAddRadialRange.Tag = typeof(StiRadialRange);
            this.miAddRadialRange.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_range_list;
            this.miAddRadialRange.Text = "Radial Range";
            // Range items are tagged with a range type and added to a range list rather than to a
            // scale.
            this.miAddRadialRange.Click += new System.EventHandler(this.AddNewRange_Click);
            // 
            // miAddLinearRange
            // 
            this.miAddLinearRange.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_range_list;
            this.miAddLinearRange.Tag = typeof(StiLinearRange);
            this.miAddLinearRange.Text = "Linear Range";
            this.miAddLinearRange.Click += new System.EventHandler(this.AddNewRange_Click);
            // 
            // miAddTickCustomValue
            // 
            this.miAddTickCustomValue.BeginGroup = true;
            this.miAddTickCustomValue.Image = global::Stimulsoft.Report.Design.Properties.Resources.TickCustomValue;
            this.miAddTickCustomValue.Text = "Tick Custom Value";
            // The custom value, state indicator filter and bar range items carry no Tag, because
            // their handlers pick the concrete type from the selected node.
            this.miAddTickCustomValue.Click += new System.EventHandler(this.AddNewTickCustomValue_Click);
            // 
            // miAddStateIndicatorFilter
            // 
            this.miAddStateIndicatorFilter.BeginGroup = true;
            this.miAddStateIndicatorFilter.Image = global::Stimulsoft.Report.Design.Properties.Resources.StateIndicatorFilter;
            this.miAddStateIndicatorFilter.Text = "State Indicator Filter";
            this.miAddStateIndicatorFilter.Click += new System.EventHandler(this.AddNewStateIndicatorFilter_Click);
            // 
            // miAddBarRangeList
            // 
            this.miAddBarRangeList.BeginGroup = true;
            this.miAddBarRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.BarRangeList;
            this.miAddBarRangeList.Text = "Bar Range List";
            this.miAddBarRangeList.Click += new System.EventHandler(this.AddNewBarRangeList_Click);
            // 
            // miAddNewItem
            // 
            this.miAddNewItem.SubItems.AddRange(new BaseItem[] {
            this.miGroupRadialScale,
            this.miGroupLinearScale,
            this.miAddRadialRange,
            this.miAddLinearRange,
            this.miAddTickCustomValue,
            this.miAddStateIndicatorFilter,
            this.miAddBarRangeList});

            // 
            // miGroupRadialScale
            // 
            this.miGroupRadialScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miGroupRadialScale.Image, true);
            // 
            // miGroupLinearScale
            // 
            this.miGroupLinearScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miGroupLinearScale.Image, true);
            // 
            // miAddBarRangeList
            // 
            this.miAddBarRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddBarRangeList.Image, true);
            // 
            // miAddLinearBar
            // 
            this.miAddLinearBar.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearBar.Image, true);
            // 
            // miAddLinearMarker
            // 
            this.miAddLinearMarker.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearMarker.Image, true);
            // 
            // miAddLinearRange
            // 
            this.miAddLinearRange.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearRange.Image, true);
            // 
            // miAddLinearRangeList
            // 
            this.miAddLinearRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearRangeList.Image, true);
            // 
            // miAddLinearScale
            // 
            this.miAddLinearScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearScale.Image, true);
            // 
            // miAddLinearStateIndicator
            // 
            this.miAddLinearStateIndicator.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearStateIndicator.Image, true);
            // 
            // miAddLinearTickLabelCustom
            // 
            this.miAddLinearTickLabelCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickLabelCustom.Image, true);
            // 
            // miAddLinearTickLabelMajor
            // 
            this.miAddLinearTickLabelMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickLabelMajor.Image, true);
            // 
            // miAddLinearTickLabelMinor
            // 
            this.miAddLinearTickLabelMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickLabelMinor.Image, true);
            // 
            // miAddLinearTickMarkCustom
            // 
            this.miAddLinearTickMarkCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickMarkCustom.Image, true);
            // 
            // miAddLinearTickMarkMajor
            // 
            this.miAddLinearTickMarkMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickMarkMajor.Image, true);
            // 
            // miAddLinearTickMarkMinor
            // 
            this.miAddLinearTickMarkMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddLinearTickMarkMinor.Image, true);
            // 
            // miAddNeedle
            // 
            this.miAddNeedle.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddNeedle.Image, true);
            // 
            // miAddRadialBar
            // 
            this.miAddRadialBar.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialBar.Image, true);
            // 
            // miAddRadialMarker
            // 
            this.miAddRadialMarker.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialMarker.Image, true);
            // 
            // miAddRadialRange
            // 
            this.miAddRadialRange.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialRange.Image, true);
            // 
            // miAddRadialRangeList
            // 
            this.miAddRadialRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialRangeList.Image, true);
            // 
            // miAddRadialScale
            // 
            this.miAddRadialScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialScale.Image, true);
            // 
            // miAddRadialStateIndicator
            // 
            this.miAddRadialStateIndicator.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialStateIndicator.Image, true);
            // 
            // miAddRadialTickLabelCustom
            // 
            this.miAddRadialTickLabelCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickLabelCustom.Image, true);
            // 
            // miAddRadialTickLabelMajor
            // 
            this.miAddRadialTickLabelMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickLabelMajor.Image, true);
            // 
            // miAddRadialTickLabelMinor
            // 
            this.miAddRadialTickLabelMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickLabelMinor.Image, true);
            // 
            // miAddRadialTickMarkCustom
            // 
            this.miAddRadialTickMarkCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickMarkCustom.Image, true);
            // 
            // miAddRadialTickMarkMajor
            // 
            this.miAddRadialTickMarkMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickMarkMajor.Image, true);
            // 
            // miAddRadialTickMarkMinor
            // 
            this.miAddRadialTickMarkMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddRadialTickMarkMinor.Image, true);
            // 
            // miAddStateIndicatorFilter
            // 
            this.miAddStateIndicatorFilter.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddStateIndicatorFilter.Image, true);
            // 
            // miAddTickCustomValue
            // 
            this.miAddTickCustomValue.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.miAddTickCustomValue.Image, true);
            
            // Ends the toolbar's batch initialization only after every item has been created,
            // wired and given a resized image.
            this.stiToolBar1.EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the context menu's add items with the same structure, types and handlers as
        /// CreateMenu, but as separate ci objects because a menu item can only belong to one
        /// parent.
        /// </summary>
        private void CreateContextMenu()
        {
            this.contextMenuBar1.BeginInit();

            // As with CreateMenu, SetVisibleItems(…, true) depends on all these fields existing,
            // which ciRoot_PopupOpen ensures before calling CheckState.
            this.ciGroupRadialScale = new ButtonItem();
            this.ciAddRadialScale = new ButtonItem();
            this.ciAddRadialTickMarkMajor = new ButtonItem();
            this.ciAddRadialTickMarkMinor = new ButtonItem();
            this.ciAddRadialTickMarkCustom = new ButtonItem();
            this.ciAddRadialTickLabelMajor = new ButtonItem();
            this.ciAddRadialTickLabelMinor = new ButtonItem();
            this.ciAddRadialTickLabelCustom = new ButtonItem();
            this.ciAddRadialRangeList = new ButtonItem();
            this.ciAddRadialBar = new ButtonItem();
            this.ciAddRadialMarker = new ButtonItem();
            this.ciAddNeedle = new ButtonItem();
            this.ciAddRadialStateIndicator = new ButtonItem();
            this.ciGroupLinearScale = new ButtonItem();
            this.ciAddLinearScale = new ButtonItem();
            this.ciAddLinearTickMarkMajor = new ButtonItem();
            this.ciAddLinearTickMarkMinor = new ButtonItem();
            this.ciAddLinearTickMarkCustom = new ButtonItem();
            this.ciAddLinearTickLabelMajor = new ButtonItem();
            this.ciAddLinearTickLabelMinor = new ButtonItem();
            this.ciAddLinearTickLabelCustom = new ButtonItem();
            this.ciAddLinearRangeList = new ButtonItem();
            this.ciAddLinearBar = new ButtonItem();
            this.ciAddLinearMarker = new ButtonItem();
            this.ciAddLinearStateIndicator = new ButtonItem();
            this.ciAddRadialRange = new ButtonItem();
            this.ciAddLinearRange = new ButtonItem();
            this.ciAddTickCustomValue = new ButtonItem();
            this.ciAddStateIndicatorFilter = new ButtonItem();
            this.ciAddBarRangeList = new ButtonItem();

            // 
            // ciGroupRadialScale
            // 
            this.ciGroupRadialScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_scale;
            this.ciGroupRadialScale.Text = "Radial Scale";
            this.ciGroupRadialScale.SubItems.AddRange(new BaseItem[] {
            this.ciAddRadialScale,
            this.ciAddRadialTickMarkMajor,
            this.ciAddRadialTickMarkMinor,
            this.ciAddRadialTickMarkCustom,
            this.ciAddRadialTickLabelMajor,
            this.ciAddRadialTickLabelMinor,
            this.ciAddRadialTickLabelCustom,
            this.ciAddRadialRangeList,
            this.ciAddRadialBar,
            this.ciAddRadialMarker,
            this.ciAddNeedle,
            this.ciAddRadialStateIndicator});
            // 
            // ciAddRadialScale
            // 
            this.ciAddRadialScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_scale;
            this.ciAddRadialScale.Tag = typeof(StiRadialScale);
            this.ciAddRadialScale.Text = "Radial Scale";
            this.ciAddRadialScale.Click += new System.EventHandler(this.AddNewScale_Click);
            // 
            // ciAddRadialTickMarkMajor
            // 
            this.ciAddRadialTickMarkMajor.BeginGroup = true;
            this.ciAddRadialTickMarkMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_major;
            this.ciAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.ciAddRadialTickMarkMajor.Text = "Radial Tick Mark Major";
            this.ciAddRadialTickMarkMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialTickMarkMinor
            // 
            this.ciAddRadialTickMarkMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_minor;
            this.ciAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.ciAddRadialTickMarkMinor.Text = "Radial Tick Mark Minor";
            this.ciAddRadialTickMarkMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialTickMarkCustom
            // 
            this.ciAddRadialTickMarkCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_mark_custom;
            this.ciAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.ciAddRadialTickMarkCustom.Text = "Radial Tick Mark Custom";
            this.ciAddRadialTickMarkCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialTickLabelMajor
            // 
            this.ciAddRadialTickLabelMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_major;
            this.ciAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.ciAddRadialTickLabelMajor.Text = "Radial Tick Label Major";
            this.ciAddRadialTickLabelMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialTickLabelMinor
            // 
            this.ciAddRadialTickLabelMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_minor;
            this.ciAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.ciAddRadialTickLabelMinor.Text = "Radial Tick Label Minor";
            this.ciAddRadialTickLabelMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialTickLabelCustom
            // 
            this.ciAddRadialTickLabelCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_tick_label_custom;
            this.ciAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.ciAddRadialTickLabelCustom.Text = "Radial Tick Label Custom";
            this.ciAddRadialTickLabelCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialRangeList
            // 
            this.ciAddRadialRangeList.BeginGroup = true;
            this.ciAddRadialRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_range;
            this.ciAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.ciAddRadialRangeList.Text = "Radial Range List";
            this.ciAddRadialRangeList.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialBar
            // 
            this.ciAddRadialBar.BeginGroup = true;
            this.ciAddRadialBar.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_bar;
            this.ciAddRadialBar.Tag = typeof(StiRadialBar);
            this.ciAddRadialBar.Text = "Radial Bar";
            this.ciAddRadialBar.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialMarker
            // 
            this.ciAddRadialMarker.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_marker;
            this.ciAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.ciAddRadialMarker.Text = "Radial Marker";
            this.ciAddRadialMarker.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddNeedle
            // 
            this.ciAddNeedle.Image = global::Stimulsoft.Report.Design.Properties.Resources.needle;
            this.ciAddNeedle.Tag = typeof(StiNeedle);
            this.ciAddNeedle.Text = "Needle";
            this.ciAddNeedle.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialStateIndicator
            // 
            this.ciAddRadialStateIndicator.BeginGroup = true;
            this.ciAddRadialStateIndicator.Image = global::Stimulsoft.Report.Design.Properties.Resources.state_indicator;
            this.ciAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            // Unlike the toolbar menu, the context menu labels the two state indicator items by
            // scale type.
            this.ciAddRadialStateIndicator.Text = "Radial State Indicator";
            this.ciAddRadialStateIndicator.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciGroupLinearScale
            // 
            this.ciGroupLinearScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_scale;
            this.ciGroupLinearScale.Text = "Linear Scale";
            this.ciGroupLinearScale.SubItems.AddRange(new BaseItem[] {
            this.ciAddLinearScale,
            this.ciAddLinearTickMarkMajor,
            this.ciAddLinearTickMarkMinor,
            this.ciAddLinearTickMarkCustom,
            this.ciAddLinearTickLabelMajor,
            this.ciAddLinearTickLabelMinor,
            this.ciAddLinearTickLabelCustom,
            this.ciAddLinearRangeList,
            this.ciAddLinearBar,
            this.ciAddLinearMarker,
            this.ciAddLinearStateIndicator});
            // 
            // ciAddLinearScale
            // 
            this.ciAddLinearScale.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_scale;
            this.ciAddLinearScale.Tag = typeof(StiLinearScale);
            this.ciAddLinearScale.Text = "Linear Scale";
            this.ciAddLinearScale.Click += new System.EventHandler(this.AddNewScale_Click);
            // 
            // ciAddLinearTickMarkMajor
            // 
            this.ciAddLinearTickMarkMajor.BeginGroup = true;
            this.ciAddLinearTickMarkMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_major;
            this.ciAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.ciAddLinearTickMarkMajor.Text = "Linear Tick Mark Major";
            this.ciAddLinearTickMarkMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearTickMarkMinor
            // 
            this.ciAddLinearTickMarkMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_minor;
            this.ciAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.ciAddLinearTickMarkMinor.Text = "Linear Tick Mark Minor";
            this.ciAddLinearTickMarkMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearTickMarkCustom
            // 
            this.ciAddLinearTickMarkCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_mark_custom;
            this.ciAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.ciAddLinearTickMarkCustom.Text = "Linear Tick Mark Custom";
            this.ciAddLinearTickMarkCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearTickLabelMajor
            // 
            this.ciAddLinearTickLabelMajor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_major;
            this.ciAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.ciAddLinearTickLabelMajor.Text = "Linear Tick Label Major";
            this.ciAddLinearTickLabelMajor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearTickLabelMinor
            // 
            this.ciAddLinearTickLabelMinor.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_minor;
            this.ciAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.ciAddLinearTickLabelMinor.Text = "Linear Tick Label Minor";
            this.ciAddLinearTickLabelMinor.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearTickLabelCustom
            // 
            this.ciAddLinearTickLabelCustom.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_tick_label_custom;
            this.ciAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.ciAddLinearTickLabelCustom.Text = "Linear Tick Label Custom";
            this.ciAddLinearTickLabelCustom.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearRangeList
            // 
            this.ciAddLinearRangeList.BeginGroup = true;
            this.ciAddLinearRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.Linear_Range;
            this.ciAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.ciAddLinearRangeList.Text = "Linear Range List";
            this.ciAddLinearRangeList.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearBar
            // 
            this.ciAddLinearBar.BeginGroup = true;
            this.ciAddLinearBar.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_bar;
            this.ciAddLinearBar.Tag = typeof(StiLinearBar);
            this.ciAddLinearBar.Text = "Linear Bar";
            this.ciAddLinearBar.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearMarker
            // 
            this.ciAddLinearMarker.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_maker;
            this.ciAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.ciAddLinearMarker.Text = "Linear Marker";
            this.ciAddLinearMarker.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddLinearStateIndicator
            // 
            this.ciAddLinearStateIndicator.BeginGroup = true;
            this.ciAddLinearStateIndicator.Image = global::Stimulsoft.Report.Design.Properties.Resources.state_indicator_linear;
            this.ciAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.ciAddLinearStateIndicator.Text = "Linear State Indicator";
            this.ciAddLinearStateIndicator.Click += new System.EventHandler(this.AddNewGaugeElement_Click);
            // 
            // ciAddRadialRange
            // 
            this.ciAddRadialRange.BeginGroup = true;
            this.ciAddRadialRange.Image = global::Stimulsoft.Report.Design.Properties.Resources.radial_range_list;
            this.ciAddRadialRange.Tag = typeof(StiRadialRange);
            this.ciAddRadialRange.Text = "Radial Range";
            this.ciAddRadialRange.Click += new System.EventHandler(this.AddNewRange_Click);
            // 
            // ciAddLinearRange
            // 
            this.ciAddLinearRange.Image = global::Stimulsoft.Report.Design.Properties.Resources.linear_range_list;
            this.ciAddLinearRange.Tag = typeof(StiLinearRange);
            this.ciAddLinearRange.Text = "Linear Range";
            this.ciAddLinearRange.Click += new System.EventHandler(this.AddNewRange_Click);
            // 
            // ciAddTickCustomValue
            // 
            this.ciAddTickCustomValue.BeginGroup = true;
            this.ciAddTickCustomValue.Image = global::Stimulsoft.Report.Design.Properties.Resources.TickCustomValue;
            this.ciAddTickCustomValue.Text = "Tick Custom Value";
            this.ciAddTickCustomValue.Click += new System.EventHandler(this.AddNewTickCustomValue_Click);
            // 
            // ciAddStateIndicatorFilter
            // 
            this.ciAddStateIndicatorFilter.BeginGroup = true;
            this.ciAddStateIndicatorFilter.Image = global::Stimulsoft.Report.Design.Properties.Resources.StateIndicatorFilter;
            this.ciAddStateIndicatorFilter.Text = "State Indicator Filter";
            this.ciAddStateIndicatorFilter.Click += new System.EventHandler(this.AddNewStateIndicatorFilter_Click);
            // 
            // ciAddBarRangeList
            // 
            this.ciAddBarRangeList.BeginGroup = true;
            this.ciAddBarRangeList.Image = global::Stimulsoft.Report.Design.Properties.Resources.BarRangeList;
            this.ciAddBarRangeList.Text = "Bar Range List";
            this.ciAddBarRangeList.Click += new System.EventHandler(this.AddNewBarRangeList_Click);
            // 
            // ciRoot
            // 
            this.ciRoot.SubItems.AddRange(new BaseItem[] {
            this.ciGroupRadialScale,
            this.ciGroupLinearScale,
            this.ciAddRadialRange,
            this.ciAddLinearRange,
            this.ciAddTickCustomValue,
            this.ciAddStateIndicatorFilter,
            this.ciAddBarRangeList});

            // 
            // ciGroupRadialScale
            // 
            this.ciGroupRadialScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciGroupRadialScale.Image, true);
            // 
            // ciGroupLinearScale
            // 
            this.ciGroupLinearScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciGroupLinearScale.Image, true);
            // 
            // ciAddBarRangeList
            // 
            this.ciAddBarRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddBarRangeList.Image, true);
            // 
            // ciAddLinearBar
            // 
            this.ciAddLinearBar.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearBar.Image, true);
            // 
            // ciAddLinearMarker
            // 
            this.ciAddLinearMarker.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearMarker.Image, true);
            // 
            // ciAddLinearRange
            // 
            this.ciAddLinearRange.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearRange.Image, true);
            // 
            // ciAddLinearRangeList
            // 
            this.ciAddLinearRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearRangeList.Image, true);
            // 
            // ciAddLinearScale
            // 
            this.ciAddLinearScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearScale.Image, true);
            // 
            // ciAddLinearStateIndicator
            // 
            this.ciAddLinearStateIndicator.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearStateIndicator.Image, true);
            // 
            // ciAddLinearTickLabelCustom
            // 
            this.ciAddLinearTickLabelCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickLabelCustom.Image, true);
            // 
            // ciAddLinearTickLabelMajor
            // 
            this.ciAddLinearTickLabelMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickLabelMajor.Image, true);
            // 
            // ciAddLinearTickLabelMinor
            // 
            this.ciAddLinearTickLabelMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickLabelMinor.Image, true);
            // 
            // ciAddLinearTickMarkCustom
            // 
            this.ciAddLinearTickMarkCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickMarkCustom.Image, true);
            // 
            // ciAddLinearTickMarkMajor
            // 
            this.ciAddLinearTickMarkMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickMarkMajor.Image, true);
            // 
            // ciAddLinearTickMarkMinor
            // 
            this.ciAddLinearTickMarkMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddLinearTickMarkMinor.Image, true);
            // 
            // ciAddNeedle
            // 
            this.ciAddNeedle.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddNeedle.Image, true);
            // 
            // ciAddRadialBar
            // 
            this.ciAddRadialBar.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialBar.Image, true);
            // 
            // ciAddRadialMarker
            // 
            this.ciAddRadialMarker.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialMarker.Image, true);
            // 
            // ciAddRadialRange
            // 
            this.ciAddRadialRange.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialRange.Image, true);
            // 
            // ciAddRadialRangeList
            // 
            this.ciAddRadialRangeList.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialRangeList.Image, true);
            // 
            // ciAddRadialScale
            // 
            this.ciAddRadialScale.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialScale.Image, true);
            // 
            // ciAddRadialStateIndicator
            // 
            this.ciAddRadialStateIndicator.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialStateIndicator.Image, true);
            // 
            // ciAddRadialTickLabelCustom
            // 
            this.ciAddRadialTickLabelCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickLabelCustom.Image, true);
            // 
            // ciAddRadialTickLabelMajor
            // 
            this.ciAddRadialTickLabelMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickLabelMajor.Image, true);
            // 
            // ciAddRadialTickLabelMinor
            // 
            this.ciAddRadialTickLabelMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickLabelMinor.Image, true);
            // 
            // ciAddRadialTickMarkCustom
            // 
            this.ciAddRadialTickMarkCustom.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickMarkCustom.Image, true);
            // 
            // ciAddRadialTickMarkMajor
            // 
            this.ciAddRadialTickMarkMajor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickMarkMajor.Image, true);
            // 
            // ciAddRadialTickMarkMinor
            // 
            this.ciAddRadialTickMarkMinor.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddRadialTickMarkMinor.Image, true);
            // 
            // ciAddStateIndicatorFilter
            // 
            this.ciAddStateIndicatorFilter.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddStateIndicatorFilter.Image, true);
            // 
            // ciAddTickCustomValue
            // 
            this.ciAddTickCustomValue.Image = Stimulsoft.Base.Drawing.StiImageResizer.GetImage(this.ciAddTickCustomValue.Image, true);

            // Closes the batch initialization opened at the start of this method.
            this.contextMenuBar1.EndInit();
        }

        /// <summary>
        /// Makes the tree icons and toolbar button images follow the current display scale.
        /// </summary>
        private void DoScaling()
        {
            ImageList iconsScaled = new ImageList();
            // StiScale.I16 gives the scaled edge length of a 16-pixel icon, so every tree icon
            // comes out at that size.
            iconsScaled.ImageSize = new Size(StiScale.I16, StiScale.I16);
            iconsScaled.ColorDepth = ColorDepth.Depth32Bit;
            // The images are copied in their original order, so the image indexes used by Build
            // still point to the same icons.
            foreach (Image img in this.ilButtons.Images)        
                iconsScaled.Images.Add(StiImageResizer.GetImage(img, false));

            // Replaces the designer's image list with the scaled copy.
            this.tvGauge.ImageList = iconsScaled;

            // The toolbar buttons get their images from the shared design image set instead of
            // from ilButtons.
            this.miAddNewItem.Image = StiReportDesignImages.Actions.NewGauge(StiImageSize.Normal, true);
            this.btMoveUp.Image = StiReportDesignImages.Actions.MoveUp(StiImageSize.Normal, true);
            this.btMoveDown.Image = StiReportDesignImages.Actions.MoveDown(StiImageSize.Normal, true);
            this.btRemoveItem.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Normal, true);
        }

        /// <summary>
        /// Same selection-to-grid sync as tvGauge_AfterSelect, exposed inside the assembly so the
        /// grid and buttons can be refreshed without a selection change.
        /// </summary>
        internal void CheckStatePropertyGrid()
        {
            this.updateContextMenu = true;
            this.updateMenu = true;

            if (this.tvGauge.SelectedNode != null)
            {
                object tag = this.tvGauge.SelectedNode.Tag;
                this.propertyGrid.SelectedObject = tag;

                this.miAddNewItem.Enabled = true;
                if (this.tvGauge.SelectedNode.Tag is StiGauge)
                {
                    this.btRemoveItem.Enabled = false;
                    this.btMoveUp.Enabled = false;
                    this.btMoveDown.Enabled = false;
                }
                else
                {
                    this.btRemoveItem.Enabled = true;
                    this.CheckStateMoveButtons(tag);
                }
            }
            else
            {
                this.propertyGrid.SelectedObject = null;
                this.miAddNewItem.Enabled = false;
                this.btRemoveItem.Enabled = false;
                this.btMoveUp.Enabled = false;
                this.btMoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// Allows move up unless the item is first among its siblings and move down unless it is
        /// last; both stay off when it has no siblings. With three scales, index 0 enables only
        /// down, index 1 both, and index 2 only up.
        /// </summary>
        private void CheckStateMoveButtons(object tag)
        {
            bool upEnable = false;
            bool downEnable = false;

            // A scale finds its siblings through its Gauge back reference.
            if (tag is StiScaleBase)
            {
                StiScaleBase scale = tag as StiScaleBase;
                if (scale.Gauge.Scales.Count > 1)
                {
                    int index = scale.Gauge.Scales.IndexOf(scale);
                    if (index != 0)
                        upEnable = true;

                    if (index != scale.Gauge.Scales.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiRadialTickMarkCustomValue)
            {
                StiRadialTickMarkCustomValue tickMarkCustomValue = tag as StiRadialTickMarkCustomValue;
                // Custom values have no back reference used here, so their owner is taken from the
                // parent tree node's Tag.
                StiRadialTickMarkCustom tickMarkCustom = this.tvGauge.SelectedNode.Parent.Tag as StiRadialTickMarkCustom;
                if (tickMarkCustom.Values.Count > 1)
                {
                    int index = tickMarkCustom.Values.IndexOf(tickMarkCustomValue);
                    if (index != 0)
                        upEnable = true;

                    if (index != tickMarkCustom.Values.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiLinearTickMarkCustomValue)
            {
                StiLinearTickMarkCustomValue tickMarkCustomValue = tag as StiLinearTickMarkCustomValue;
                StiLinearTickMarkCustom tickMarkCustom = this.tvGauge.SelectedNode.Parent.Tag as StiLinearTickMarkCustom;
                if (tickMarkCustom.Values.Count > 1)
                {
                    int index = tickMarkCustom.Values.IndexOf(tickMarkCustomValue);
                    if (index != 0)
                        upEnable = true;

                    if (index != tickMarkCustom.Values.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiRadialTickLabelCustomValue)
            {
                StiRadialTickLabelCustomValue tickLabelCustomValue = tag as StiRadialTickLabelCustomValue;
                StiRadialTickLabelCustom tickLabelCustom = this.tvGauge.SelectedNode.Parent.Tag as StiRadialTickLabelCustom;
                if (tickLabelCustom.Values.Count > 1)
                {
                    int index = tickLabelCustom.Values.IndexOf(tickLabelCustomValue);
                    if (index != 0)
                        upEnable = true;

                    if (index != tickLabelCustom.Values.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiLinearTickLabelCustomValue)
            {
                StiLinearTickLabelCustomValue tickLabelCustomValue = tag as StiLinearTickLabelCustomValue;
                StiLinearTickLabelCustom tickLabelCustom = this.tvGauge.SelectedNode.Parent.Tag as StiLinearTickLabelCustom;
                if (tickLabelCustom.Values.Count > 1)
                {
                    int index = tickLabelCustom.Values.IndexOf(tickLabelCustomValue);
                    if (index != 0)
                        upEnable = true;

                    if (index != tickLabelCustom.Values.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiStateIndicatorFilter)
            {
                StiStateIndicatorFilter filter = tag as StiStateIndicatorFilter;
                StiStateIndicator stateIndicator = this.tvGauge.SelectedNode.Parent.Tag as StiStateIndicator;
                if (stateIndicator.Filters.Count > 1)
                {
                    int index = stateIndicator.Filters.IndexOf(filter);
                    if (index != 0)
                        upEnable = true;

                    if (index != stateIndicator.Filters.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiRangeBase)
            {
                // A range finds its siblings through its RangeList back reference.
                StiRangeBase range = tag as StiRangeBase;
                if (range.RangeList.Ranges.Count > 1)
                {
                    int index = range.RangeList.Ranges.IndexOf(range);
                    if (index != 0)
                        upEnable = true;

                    if (index != range.RangeList.Ranges.Count - 1)
                        downEnable = true;
                }
            }
            else if (tag is StiGaugeElement)
            {
                // This broad element test comes last so the more specific types above are matched
                // first.
                StiGaugeElement element = tag as StiGaugeElement;
                if (element.Scale.Items.Count > 1)
                {
                    int index = element.Scale.Items.IndexOf(element);
                    if (index != 0)
                        upEnable = true;

                    if (index != element.Scale.Items.Count - 1)
                        downEnable = true;
                }
            }
            // Both buttons are always assigned, so types that match no branch end up with move
            // disabled.
            this.btMoveUp.Enabled = upEnable;
            this.btMoveDown.Enabled = downEnable;
        }

        /// <summary>
        /// Works out which add items fit the selected node and passes them to SetVisibleItems for
        /// the toolbar menu (false) or the context menu (true).
        /// </summary>
        private void CheckState(bool checkContextMenu)
        {
            // Every flag starts false, so with no selection every add item in the chosen menu is
            // disabled except the scale items and groups, which SetVisibleItems never touches.
            stateHelper visible = new stateHelper();

            TreeNode node = this.tvGauge.SelectedNode;
            if (node != null)
            {
                object tag = node.Tag;
                // Selecting a leaf item or its owner enables adding another leaf item of that
                // kind; for these, node moves one level up so later parent lookups start from the
                // owner.
                if (tag is StiCustomValueBase || tag is IStiTickCustom)
                {
                    visible.tickCustomValueVisible = true;
                    node = node.Parent; 
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    visible.scaleRangeListVisible = true;
                    node = node.Parent;
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    visible.stateIndicatorFilterVisible = true;
                    node = node.Parent;
                }
                
                // A scale, range list or range enables items by its own type; range items need a
                // range or range list of the same type selected.
                if (tag is StiLinearScale)
                    visible.linearScaleVisible = true;

                else if (tag is StiRadialScale)
                    visible.radialScaleVisible = true;

                else if (tag is StiLinearRange || tag is StiLinearRangeList)
                {
                    visible.linearScaleVisible = true;
                    visible.linearRangeVisible = true;
                }
                else if (tag is StiRadialRange || tag is StiRadialRangeList)
                {
                    visible.radialScaleVisible = true;
                    visible.radialRangeVisible = true;
                }
                else
                {
                    // Other elements declare their type through ElementType; when that is neither
                    // linear nor radial, the scale type is read from the tree above node.
                    StiGaugeElement element = tag as StiGaugeElement;
                    if (element != null)
                    {
                        if (element.ElementType == StiGaugeElemenType.Linear)
                            visible.linearScaleVisible = true;

                        else if (element.ElementType == StiGaugeElemenType.Radial)
                            visible.radialScaleVisible = true;

                        else if (node.Parent.Tag is StiLinearScale)
                            visible.linearScaleVisible = true;

                        else if (node.Parent.Tag is StiRadialScale)
                            visible.radialScaleVisible = true;
                    }
                }

                // Bars and state indicators also enable adding their own leaf items, on top of
                // their scale's element items.
                if (tag is StiBarBase)
                {
                    visible.scaleRangeListVisible = true;
                }

                if (tag is StiStateIndicator)
                {
                    visible.stateIndicatorFilterVisible = true;
                }
            }

            // The flags are handed on even when no node was selected.
            this.SetVisibleItems(visible, checkContextMenu);
        }

        /// <summary>
        /// Copies the flags onto the Enabled state of either the context menu or the toolbar menu
        /// items; scale items and groups are never disabled.
        /// </summary>
        private void SetVisibleItems(stateHelper state, bool checkContextMenu)
        {
            if (checkContextMenu)
            {
                // Skips the work when the selection has not changed since the last update of this
                // menu.
                if (!this.updateContextMenu) return;
                this.updateContextMenu = false;

                // Every radial element item follows the radial scale flag.
                this.ciAddRadialTickMarkMajor.Enabled = state.radialScaleVisible;
                this.ciAddRadialTickMarkMinor.Enabled = state.radialScaleVisible;
                this.ciAddRadialTickMarkCustom.Enabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelMajor.Enabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelMinor.Enabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelCustom.Enabled = state.radialScaleVisible;
                this.ciAddRadialRangeList.Enabled = state.radialScaleVisible;
                this.ciAddRadialBar.Enabled = state.radialScaleVisible;
                this.ciAddRadialMarker.Enabled = state.radialScaleVisible;
                this.ciAddNeedle.Enabled = state.radialScaleVisible;
                this.ciAddRadialStateIndicator.Enabled = state.radialScaleVisible;
                // The range item follows its own flag, so it is enabled only when a range list or
                // range is selected, not for any element of the scale.
                this.ciAddRadialRange.Enabled = state.radialRangeVisible;

                this.ciAddLinearTickMarkMajor.Enabled = state.linearScaleVisible;
                this.ciAddLinearTickMarkMinor.Enabled = state.linearScaleVisible;
                this.ciAddLinearTickMarkCustom.Enabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelMajor.Enabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelMinor.Enabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelCustom.Enabled = state.linearScaleVisible;
                this.ciAddLinearRangeList.Enabled = state.linearScaleVisible;
                this.ciAddLinearBar.Enabled = state.linearScaleVisible;
                this.ciAddLinearMarker.Enabled = state.linearScaleVisible;
                this.ciAddLinearStateIndicator.Enabled = state.linearScaleVisible;
                this.ciAddLinearRange.Enabled = state.linearRangeVisible;

                // Leaf item adders follow the flags CheckState set from the selected node or its
                // owner.
                this.ciAddTickCustomValue.Enabled = state.tickCustomValueVisible;
                this.ciAddStateIndicatorFilter.Enabled = state.stateIndicatorFilterVisible;
                this.ciAddBarRangeList.Enabled = state.scaleRangeListVisible;
            }
            else
            {
                if (!this.updateMenu) return;
                this.updateMenu = false;

                this.miAddRadialTickMarkMajor.Enabled = state.radialScaleVisible;
                this.miAddRadialTickMarkMinor.Enabled = state.radialScaleVisible;
                this.miAddRadialTickMarkCustom.Enabled = state.radialScaleVisible;
                this.miAddRadialTickLabelMajor.Enabled = state.radialScaleVisible;
                this.miAddRadialTickLabelMinor.Enabled = state.radialScaleVisible;
                this.miAddRadialTickLabelCustom.Enabled = state.radialScaleVisible;
                this.miAddRadialRangeList.Enabled = state.radialScaleVisible;
                this.miAddRadialBar.Enabled = state.radialScaleVisible;
                this.miAddRadialMarker.Enabled = state.radialScaleVisible;
                this.miAddNeedle.Enabled = state.radialScaleVisible;
                this.miAddRadialStateIndicator.Enabled = state.radialScaleVisible;
                this.miAddRadialRange.Enabled = state.radialRangeVisible;

                this.miAddLinearTickMarkMajor.Enabled = state.linearScaleVisible;
                this.miAddLinearTickMarkMinor.Enabled = state.linearScaleVisible;
                this.miAddLinearTickMarkCustom.Enabled = state.linearScaleVisible;
                this.miAddLinearTickLabelMajor.Enabled = state.linearScaleVisible;
                this.miAddLinearTickLabelMinor.Enabled = state.linearScaleVisible;
                this.miAddLinearTickLabelCustom.Enabled = state.linearScaleVisible;
                this.miAddLinearRangeList.Enabled = state.linearScaleVisible;
                this.miAddLinearBar.Enabled = state.linearScaleVisible;
                this.miAddLinearMarker.Enabled = state.linearScaleVisible;
                this.miAddLinearStateIndicator.Enabled = state.linearScaleVisible;
                this.miAddLinearRange.Enabled = state.linearRangeVisible;

                this.miAddTickCustomValue.Enabled = state.tickCustomValueVisible;
                this.miAddStateIndicatorFilter.Enabled = state.stateIndicatorFilterVisible;
                this.miAddBarRangeList.Enabled = state.scaleRangeListVisible;
            }
        }

        /// <summary>
        /// Appends the new scale to the end of the gauge's scales, rebuilds, and selects the new
        /// scale's node.
        /// </summary>
        private void AddNewScale(StiScaleBase scale, Type type)
        {
            this.gauge.Scales.Add(scale);
            Build();
            this.SelectedNodeByTag(this.tvGauge.Nodes, scale);
        }

        /// <summary>
        /// Adds the element to the selected scale, or to the scale that owns the selected element;
        /// when neither holds, the element is dropped and, because it is in no collection, the
        /// selection stays as it was.
        /// </summary>
        private void AddNewGaugeElement(StiGaugeElement element, Type type)
        {
            StiScaleBase scale = null;
            if (tvGauge.SelectedNode.Tag is StiScaleBase)
                scale = tvGauge.SelectedNode.Tag as StiScaleBase;

            else if (tvGauge.SelectedNode.Parent.Tag is StiScaleBase)
                scale = tvGauge.SelectedNode.Parent.Tag as StiScaleBase;

            if (scale != null)
            {
                scale.Items.Add(element);
                this.Build();
            }
            // Runs even when nothing was added; it then finds no node and changes nothing.
            this.SelectedNodeByTag(this.tvGauge.Nodes, element);
        }

        /// <summary>
        /// Adds the range to the selected range list or to the list that owns the selected range,
        /// following the same rule as AddNewGaugeElement.
        /// </summary>
        private void AddNewRange(StiRangeBase rangeBase)
        {
            StiScaleRangeList rangeList = null;
            if (tvGauge.SelectedNode.Tag is StiScaleRangeList)
                rangeList = this.tvGauge.SelectedNode.Tag as StiScaleRangeList;

            else if (tvGauge.SelectedNode.Parent.Tag is StiScaleRangeList)
                rangeList = this.tvGauge.SelectedNode.Parent.Tag as StiScaleRangeList;

            if (rangeList != null)
            {
                rangeList.Ranges.Add(rangeBase);
                this.Build();
            }
            this.SelectedNodeByTag(this.tvGauge.Nodes, rangeBase);
        }

        /// <summary>
        /// Creates a custom value of the kind that matches the selected custom tick element (or the
        /// element owning the selected value) and appends it to that element's values.
        /// </summary>
        private void AddNewTickCustomValue()
        {
            StiCustomValueBase customValue = null;
            object tag = this.tvGauge.SelectedNode.Tag;
            if (tag is StiCustomValueBase || tag is IStiTickCustom)
            {
                // Each test accepts either a value or its owning element of the same kind, so
                // selecting either picks the same value type.
                if (tag is StiLinearTickLabelCustomValue || tag is StiLinearTickLabelCustom)
                    customValue = new StiLinearTickLabelCustomValue();
                
                else if (tag is StiLinearTickMarkCustomValue || tag is StiLinearTickMarkCustom)
                    customValue = new StiLinearTickMarkCustomValue();

                else if (tag is StiRadialTickLabelCustomValue || tag is StiRadialTickLabelCustom)
                    customValue = new StiRadialTickLabelCustomValue();

                else if (tag is StiRadialTickMarkCustomValue || tag is StiRadialTickMarkCustom)
                    customValue = new StiRadialTickMarkCustomValue();

                // When a value is selected, its owner is the parent node's Tag.
                if (tag is StiCustomValueBase)
                    tag = this.tvGauge.SelectedNode.Parent.Tag;
                (tag as IStiTickCustom).Values.Add(customValue);
                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Nodes, customValue);
            }
        }

        /// <summary>
        /// Adds an indicator range info to the selected bar, or to the bar owning the selected
        /// info, and selects it.
        /// </summary>
        private void AddNewBarRangeList()
        {
            StiIndicatorRangeInfo rangeInfo = null;
            object tag = this.tvGauge.SelectedNode.Tag;
            if (tag is StiBarBase || tag is StiIndicatorRangeInfo)
            {
                // Radial bars and radial infos get a radial info; any other bar or info gets a
                // linear one.
                if (tag is StiRadialBar || tag is StiRadialIndicatorRangeInfo)
                    rangeInfo = new StiRadialIndicatorRangeInfo();
                else
                    rangeInfo = new StiLinearIndicatorRangeInfo();

                if (tag is StiIndicatorRangeInfo)
                    tag = this.tvGauge.SelectedNode.Parent.Tag;
                (tag as StiBarBase).RangeList.Add(rangeInfo);
                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Nodes, rangeInfo);
            }
        }

        /// <summary>
        /// Appends a new filter to the selected state indicator, or to the indicator owning the
        /// selected filter, and selects the new node.
        /// </summary>
        private void AddNewStateIndicatorFilter()
        {
            object tag = this.tvGauge.SelectedNode.Tag;
            if (tag is StiStateIndicator || tag is StiStateIndicatorFilter)
            {
                if (tag is StiStateIndicatorFilter)
                    tag = this.tvGauge.SelectedNode.Parent.Tag;

                StiStateIndicatorFilter filter = new StiStateIndicatorFilter();
                (tag as StiStateIndicator).Filters.Add(filter);
                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Nodes, filter);
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the control when disposing is
        /// requested.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: ilButtons is filled from resources with icons at fixed indexes 0
        /// to 32 that Build refers to, the toolbar holds the add drop-down (with only the
        /// placeholder) plus remove, up and down buttons, the tree fills a left panel under the
        /// toolbar, and ciRoot starts empty with its PopupOpen wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCloudGaugeControl));
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.miAddNewItem = new ButtonItem();
            this.miEmpty = new LabelItem();
            this.btRemoveItem = new ButtonItem();
            this.btMoveUp = new ButtonItem();
            this.btMoveDown = new ButtonItem();
            this.tvGauge = new System.Windows.Forms.TreeView();
            this.toolBarPanel = new StiGroupLine();
            this.stiToolBar1 = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.contextMenuBar1 = new ContextMenuBar();
            this.ciRoot = new ButtonItem();
            this.toolBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).BeginInit();
            this.stiGroupLine1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // ilButtons
            // 
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            this.ilButtons.Images.SetKeyName(0, "Delete.png");
            this.ilButtons.Images.SetKeyName(1, "StyleUp.png");
            this.ilButtons.Images.SetKeyName(2, "StyleDown.png");
            this.ilButtons.Images.SetKeyName(3, "gauge.png");
            this.ilButtons.Images.SetKeyName(4, "linearScale.png");
            this.ilButtons.Images.SetKeyName(5, "radialScale.png");
            this.ilButtons.Images.SetKeyName(6, "linearTickMarkMajor.png");
            this.ilButtons.Images.SetKeyName(7, "linearTickMarkMinor.png");
            this.ilButtons.Images.SetKeyName(8, "linearTickMarkCustom.png");
            this.ilButtons.Images.SetKeyName(9, "linearTickLabelMajor.png");
            this.ilButtons.Images.SetKeyName(10, "linearTickLabelMinor.png");
            this.ilButtons.Images.SetKeyName(11, "linearTickLabelCustom.png");
            this.ilButtons.Images.SetKeyName(12, "linearRangeList.png");
            this.ilButtons.Images.SetKeyName(13, "linearBar.png");
            this.ilButtons.Images.SetKeyName(14, "linearMaker.png");
            this.ilButtons.Images.SetKeyName(15, "linearStateIndicator.png");
            this.ilButtons.Images.SetKeyName(16, "radialTickMarkMajor.png");
            this.ilButtons.Images.SetKeyName(17, "radialTickMarkMinor.png");
            this.ilButtons.Images.SetKeyName(18, "radialTickMarkCustom.png");
            this.ilButtons.Images.SetKeyName(19, "radialTickLabelMajor.png");
            this.ilButtons.Images.SetKeyName(20, "radialTickLabelMinor.png");
            this.ilButtons.Images.SetKeyName(21, "radialTickLabelCustom.png");
            this.ilButtons.Images.SetKeyName(22, "radialRangeList.png");
            this.ilButtons.Images.SetKeyName(23, "radialBar.png");
            this.ilButtons.Images.SetKeyName(24, "radialMarker.png");
            this.ilButtons.Images.SetKeyName(25, "needle.png");
            this.ilButtons.Images.SetKeyName(26, "radialStateIndicator.png");
            this.ilButtons.Images.SetKeyName(27, "linearRange.png");
            this.ilButtons.Images.SetKeyName(28, "radialRange.png");
            this.ilButtons.Images.SetKeyName(29, "barRangeList.png");
            this.ilButtons.Images.SetKeyName(30, "stateIndicatorFilter.png");
            this.ilButtons.Images.SetKeyName(31, "tickCustomValue.png");
            this.ilButtons.Images.SetKeyName(32, "gaugeNew.png");
            // 
            // miAddNewItem
            // 
            this.miAddNewItem.AutoExpandOnClick = true;
            this.miAddNewItem.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.miAddNewItem.Name = "miAddNewItem";
            this.miAddNewItem.SubItems.AddRange(new BaseItem[] {
            this.miEmpty});
            this.miAddNewItem.Text = "Add New Item";
            this.miAddNewItem.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.miAddNewItem_PopupOpen);
            this.miAddNewItem.PopupShowing += new System.EventHandler(this.miAddNewItem_PopupShowing);
            // 
            // miEmpty
            // 
            this.miEmpty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.miEmpty.BorderSide = Stimulsoft.Controls.Win.DotNetBar.eBorderSide.Bottom;
            this.miEmpty.BorderType = Stimulsoft.Controls.Win.DotNetBar.eBorderType.SingleLine;
            this.miEmpty.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.miEmpty.Name = "miEmpty";
            this.miEmpty.PaddingBottom = 1;
            this.miEmpty.PaddingLeft = 10;
            this.miEmpty.PaddingTop = 1;
            this.miEmpty.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.miEmpty.Text = "Loading...";
            // 
            // btRemoveItem
            // 
            this.btRemoveItem.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.btRemoveItem.ImageIndex = 0;
            this.btRemoveItem.Name = "btRemoveItem";
            this.btRemoveItem.Click += new System.EventHandler(this.btRemoveItem_Click);
            // 
            // btMoveUp
            // 
            this.btMoveUp.BeginGroup = true;
            this.btMoveUp.ImageIndex = 1;
            this.btMoveUp.Name = "btMoveUp";
            this.btMoveUp.Click += new System.EventHandler(this.btMoveUp_Click);
            // 
            // btMoveDown
            // 
            this.btMoveDown.ImageIndex = 2;
            this.btMoveDown.Name = "btMoveDown";
            this.btMoveDown.Text = "buttonItem6";
            this.btMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);
            // 
            // tvGauge
            // 
            this.tvGauge.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvGauge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGauge.HideSelection = false;
            this.tvGauge.ImageIndex = 3;
            this.tvGauge.ImageList = this.ilButtons;
            this.tvGauge.Location = new System.Drawing.Point(0, 0);
            this.tvGauge.Name = "tvGauge";
            this.tvGauge.SelectedImageIndex = 3;
            this.tvGauge.Size = new System.Drawing.Size(238, 512);
            this.tvGauge.TabIndex = 0;
            this.tvGauge.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGauge_AfterSelect);
            this.tvGauge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvGauge_KeyDown);
            // 
            // toolBarPanel
            // 
            this.toolBarPanel.BackColor = System.Drawing.Color.White;
            this.toolBarPanel.Controls.Add(this.stiToolBar1);
            this.toolBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBarPanel.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.toolBarPanel.LineStyle = Stimulsoft.Controls.StiLineStyle.Dotted;
            this.toolBarPanel.Location = new System.Drawing.Point(0, 0);
            this.toolBarPanel.Name = "toolBarPanel";
            this.toolBarPanel.Size = new System.Drawing.Size(753, 28);
            this.toolBarPanel.TabIndex = 75;
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.AccessibleDescription = "stiToolBar1 (stiToolBar1)";
            this.stiToolBar1.AccessibleName = "stiToolBar1";
            this.stiToolBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.stiToolBar1.BarType = Stimulsoft.Controls.Win.DotNetBar.eBarType.StatusBar;
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Top;
            this.stiToolBar1.DockTabStripHeight = 28;
            this.stiToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.stiToolBar1.Images = this.ilButtons;
            this.stiToolBar1.Items.AddRange(new BaseItem[] {
            this.miAddNewItem,
            this.btRemoveItem,
            this.btMoveUp,
            this.btMoveDown});
            this.stiToolBar1.Location = new System.Drawing.Point(0, 0);
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.stiToolBar1.RoundCorners = false;
            this.stiToolBar1.Size = new System.Drawing.Size(753, 25);
            this.stiToolBar1.Stretch = true;
            this.stiToolBar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.stiToolBar1.TabIndex = 72;
            this.stiToolBar1.TabStop = false;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.stiGroupLine1.Controls.Add(this.tvGauge);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Right;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Dotted;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 28);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.stiGroupLine1.Size = new System.Drawing.Size(240, 512);
            this.stiGroupLine1.TabIndex = 76;
            // 
            // contextMenuBar1
            // 
            this.contextMenuBar1.AntiAlias = true;
            this.contextMenuBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuBar1.Items.AddRange(new BaseItem[] {
            this.ciRoot});
            this.contextMenuBar1.Location = new System.Drawing.Point(0, 0);
            this.contextMenuBar1.Name = "contextMenuBar1";
            this.contextMenuBar1.Size = new System.Drawing.Size(75, 25);
            this.contextMenuBar1.Stretch = true;
            this.contextMenuBar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2003;
            this.contextMenuBar1.TabIndex = 75;
            this.contextMenuBar1.TabStop = false;
            this.contextMenuBar1.Text = "contextMenuBar1";
            // 
            // ciRoot
            // 
            this.ciRoot.AutoExpandOnClick = true;
            this.ciRoot.Name = "ciRoot";
            this.ciRoot.Text = "ContextMenu";
            this.ciRoot.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.ciRoot_PopupOpen);
            // 
            // StiCloudGaugeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.toolBarPanel);
            this.Controls.Add(this.contextMenuBar1);
            this.Name = "StiCloudGaugeControl";
            this.Size = new System.Drawing.Size(753, 540);
            this.toolBarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).EndInit();
            this.stiGroupLine1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion Methods
    }
}
