/*
 * Provides the tree-based editing panel for a gauge. The tree view mirrors the gauge's scales, the
 * elements of each scale and each element's sub-items, and the selected node's object is shown in
 * the property grid taken from the owning form. Build regenerates the whole tree from the gauge
 * after every add, remove or successful move, and keeps the previous selection by matching node
 * tags by reference. Selection changes set two dirty flags, so CheckState and SetVisibleItems
 * recompute which add commands are enabled the next time the toolbar drop-down or the context menu
 * opens. Both menus are built lazily on their first opening. Each add command attaches the new
 * object to the owner found from the selected node or its parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Report.Design.Gauge;

/// <summary>
/// Hosts a toolbar, the gauge tree inside a panel, and a context menu bar. The constructor needs
/// the owning StiCloudGaugeForm, which supplies the gauge and the property grid. The
/// IStiVisualThemeControl contract is met by RefreshThemeColors.
/// </summary>
[ToolboxItem(false)]
public class StiCloudGaugeControl : UserControl, IStiVisualThemeControl
{

    #region Methods

    /// <summary>
    /// Runs whenever the tree selection changes, including the programmatic selections made by
    /// Build and SelectedNodeByTag. It marks both menus for recomputation, shows the node's tag in
    /// the property grid, and sets the toolbar buttons. The gauge root cannot be removed or moved,
    /// any other node can be removed, and the move buttons depend on the tag's position among its
    /// siblings.
    /// </summary>
    private void TreeViewGauge_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Both flags are read and cleared by SetVisibleItems; without resetting them here the add
        // menus would keep the enabled states computed for the previous selection.
        this.updateContextMenu = true;
        this.updateMenu = true;

        // A null SelectedNode happens when the tree is empty or the selection has been cleared.
        if (tvGauge.SelectedNode != null)
        {
            var tag = tvGauge.SelectedNode.Tag;
            // The grid edits the model object held in the Tag, so changes made in the grid go
            // straight to the gauge.
            this.propertyGrid.SelectedObject = tag;
            // Any selected node offers at least the add-scale commands, so the drop-down is
            // enabled for every selection.
            this.miAddNewItem.Enabled = true;

            // The root node is the only node tagged with the gauge itself, so this test identifies
            // the root.
            if (tvGauge.SelectedNode.Tag is Report.Gauge.StiGauge)
            {
                this.btRemoveItem.Enabled = false;
                this.btMoveUp.Enabled = false;
                this.btMoveDown.Enabled = false;
            }
            else
            {
                this.btRemoveItem.Enabled = true;
                // The move buttons are enabled per direction from the object's index in its owning
                // list.
                CheckStateMoveButtons(tag);
            }
        }
        else
        {
            // With no selection there is nothing to edit or attach to, so every command is
            // disabled.
            this.propertyGrid.SelectedObject = null;
            this.miAddNewItem.Enabled = false;
            this.btRemoveItem.Enabled = false;
            this.btMoveUp.Enabled = false;
            this.btMoveDown.Enabled = false;
        }
    }

    private void TreeViewGauge_KeyDown(object sender, KeyEventArgs e)
    {
        // Delete is handled here, and Handled stops further processing of the key.
        if (e.KeyCode == Keys.Delete)
        {
            e.Handled = true;
            // The remove handler reads only the tree selection, never sender or the event args, so
            // passing null for both is fine.
            ButtonRemoveItem_Click(null, null);
        }
    }

    /// <summary>
    /// Fires as the toolbar drop-down is about to appear; CheckState(false) writes the enabled
    /// states of the mi* items that CreateMenu creates.
    /// </summary>
    private void ButtonAddNewItem_PopupShowing(object sender, EventArgs e)
    {
        CheckState(false);
    }

    /// <summary>
    /// One-shot handler that builds the drop-down items the first time the drop-down opens.
    /// </summary>
    private void ButtonAddNewItem_PopupOpen(object sender, EventArgs e)
    {
        // Unsubscribing first means CreateMenu runs only once, so the Loading placeholder is
        // removed once and the items are not added twice.
        miAddNewItem.PopupOpen -= ButtonAddNewItem_PopupOpen;

        CreateMenu();
    }

    /// <summary>
    /// Detaches the selected object from the collection owned by its parent node's tag, rebuilds
    /// the tree and selects a neighbour. The branch is chosen by the tag's type, and the parent tag
    /// is cast to the matching owner type. Each cast is valid only because Build places every
    /// object directly under its owner.
    /// </summary>
    private void ButtonRemoveItem_Click(object sender, EventArgs e)
    {
        // Sender and args are not used, which lets TreeViewGauge_KeyDown call this with nulls.
        var selectedNode = tvGauge.SelectedNode;

        if (selectedNode != null)
        {
            var tag = selectedNode.Tag;

            // The gauge root has no owning collection to be removed from.
            if (tag is Report.Gauge.StiGauge)
            {
                return;
            }

            // The next selection is chosen before removal, while the sibling nodes still exist.
            object selectedTag = null;

            // Prefer the previous sibling, else the next, else the parent. Example: with siblings
            // A, B, C, removing A (index 0) selects B, removing C (index 2) selects B, and
            // removing an only child selects its parent.
            if (selectedNode.Parent.Nodes.Count > 1)
            {
                var index = selectedNode.Parent.Nodes.IndexOf(selectedNode);
                selectedTag = index > 0 ? selectedNode.Parent.Nodes[index - 1].Tag : selectedNode.Parent.Nodes[index + 1].Tag;
            }
            else
            {
                selectedTag = selectedNode.Parent.Tag;
            }

            // The parent's tag is the owner whose collection holds the selected object.
            var parentTag = selectedNode.Parent.Tag;

            // Ranges sit under a range list node, custom values under a custom tick node,
            // indicator range infos under a bar, filters under a state indicator, scales under the
            // gauge root and other elements under a scale.
            if (tag is Stimulsoft.Report.Gauge.StiRangeBase)
            {
                ((Stimulsoft.Report.Gauge.StiScaleRangeList)parentTag).Ranges.Remove(
                    tag as Stimulsoft.Report.Gauge.StiRangeBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase)
            {
                ((Report.Gauge.Primitives.IStiTickCustom)parentTag).Values.Remove(
                    tag as Stimulsoft.Report.Gauge.StiCustomValueBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
            {
                ((Stimulsoft.Report.Gauge.StiBarBase)parentTag).RangeList.Remove(
                    tag as Stimulsoft.Report.Gauge.StiIndicatorRangeInfo);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
            {
                ((Stimulsoft.Report.Gauge.StiStateIndicator)parentTag).Filters.Remove(
                    tag as Stimulsoft.Report.Gauge.StiStateIndicatorFilter);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiElementBase)
            {
                // Inside the element branch, scales are removed from the gauge's Scales and every
                // other gauge element from its scale's Items.
                if (tag is Stimulsoft.Report.Gauge.StiScaleBase)
                {
                    ((Report.Gauge.StiGauge)parentTag).Scales.Remove(tag as Stimulsoft.Report.Gauge.StiScaleBase);
                }
                else if (tag is Stimulsoft.Report.Gauge.StiGaugeElement)
                {
                    ((Stimulsoft.Report.Gauge.StiScaleBase)parentTag).Items.Remove(
                        tag as Stimulsoft.Report.Gauge.StiGaugeElement);
                }
            }

            // The removed object is no longer in the gauge, so Build falls back to the root. The
            // neighbour chosen above is then selected explicitly, and if it is not found the root
            // stays selected.
            Build();
            SelectedNodeByTag(tvGauge.Nodes, selectedTag);
        }
    }

    /// <summary>
    /// Moves the selected object one place up in its owning collection, dispatching on the tag type
    /// in the same way as removal. The collection's MoveUp result is kept in moved. Build later
    /// reselects the moved object because it is still the same reference.
    /// </summary>
    private void ButtonMoveUp_Click(object sender, EventArgs e)
    {
        var selectedNode = tvGauge.SelectedNode;

        if (selectedNode != null)
        {
            var tag = selectedNode.Tag;

            // The root has no owning list to move within.
            if (tag is Report.Gauge.StiGauge)
            {
                return;
            }

            var parentTag = selectedNode.Parent.Tag;
            // Stays false when the tag matches none of the branches, so nothing is rebuilt.
            var moved = false;

            if (tag is Stimulsoft.Report.Gauge.StiRangeBase)
            {
                moved = ((Stimulsoft.Report.Gauge.StiScaleRangeList)parentTag).Ranges.MoveUp(
                    tag as Stimulsoft.Report.Gauge.StiRangeBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase)
            {
                moved = ((Report.Gauge.Primitives.IStiTickCustom)parentTag).Values.MoveUp(
                    tag as Stimulsoft.Report.Gauge.StiCustomValueBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
            {
                moved = ((Stimulsoft.Report.Gauge.StiBarBase)parentTag).RangeList.MoveUp(
                    tag as Stimulsoft.Report.Gauge.StiIndicatorRangeInfo);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
            {
                moved = ((Stimulsoft.Report.Gauge.StiStateIndicator)parentTag).Filters.MoveUp(
                    tag as Stimulsoft.Report.Gauge.StiStateIndicatorFilter);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiScaleBase)
            {
                // The branch order puts scales before other gauge elements.
                moved = ((Report.Gauge.StiGauge)parentTag).Scales.MoveUp(tag as Stimulsoft.Report.Gauge.StiScaleBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiGaugeElement)
            {
                moved = ((Stimulsoft.Report.Gauge.StiScaleBase)parentTag).Items.MoveUp(
                    tag as Stimulsoft.Report.Gauge.StiGaugeElement);
            }

            // Rebuilding only on a reported move leaves the tree, its selection and the editor
            // untouched when the object was already at the top.
            if (moved)
                Build();
        }
    }

    /// <summary>
    /// Mirror of ButtonMoveUp_Click that calls each collection's MoveDown; keep both type chains in
    /// the same order when extending either one.
    /// </summary>
    private void ButtonMoveDown_Click(object sender, EventArgs e)
    {
        var selectedNode = tvGauge.SelectedNode;

        if (selectedNode != null)
        {
            var tag = selectedNode.Tag;

            if (tag is Report.Gauge.StiGauge)
            {
                return;
            }

            var parentTag = selectedNode.Parent.Tag;
            // As in the move-up handler, moved decides whether the tree is rebuilt.
            var moved = false;
            if (tag is Stimulsoft.Report.Gauge.StiRangeBase)
            {
                moved = ((Stimulsoft.Report.Gauge.StiScaleRangeList)parentTag).Ranges.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiRangeBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase)
            {
                moved = ((Report.Gauge.Primitives.IStiTickCustom)parentTag).Values.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiCustomValueBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
            {
                moved = ((Stimulsoft.Report.Gauge.StiBarBase)parentTag).RangeList.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiIndicatorRangeInfo);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
            {
                moved = ((Stimulsoft.Report.Gauge.StiStateIndicator)parentTag).Filters.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiStateIndicatorFilter);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiScaleBase)
            {
                moved = ((Report.Gauge.StiGauge)parentTag).Scales.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiScaleBase);
            }
            else if (tag is Stimulsoft.Report.Gauge.StiGaugeElement)
            {
                moved = ((Stimulsoft.Report.Gauge.StiScaleBase)parentTag).Items.MoveDown(
                    tag as Stimulsoft.Report.Gauge.StiGaugeElement);
            }

            // Skipping Build when nothing moved also skips the editor refresh that Build triggers.
            if (moved)
                Build();
        }
    }

    /// <summary>
    /// Each scale command carries the Type of scale to create in its Tag, which CreateMenu or
    /// CreateContextMenu sets. The object comes from StiActivator.CreateObject, is cast with as,
    /// and is handed to AddNewScale.
    /// </summary>
    private void ButtonAddNewScale_Click(object sender, EventArgs e)
    {
        // Sender is assumed to be a StiButtonItemX; every item wired to this handler is one.
        var rangeListType = ((StiButtonItemX)sender).Tag as Type;

        var scale = StiActivator.CreateObject(rangeListType) as Stimulsoft.Report.Gauge.StiScaleBase;

        AddNewScale(scale, rangeListType);
    }

    /// <summary>
    /// Shared by every element command of both menus; the element that is created depends solely on
    /// the Type stored in the clicked item's Tag.
    /// </summary>
    private void ButtonAddNewGaugeElement_Click(object sender, EventArgs e)
    {
        var type = ((StiButtonItemX)sender).Tag as Type;

        // The new element is then attached to the selected scale, or to the scale of the selected
        // element, by AddNewGaugeElement.
        var element = StiActivator.CreateObject(type) as Stimulsoft.Report.Gauge.StiGaugeElement;

        AddNewGaugeElement(element, type);
    }

    /// <summary>
    /// Used by the linear and radial range commands; the new range goes into the range list found
    /// from the selection.
    /// </summary>
    private void ButtonAddNewRange_Click(object sender, EventArgs e)
    {
        var type = ((StiButtonItemX)sender).Tag as Type;

        var rangeBase = StiActivator.CreateObject(type) as Stimulsoft.Report.Gauge.StiRangeBase;

        AddNewRange(rangeBase);
    }

    /// <summary>
    /// This command and the two below carry no Type in their Tag; the kind of object created is
    /// derived from the selected node instead.
    /// </summary>
    private void ButtonAddNewTickCustomValue_Click(object sender, EventArgs e)
    {
        AddNewTickCustomValue();
    }

    private void ButtonAddNewBarRangeList_Click(object sender, EventArgs e)
    {
        AddNewBarRangeList();
    }

    private void ButtonAddNewStateIndicatorFilter_Click(object sender, EventArgs e)
    {
        AddNewStateIndicatorFilter();
    }


    /// <summary>
    /// Cancels the popup when the right-click is not over a node, so the menu opens only for a
    /// concrete tree item. The node under the mouse is selected first, which fires AfterSelect and
    /// sets the dirty flags before CheckState(true) runs.
    /// </summary>
    private void ContextMenuRoot_PopupOpen(object sender, PopupOpenEventArgs e)
    {
        // MousePosition is in screen coordinates, while GetNodeAt needs coordinates relative to
        // the tree's client area.
        var point = Control.MousePosition;
        point = tvGauge.PointToClient(point);

        var node = tvGauge.GetNodeAt(point);

        if (node == null)
        {
            e.Cancel = true;
            return;
        }

        // Right-clicking moves the selection, so the add commands then act on the clicked node.
        tvGauge.SelectedNode = node;

        // ciRoot has no sub-items until the first opening, so this builds the context menu once
        // and reuses it afterwards.
        if (ciRoot.SubItems.Count == 0)
        {
            CreateContextMenu();
        }

        // Runs after the menu exists, because SetVisibleItems writes to the ci* items.
        CheckState(true);
    }

    /// <summary>
    /// The tooltips reuse localization entries from the dictionary designer and chart sections for
    /// the delete and move texts, wrapped by StiHint.CreateHint.
    /// </summary>
    private void Localize()
    {
        this.toolTip1.SetToolTip(btRemoveItem, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete")));
        this.toolTip1.SetToolTip(btMoveUp, StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesUp")));
        this.toolTip1.SetToolTip(btMoveDown, StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesDown")));
    }

    /// <summary>
    /// Recreates every tree node from the gauge and restores the selection. The tag of the current
    /// selection is saved in lastSelectedObject, and each builder compares its objects with it by
    /// reference and records the matching new node in selectedNode. After the tree is filled, that
    /// node is selected, or the gauge root when nothing matched. Both fields are then cleared, so
    /// they hold values only while Build runs.
    /// </summary>
    private void Build()
    {
        if (tvGauge.SelectedNode != null)
        {
            // Saved before Clear, because Clear discards the old nodes and with them the current
            // selection.
            this.lastSelectedObject = tvGauge.SelectedNode.Tag;
        }

        tvGauge.SuspendLayout();
        tvGauge.Nodes.Clear();

        // Image indices refer to positions in the image list that DoScaling fills: 3 is the gauge
        // image, 4 the linear scale, 5 the radial scale, and so on up to 31 for tick custom
        // values.
        var gaugeNode = new TreeNode(gauge.Name, 3, 3);
        gaugeNode.Tag = gauge;

        // Scales are added in the order of gauge.Scales, which is the order the move buttons
        // change.
        foreach (Stimulsoft.Report.Gauge.StiScaleBase scale in gauge.Scales)
        {
            TreeNode scaleNode = null;

            // Any scale that is not a StiLinearScale is built as a radial scale.
            if (scale is Stimulsoft.Report.Gauge.StiLinearScale)
            {
                scaleNode = new TreeNode("LinearScale", 4, 4);
                BuildLinearScale(scale as Stimulsoft.Report.Gauge.StiLinearScale, scaleNode);
            }
            else
            {
                scaleNode = new TreeNode("RadialScale", 5, 5);
                BuildRadialScale(scale as Stimulsoft.Report.Gauge.StiRadialScale, scaleNode);
            }

            // The scale itself is the tag, which the remove, move and add handlers cast back.
            scaleNode.Tag = scale;
            gaugeNode.Nodes.Add(scaleNode);

            // The comparison is by reference, so a scale is reselected only if it is the same
            // instance that was selected before the rebuild.
            if (this.lastSelectedObject == scale)
            {
                this.selectedNode = scaleNode;
            }
        }

        tvGauge.Nodes.Add(gaugeNode);
        // Expanding everything shows every node after each rebuild, regardless of what the user
        // had collapsed.
        tvGauge.ExpandAll();

        // Falling back to Nodes[0], the gauge root, ensures a selection after every rebuild, for
        // example after the selected object was removed.
        tvGauge.SelectedNode = this.selectedNode == null ? tvGauge.Nodes[0] : this.selectedNode;

        tvGauge.ResumeLayout(false);

        // Every rebuild ends here, so each add, each remove and each successful move also reaches
        // the owning editor through RefreshElementView.
        editor.RefreshElementView();

        // Clearing both fields stops a stale object or node from a previous rebuild from being
        // reselected next time.
        this.lastSelectedObject = null;
        this.selectedNode = null;
    }

    /// <summary>
    /// Adds a child node for each item of a linear scale in Items order, choosing the label and
    /// image index by the item's concrete type. Items that match none of the tested types get no
    /// node. Custom ticks, range lists, bars and state indicators also receive their own child
    /// nodes.
    /// </summary>
    private void BuildLinearScale(Stimulsoft.Report.Gauge.StiLinearScale scale, TreeNode scaleNode)
    {
        foreach (Stimulsoft.Report.Gauge.StiGaugeElement element in scale.Items)
        {
            TreeNode elementNode = null;

            if (element is Stimulsoft.Report.Gauge.StiLinearTickMarkMajor)
            {
                elementNode = new TreeNode("TickMarkMajor", 6, 6);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearTickMarkMinor)
            {
                elementNode = new TreeNode("TickMarkMinor", 7, 7);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearTickMarkCustom)
            {
                elementNode = new TreeNode("TickMarkCustom", 8, 8);
                // Custom ticks get one child per custom value, so the tick-custom-value commands
                // can find their owner from the tree.
                BuildTickCustom(element as Report.Gauge.Primitives.IStiTickCustom, elementNode, 8);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearTickLabelMajor)
            {
                elementNode = new TreeNode("TickLabelMajor", 9, 9);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearTickLabelMinor)
            {
                elementNode = new TreeNode("TickLabelMinor", 10, 10);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearTickLabelCustom)
            {
                elementNode = new TreeNode("TickLabelCustom", 11, 11);
                BuildTickCustom(element as Report.Gauge.Primitives.IStiTickCustom, elementNode, 11);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearRangeList)
            {
                elementNode = new TreeNode("RangeList", 12, 12);
                // The range list node receives one child per range.
                BuildLinearRangeList(element as Stimulsoft.Report.Gauge.StiLinearRangeList, elementNode);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearBar)
            {
                elementNode = new TreeNode("LinearBar", 13, 13);
                // Bars receive one child per indicator range info.
                BuildBar(element as Stimulsoft.Report.Gauge.StiBarBase, elementNode, 13);
            }
            else if (element is Stimulsoft.Report.Gauge.StiLinearMarker)
            {
                elementNode = new TreeNode("LinearMarker", 14, 14);
            }
            else if (element is Stimulsoft.Report.Gauge.StiStateIndicator)
            {
                elementNode = new TreeNode("StateIndicator", 15, 15);
                // State indicators receive one child per filter.
                BuildIndicatorState(element as Stimulsoft.Report.Gauge.StiStateIndicator, elementNode, 15);
            }

            // elementNode stays null for unrecognised item types, and those items are skipped.
            if (elementNode != null)
            {
                elementNode.Tag = element;
                scaleNode.Nodes.Add(elementNode);

                // Same reference test as for scales, applied at element level.
                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }
    }

    /// <summary>
    /// Radial counterpart of BuildLinearScale, with images 16 to 26. It also recognises StiNeedle,
    /// which the linear builder does not.
    /// </summary>
    private void BuildRadialScale(Stimulsoft.Report.Gauge.StiRadialScale scale, TreeNode scaleNode)
    {
        foreach (Stimulsoft.Report.Gauge.StiGaugeElement element in scale.Items)
        {
            TreeNode elementNode = null;

            if (element is Stimulsoft.Report.Gauge.StiRadialTickMarkMajor)
            {
                elementNode = new TreeNode("TickMarkMajor", 16, 16);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialTickMarkMinor)
            {
                elementNode = new TreeNode("TickMarkMinor", 17, 17);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialTickMarkCustom)
            {
                elementNode = new TreeNode("TickMarkCustom", 18, 18);
                // The same BuildTickCustom helper serves linear and radial custom ticks.
                BuildTickCustom(element as Report.Gauge.Primitives.IStiTickCustom, elementNode, 18);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialTickLabelMajor)
            {
                elementNode = new TreeNode("TickLabelMajor", 19, 19);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialTickLabelMinor)
            {
                elementNode = new TreeNode("TickLabelMinor", 20, 20);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialTickLabelCustom)
            {
                elementNode = new TreeNode("TickLabelCustom", 21, 21);
                BuildTickCustom(element as Report.Gauge.Primitives.IStiTickCustom, elementNode, 21);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialRangeList)
            {
                elementNode = new TreeNode("RangeList", 22, 22);
                BuildRadialRangeList(element as Stimulsoft.Report.Gauge.StiRadialRangeList, elementNode);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialBar)
            {
                elementNode = new TreeNode("RadialBar", 23, 23);
                BuildBar(element as Stimulsoft.Report.Gauge.StiBarBase, elementNode, 23);
            }
            else if (element is Stimulsoft.Report.Gauge.StiRadialMarker)
            {
                elementNode = new TreeNode("RadialMarker", 24, 24);
            }
            else if (element is Stimulsoft.Report.Gauge.StiNeedle)
            {
                // Needles exist only under radial scales in this tree.
                elementNode = new TreeNode("Needle", 25, 25);
            }
            else if (element is Stimulsoft.Report.Gauge.StiStateIndicator)
            {
                elementNode = new TreeNode("StateIndicator", 26, 26);
                BuildIndicatorState(element as Stimulsoft.Report.Gauge.StiStateIndicator, elementNode, 26);
            }

            if (elementNode != null)
            {
                elementNode.Tag = element;
                scaleNode.Nodes.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }
    }

    /// <summary>
    /// Each range node shows its bounds with image 27; for example, a range from 0 to 50 is
    /// labelled Range: 0-50.
    /// </summary>
    private void BuildLinearRangeList(Stimulsoft.Report.Gauge.StiLinearRangeList rangeList, TreeNode rangeListNode)
    {
        foreach (Stimulsoft.Report.Gauge.StiLinearRange range in rangeList.Ranges)
        {
            // The label is composed at build time, so after a range's bounds are edited in the
            // grid the label shows the old values until the next rebuild.
            var rangeNode = new TreeNode($"Range: {range.StartValue}-{range.EndValue}", 27, 27);
            rangeNode.Tag = range;

            rangeListNode.Nodes.Add(rangeNode);

            if (this.lastSelectedObject == range)
            {
                this.selectedNode = rangeNode;
            }
        }
    }

    /// <summary>
    /// Same as the linear version, but with image 28.
    /// </summary>
    private void BuildRadialRangeList(Stimulsoft.Report.Gauge.StiRadialRangeList rangeList, TreeNode rangeListNode)
    {
        foreach (Stimulsoft.Report.Gauge.StiRadialRange range in rangeList.Ranges)
        {
            var rangeNode = new TreeNode($"Range: {range.StartValue}-{range.EndValue}", 28 , 28);
            rangeNode.Tag = range;

            rangeListNode.Nodes.Add(rangeNode);

            if (this.lastSelectedObject == range)
            {
                this.selectedNode = rangeNode;
            }
        }
    }

    /// <summary>
    /// Adds one node per custom value, labelled with the value's LocalizedName and Value and always
    /// shown with image 31.
    /// </summary>
    private void BuildTickCustom(Report.Gauge.Primitives.IStiTickCustom tickCustom, TreeNode rootNode, int imageIndex)
    {
        foreach (Stimulsoft.Report.Gauge.StiCustomValueBase value in tickCustom.Values)
        {
            // For example, a value whose Value is 25 shows its localized name followed by ":
            // Value=25".
            var tickCustomValueNode = new TreeNode($"{value.LocalizedName}: Value={value.Value}", 31, 31);
            tickCustomValueNode.Tag = value;

            rootNode.Nodes.Add(tickCustomValueNode);

            if (this.lastSelectedObject == value)
            {
                this.selectedNode = tickCustomValueNode;
            }
        }
    }

    /// <summary>
    /// Adds one node per indicator range info of a bar, labelled with IndicatorRangeInfo: Value=
    /// and its value, using image 29.
    /// </summary>
    private void BuildBar(Stimulsoft.Report.Gauge.StiBarBase bar, TreeNode rootNode, int imageIndex)
    {
        foreach (Stimulsoft.Report.Gauge.StiIndicatorRangeInfo rangeInfo in bar.RangeList)
        {
            var rangeInfoNode = new TreeNode("IndicatorRangeInfo: Value=" + rangeInfo.Value, 29, 29);
            rangeInfoNode.Tag = rangeInfo;

            rootNode.Nodes.Add(rangeInfoNode);

            if (this.lastSelectedObject == rangeInfo)
            {
                this.selectedNode = rangeInfoNode;
            }
        }
    }

    /// <summary>
    /// Adds one node per filter, labelled by the filter's ToString and shown with image 30.
    /// </summary>
    private void BuildIndicatorState(Stimulsoft.Report.Gauge.StiStateIndicator indicator, TreeNode rootNode, int imageIndex)
    {
        foreach (Stimulsoft.Report.Gauge.StiStateIndicatorFilter filter in indicator.Filters)
        {
            var rangeInfoNode = new TreeNode(filter.ToString(), 30, 30);
            rangeInfoNode.Tag = filter;

            rootNode.Nodes.Add(rangeInfoNode);

            // Same reference test, so a filter that moved within its list stays selected after the
            // rebuild.
            if (this.lastSelectedObject == filter)
            {
                this.selectedNode = rangeInfoNode;
            }
        }
    }

    /// <summary>
    /// Depth-first pre-order search that selects the first node whose Tag is the given object by
    /// reference and returns true, searching children before later siblings. When nothing matches,
    /// for instance for an object that was never added, it returns false and leaves the selection
    /// unchanged.
    /// </summary>
    private bool SelectedNodeByTag(TreeNodeCollection nodes, object tag)
    {
        foreach (TreeNode node in nodes)
        {
            // Setting SelectedNode fires AfterSelect, which updates the property grid and the
            // buttons.
            if (node.Tag == tag)
            {
                this.tvGauge.SelectedNode = node;
                return true;
            }

            if (node.Nodes.Count > 0)
            {
                // The recursive result stops the outer loop as soon as a match is found deeper in
                // the tree.
                var isFind = SelectedNodeByTag(node.Nodes, tag);

                if (isFind) return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds the toolbar's Add New Item drop-down: two group items holding the radial and linear
    /// element commands, then the range, tick custom value, filter and bar range list commands.
    /// Commands whose created object depends on a type carry that Type in Tag, and the shared click
    /// handlers read it back. Called only from the one-shot ButtonAddNewItem_PopupOpen.
    /// </summary>
    private void CreateMenu()
    {
        SuspendLayout();
        // Index 0 is the Loading placeholder added in InitializeComponent; it is removed and its
        // field cleared before the real items are added.
        this.miAddNewItem.SubItems.RemoveAt(0);
        miEmpty = null;

        // Every item is a new instance, so until this method runs the mi* fields that
        // SetVisibleItems writes to are null.
        this.miGroupRadialScale = new StiButtonItemX();
        this.miAddRadialScale = new StiButtonItemX();
        this.miAddRadialTickMarkMajor = new StiButtonItemX();
        this.miAddRadialTickMarkMinor = new StiButtonItemX();
        this.miAddRadialTickMarkCustom = new StiButtonItemX();
        this.miAddRadialTickLabelMajor = new StiButtonItemX();
        this.miAddRadialTickLabelMinor = new StiButtonItemX();
        this.miAddRadialTickLabelCustom = new StiButtonItemX();
        this.miAddRadialRangeList = new StiButtonItemX();
        this.miAddRadialBar = new StiButtonItemX();
        this.miAddRadialMarker = new StiButtonItemX();
        this.miAddNeedle = new StiButtonItemX();
        this.miAddRadialStateIndicator = new StiButtonItemX();

        this.miGroupLinearScale = new StiButtonItemX();
        this.miAddLinearScale = new StiButtonItemX();
        this.miAddLinearTickMarkMajor = new StiButtonItemX();
        this.miAddLinearTickMarkMinor = new StiButtonItemX();
        this.miAddLinearTickMarkCustom = new StiButtonItemX();
        this.miAddLinearTickLabelMajor = new StiButtonItemX();
        this.miAddLinearTickLabelMinor = new StiButtonItemX();
        this.miAddLinearTickLabelCustom = new StiButtonItemX();
        this.miAddLinearRangeList = new StiButtonItemX();
        this.miAddLinearBar = new StiButtonItemX();
        this.miAddLinearMarker = new StiButtonItemX();
        this.miAddLinearStateIndicator = new StiButtonItemX();

        this.miAddRadialRange = new StiButtonItemX();
        this.miAddLinearRange = new StiButtonItemX();
        this.miAddTickCustomValue = new StiButtonItemX();
        this.miAddStateIndicatorFilter = new StiButtonItemX();
        this.miAddBarRangeList = new StiButtonItemX();

        #region miGroupRadialScale

        // The group item only opens its sub-items and has no click handler.
        this.miGroupRadialScale.Image = StiReportDesignImages.Gauge.RadialScale();
        this.miGroupRadialScale.Text = "Radial Scale";
        this.miGroupRadialScale.SubItems.AddRange(
            new BaseItem[]
            {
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
                this.miAddRadialStateIndicator
            });

        #endregion

        #region miAddRadialScale

        this.miAddRadialScale.Image = StiReportDesignImages.Gauge.RadialScale();
        // This Type is what ButtonAddNewScale_Click instantiates.
        this.miAddRadialScale.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialScale);
        this.miAddRadialScale.Text = "Radial Scale";
        this.miAddRadialScale.Click += ButtonAddNewScale_Click;

        #endregion

        #region miAddRadialTickMarkMajor

        // BeginGroup marks the start of a new group inside the drop-down, here separating the
        // scale command from the element commands.
        this.miAddRadialTickMarkMajor.BeginGroup = true;
        this.miAddRadialTickMarkMajor.Image = StiReportDesignImages.Gauge.RadialTickMarkMajor();
        this.miAddRadialTickMarkMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkMajor);
        this.miAddRadialTickMarkMajor.Text = "Radial Tick Mark Major";
        this.miAddRadialTickMarkMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialTickMarkMinor

        this.miAddRadialTickMarkMinor.Image = StiReportDesignImages.Gauge.RadialTickMarkMinor();
        this.miAddRadialTickMarkMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkMinor);
        this.miAddRadialTickMarkMinor.Text = "Radial Tick Mark Minor";
        this.miAddRadialTickMarkMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialTickMarkCustom

        this.miAddRadialTickMarkCustom.Image = StiReportDesignImages.Gauge.RadialTickMarkCustom();
        this.miAddRadialTickMarkCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkCustom);
        this.miAddRadialTickMarkCustom.Text = "Radial Tick Mark Custom";
        this.miAddRadialTickMarkCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialTickLabelMajor

        this.miAddRadialTickLabelMajor.Image = StiReportDesignImages.Gauge.RadialTickLabelMajor();
        this.miAddRadialTickLabelMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelMajor);
        this.miAddRadialTickLabelMajor.Text = "Radial Tick Label Major";
        this.miAddRadialTickLabelMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialTickLabelMinor

        this.miAddRadialTickLabelMinor.Image = StiReportDesignImages.Gauge.RadialTickLabelMinor();
        this.miAddRadialTickLabelMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelMinor);
        this.miAddRadialTickLabelMinor.Text = "Radial Tick Label Minor";
        this.miAddRadialTickLabelMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialTickLabelCustom

        this.miAddRadialTickLabelCustom.Image = StiReportDesignImages.Gauge.RadialTickLabelCustom();
        this.miAddRadialTickLabelCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelCustom);
        this.miAddRadialTickLabelCustom.Text = "Radial Tick Label Custom";
        this.miAddRadialTickLabelCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialRangeList

        // Range lists, bars and state indicators each start their own group.
        this.miAddRadialRangeList.BeginGroup = true;
        this.miAddRadialRangeList.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialRangeList);
        this.miAddRadialRangeList.Image = StiReportDesignImages.Gauge.RadialRange();
        this.miAddRadialRangeList.Text = "Radial Range List";
        this.miAddRadialRangeList.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialBar

        this.miAddRadialBar.BeginGroup = true;
        this.miAddRadialBar.Image = StiReportDesignImages.Gauge.RadialBar();
        this.miAddRadialBar.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialBar);
        this.miAddRadialBar.Text = "Radial Bar";
        this.miAddRadialBar.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialMarker

        this.miAddRadialMarker.Image = StiReportDesignImages.Gauge.RadialMarker();
        this.miAddRadialMarker.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialMarker);
        this.miAddRadialMarker.Text = "Radial Marker";
        this.miAddRadialMarker.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddNeedle

        this.miAddNeedle.Image = StiReportDesignImages.Gauge.Needle();
        this.miAddNeedle.Tag = typeof(Stimulsoft.Report.Gauge.StiNeedle);
        this.miAddNeedle.Text = "Needle";
        this.miAddNeedle.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialStateIndicator

        this.miAddRadialStateIndicator.BeginGroup = true;
        this.miAddRadialStateIndicator.Image = StiReportDesignImages.Gauge.RadialStateIndicator();
        // The radial and linear state indicator commands both create a StiStateIndicator; the
        // target scale comes from the selection, not from the type.
        this.miAddRadialStateIndicator.Tag = typeof(Stimulsoft.Report.Gauge.StiStateIndicator);
        this.miAddRadialStateIndicator.Text = "State Indicator";
        this.miAddRadialStateIndicator.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miGroupLinearScale

        this.miGroupLinearScale.Image = StiReportDesignImages.Gauge.LinearScale();
        this.miGroupLinearScale.Text = "Linear Scale";
        this.miGroupLinearScale.SubItems.AddRange(
            new BaseItem[]
            {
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
                this.miAddLinearStateIndicator
            });

        #endregion

        #region miAddLinearScale

        this.miAddLinearScale.Image = StiReportDesignImages.Gauge.LinearScale();
        this.miAddLinearScale.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearScale);
        this.miAddLinearScale.Text = "Linear Scale";
        this.miAddLinearScale.Click += ButtonAddNewScale_Click;

        #endregion

        #region miAddLinearTickMarkMajor

        this.miAddLinearTickMarkMajor.BeginGroup = true;
        this.miAddLinearTickMarkMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkMajor);
        this.miAddLinearTickMarkMajor.Image = StiReportDesignImages.Gauge.LinearTickMarkMajor();
        this.miAddLinearTickMarkMajor.Text = "Linear Tick Mark Major";
        this.miAddLinearTickMarkMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearTickMarkMinor

        this.miAddLinearTickMarkMinor.Image = StiReportDesignImages.Gauge.LinearTickMarkMinor();
        this.miAddLinearTickMarkMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkMinor);
        this.miAddLinearTickMarkMinor.Text = "Linear Tick Mark Minor";
        this.miAddLinearTickMarkMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearTickMarkCustom

        this.miAddLinearTickMarkCustom.Image = StiReportDesignImages.Gauge.LinearTickMarkCustom();
        this.miAddLinearTickMarkCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkCustom);
        this.miAddLinearTickMarkCustom.Text = "Linear Tick Mark Custom";
        this.miAddLinearTickMarkCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearTickLabelMajor

        this.miAddLinearTickLabelMajor.Image = StiReportDesignImages.Gauge.LinearTickLabelMajor();
        this.miAddLinearTickLabelMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelMajor);
        this.miAddLinearTickLabelMajor.Text = "Linear Tick Label Major";
        this.miAddLinearTickLabelMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearTickLabelMinor

        this.miAddLinearTickLabelMinor.Image = StiReportDesignImages.Gauge.LinearTickLabelMinor();
        this.miAddLinearTickLabelMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelMinor);
        this.miAddLinearTickLabelMinor.Text = "Linear Tick Label Minor";
        this.miAddLinearTickLabelMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearTickLabelCustom

        this.miAddLinearTickLabelCustom.Image = StiReportDesignImages.Gauge.LinearTickLabelCustom();
        this.miAddLinearTickLabelCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelCustom);
        this.miAddLinearTickLabelCustom.Text = "Linear Tick Label Custom";
        this.miAddLinearTickLabelCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearRangeList

        // The linear group uses the same grouping as the radial one, minus the needle.
        this.miAddLinearRangeList.BeginGroup = true;
        this.miAddLinearRangeList.Image = StiReportDesignImages.Gauge.LinearRange();
        this.miAddLinearRangeList.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearRangeList);
        this.miAddLinearRangeList.Text = "Linear Range List";
        this.miAddLinearRangeList.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearBar

        this.miAddLinearBar.BeginGroup = true;
        this.miAddLinearBar.Image = StiReportDesignImages.Gauge.LinearBar();
        this.miAddLinearBar.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearBar);
        this.miAddLinearBar.Text = "Linear Bar";
        this.miAddLinearBar.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearMarker

        this.miAddLinearMarker.Image = StiReportDesignImages.Gauge.LinearMaker();
        this.miAddLinearMarker.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearMarker);
        this.miAddLinearMarker.Text = "Linear Marker";
        this.miAddLinearMarker.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddLinearStateIndicator

        this.miAddLinearStateIndicator.BeginGroup = true;
        this.miAddLinearStateIndicator.Tag = typeof(Stimulsoft.Report.Gauge.StiStateIndicator);
        this.miAddLinearStateIndicator.Image = StiReportDesignImages.Gauge.LinearStateIndicator();
        this.miAddLinearStateIndicator.Text = "State Indicator";
        this.miAddLinearStateIndicator.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region miAddRadialRange

        // The range commands are top-level items that target a range list, which AddNewRange finds
        // from the selection.
        this.miAddRadialRange.BeginGroup = true;
        this.miAddRadialRange.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialRange);
        this.miAddRadialRange.Image = StiReportDesignImages.Gauge.RadialRangeList();
        this.miAddRadialRange.Text = "Radial Range";
        this.miAddRadialRange.Click += ButtonAddNewRange_Click;

        #endregion

        #region miAddLinearRange

        this.miAddLinearRange.Image = StiReportDesignImages.Gauge.LinearRangeList();
        this.miAddLinearRange.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearRange);
        this.miAddLinearRange.Text = "Linear Range";
        this.miAddLinearRange.Click += ButtonAddNewRange_Click;

        #endregion

        #region miAddTickCustomValue

        // There is no Tag here, because AddNewTickCustomValue decides the value type from the
        // selected custom tick or value.
        this.miAddTickCustomValue.BeginGroup = true;
        this.miAddTickCustomValue.Image = StiReportDesignImages.Gauge.TickCustomValue();
        this.miAddTickCustomValue.Text = "Tick Custom Value";
        this.miAddTickCustomValue.Click += this.ButtonAddNewTickCustomValue_Click;

        #endregion

        #region miAddStateIndicatorFilter

        // Like the tick custom value command, this one has no Tag; AddNewStateIndicatorFilter
        // always creates a StiStateIndicatorFilter.
        this.miAddStateIndicatorFilter.BeginGroup = true;
        this.miAddStateIndicatorFilter.Image = StiReportDesignImages.Gauge.StateIndicatorFilter();
        this.miAddStateIndicatorFilter.Text = "State Indicator Filter";
        this.miAddStateIndicatorFilter.Click += this.ButtonAddNewStateIndicatorFilter_Click;

        #endregion

        #region miAddBarRangeList

        // AddNewBarRangeList picks the linear or radial range info from the selected bar, so no
        // Tag is needed.
        this.miAddBarRangeList.BeginGroup = true;
        this.miAddBarRangeList.Image = StiReportDesignImages.Gauge.BarRangeList();
        this.miAddBarRangeList.Text = "Bar Range List";
        this.miAddBarRangeList.Click += this.ButtonAddNewBarRangeList_Click;

        #endregion

        #region miAddNewItem

        // The top-level order here matches the context menu built in CreateContextMenu.
        this.miAddNewItem.SubItems.AddRange(
            new BaseItem[]
            {
                this.miGroupRadialScale,
                this.miGroupLinearScale,
                this.miAddRadialRange,
                this.miAddLinearRange,
                this.miAddTickCustomValue,
                this.miAddStateIndicatorFilter,
                this.miAddBarRangeList
            });

        #endregion

        // Pairs with the SuspendLayout at the start, so the control lays out once after all items
        // are added.
        ResumeLayout(false);
    }

    /// <summary>
    /// Builds the same command set as CreateMenu for the tree's context menu, using the ci* fields,
    /// between BeginInit and EndInit of the context menu bar. ContextMenuRoot_PopupOpen calls it
    /// only while ciRoot has no sub-items, so it runs once. Unlike the toolbar menu, the state
    /// indicator commands here are labelled Radial State Indicator and Linear State Indicator.
    /// </summary>
    private void CreateContextMenu()
    {
        contextMenuBar1.BeginInit();

        // These items are separate instances from the mi* items, so both menus must be kept in
        // step when a command is added or changed.
        this.ciGroupRadialScale = new StiButtonItemX();
        this.ciAddRadialScale = new StiButtonItemX();
        this.ciAddRadialTickMarkMajor = new StiButtonItemX();
        this.ciAddRadialTickMarkMinor = new StiButtonItemX();
        this.ciAddRadialTickMarkCustom = new StiButtonItemX();
        this.ciAddRadialTickLabelMajor = new StiButtonItemX();
        this.ciAddRadialTickLabelMinor = new StiButtonItemX();
        this.ciAddRadialTickLabelCustom = new StiButtonItemX();
        this.ciAddRadialRangeList = new StiButtonItemX();
        this.ciAddRadialBar = new StiButtonItemX();
        this.ciAddRadialMarker = new StiButtonItemX();
        this.ciAddNeedle = new StiButtonItemX();
        this.ciAddRadialStateIndicator = new StiButtonItemX();

        this.ciGroupLinearScale = new StiButtonItemX();
        this.ciAddLinearScale = new StiButtonItemX();
        this.ciAddLinearTickMarkMajor = new StiButtonItemX();
        this.ciAddLinearTickMarkMinor = new StiButtonItemX();
        this.ciAddLinearTickMarkCustom = new StiButtonItemX();
        this.ciAddLinearTickLabelMajor = new StiButtonItemX();
        this.ciAddLinearTickLabelMinor = new StiButtonItemX();
        this.ciAddLinearTickLabelCustom = new StiButtonItemX();
        this.ciAddLinearRangeList = new StiButtonItemX();
        this.ciAddLinearBar = new StiButtonItemX();
        this.ciAddLinearMarker = new StiButtonItemX();
        this.ciAddLinearStateIndicator = new StiButtonItemX();

        this.ciAddRadialRange = new StiButtonItemX();
        this.ciAddLinearRange = new StiButtonItemX();
        this.ciAddTickCustomValue = new StiButtonItemX();
        this.ciAddStateIndicatorFilter = new StiButtonItemX();
        this.ciAddBarRangeList = new StiButtonItemX();

        #region ciGroupRadialScale

        this.ciGroupRadialScale.Image = StiReportDesignImages.Gauge.RadialScale();
        this.ciGroupRadialScale.Text = "Radial Scale";
        this.ciGroupRadialScale.SubItems.AddRange(
            new BaseItem[]
            {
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
                this.ciAddRadialStateIndicator
            });

        #endregion

        #region ciAddRadialScale

        this.ciAddRadialScale.Image = StiReportDesignImages.Gauge.RadialScale();
        // The context menu's scale items reuse ButtonAddNewScale_Click and rely on the same
        // Type-in-Tag convention.
        this.ciAddRadialScale.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialScale);
        this.ciAddRadialScale.Text = "Radial Scale";
        this.ciAddRadialScale.Click += ButtonAddNewScale_Click;

        #endregion

        #region ciAddRadialTickMarkMajor

        this.ciAddRadialTickMarkMajor.BeginGroup = true;
        this.ciAddRadialTickMarkMajor.Image = StiReportDesignImages.Gauge.RadialTickMarkMajor();
        this.ciAddRadialTickMarkMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkMajor);
        this.ciAddRadialTickMarkMajor.Text = "Radial Tick Mark Major";
        this.ciAddRadialTickMarkMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialTickMarkMinor

        this.ciAddRadialTickMarkMinor.Image = StiReportDesignImages.Gauge.RadialTickMarkMinor();
        this.ciAddRadialTickMarkMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkMinor);
        this.ciAddRadialTickMarkMinor.Text = "Radial Tick Mark Minor";
        this.ciAddRadialTickMarkMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialTickMarkCustom

        this.ciAddRadialTickMarkCustom.Image = StiReportDesignImages.Gauge.RadialTickMarkCustom();
        this.ciAddRadialTickMarkCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickMarkCustom);
        this.ciAddRadialTickMarkCustom.Text = "Radial Tick Mark Custom";
        this.ciAddRadialTickMarkCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialTickLabelMajor

        this.ciAddRadialTickLabelMajor.Image = StiReportDesignImages.Gauge.RadialTickLabelMajor();
        this.ciAddRadialTickLabelMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelMajor);
        this.ciAddRadialTickLabelMajor.Text = "Radial Tick Label Major";
        this.ciAddRadialTickLabelMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialTickLabelMinor

        this.ciAddRadialTickLabelMinor.Image = StiReportDesignImages.Gauge.RadialTickLabelMinor();
        this.ciAddRadialTickLabelMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelMinor);
        this.ciAddRadialTickLabelMinor.Text = "Radial Tick Label Minor";
        this.ciAddRadialTickLabelMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialTickLabelCustom

        this.ciAddRadialTickLabelCustom.Image = StiReportDesignImages.Gauge.RadialTickLabelCustom();
        this.ciAddRadialTickLabelCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialTickLabelCustom);
        this.ciAddRadialTickLabelCustom.Text = "Radial Tick Label Custom";
        this.ciAddRadialTickLabelCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialRangeList

        // BeginGroup places range lists, bars and indicators in their own groups, as in the
        // toolbar menu.
        this.ciAddRadialRangeList.BeginGroup = true;
        this.ciAddRadialRangeList.Image = StiReportDesignImages.Gauge.RadialRange();
        this.ciAddRadialRangeList.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialRangeList);
        this.ciAddRadialRangeList.Text = "Radial Range List";
        this.ciAddRadialRangeList.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialBar

        this.ciAddRadialBar.BeginGroup = true;
        this.ciAddRadialBar.Image = StiReportDesignImages.Gauge.RadialBar();
        this.ciAddRadialBar.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialBar);
        this.ciAddRadialBar.Text = "Radial Bar";
        this.ciAddRadialBar.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialMarker

        this.ciAddRadialMarker.Image = StiReportDesignImages.Gauge.RadialMarker();
        this.ciAddRadialMarker.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialMarker);
        this.ciAddRadialMarker.Text = "Radial Marker";
        this.ciAddRadialMarker.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddNeedle

        this.ciAddNeedle.Image = StiReportDesignImages.Gauge.Needle();
        this.ciAddNeedle.Tag = typeof(Stimulsoft.Report.Gauge.StiNeedle);
        this.ciAddNeedle.Text = "Needle";
        this.ciAddNeedle.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialStateIndicator

        this.ciAddRadialStateIndicator.BeginGroup = true;
        this.ciAddRadialStateIndicator.Image = StiReportDesignImages.Gauge.RadialStateIndicator();
        this.ciAddRadialStateIndicator.Tag = typeof(Stimulsoft.Report.Gauge.StiStateIndicator);
        this.ciAddRadialStateIndicator.Text = "Radial State Indicator";
        this.ciAddRadialStateIndicator.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciGroupLinearScale

        this.ciGroupLinearScale.Image = StiReportDesignImages.Gauge.LinearScale();
        this.ciGroupLinearScale.Text = "Linear Scale";
        this.ciGroupLinearScale.SubItems.AddRange(
            new BaseItem[]
            {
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
                this.ciAddLinearStateIndicator
            });

        #endregion

        #region ciAddLinearScale

        this.ciAddLinearScale.Image = StiReportDesignImages.Gauge.LinearScale();
        this.ciAddLinearScale.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearScale);
        this.ciAddLinearScale.Text = "Linear Scale";
        this.ciAddLinearScale.Click += ButtonAddNewScale_Click;

        #endregion

        #region ciAddLinearTickMarkMajor

        this.ciAddLinearTickMarkMajor.BeginGroup = true;
        this.ciAddLinearTickMarkMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkMajor);
        this.ciAddLinearTickMarkMajor.Image = StiReportDesignImages.Gauge.LinearTickMarkMajor();
        this.ciAddLinearTickMarkMajor.Text = "Linear Tick Mark Major";
        this.ciAddLinearTickMarkMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearTickMarkMinor

        this.ciAddLinearTickMarkMinor.Image = StiReportDesignImages.Gauge.LinearTickMarkMinor();
        this.ciAddLinearTickMarkMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkMinor);
        this.ciAddLinearTickMarkMinor.Text = "Linear Tick Mark Minor";
        this.ciAddLinearTickMarkMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearTickMarkCustom

        this.ciAddLinearTickMarkCustom.Image = StiReportDesignImages.Gauge.LinearTickMarkCustom();
        this.ciAddLinearTickMarkCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickMarkCustom);
        this.ciAddLinearTickMarkCustom.Text = "Linear Tick Mark Custom";
        this.ciAddLinearTickMarkCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearTickLabelMajor

        this.ciAddLinearTickLabelMajor.Image = StiReportDesignImages.Gauge.LinearTickLabelMajor();
        this.ciAddLinearTickLabelMajor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelMajor);
        this.ciAddLinearTickLabelMajor.Text = "Linear Tick Label Major";
        this.ciAddLinearTickLabelMajor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearTickLabelMinor

        this.ciAddLinearTickLabelMinor.Image = StiReportDesignImages.Gauge.LinearTickLabelMinor();
        this.ciAddLinearTickLabelMinor.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelMinor);
        this.ciAddLinearTickLabelMinor.Text = "Linear Tick Label Minor";
        this.ciAddLinearTickLabelMinor.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearTickLabelCustom

        this.ciAddLinearTickLabelCustom.Image = StiReportDesignImages.Gauge.LinearTickLabelCustom();
        this.ciAddLinearTickLabelCustom.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearTickLabelCustom);
        this.ciAddLinearTickLabelCustom.Text = "Linear Tick Label Custom";
        this.ciAddLinearTickLabelCustom.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearRangeList

        this.ciAddLinearRangeList.BeginGroup = true;
        this.ciAddLinearRangeList.Image = StiReportDesignImages.Gauge.LinearRange();
        this.ciAddLinearRangeList.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearRangeList);
        this.ciAddLinearRangeList.Text = "Linear Range List";
        this.ciAddLinearRangeList.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearBar

        this.ciAddLinearBar.BeginGroup = true;
        this.ciAddLinearBar.Image = StiReportDesignImages.Gauge.LinearBar();
        this.ciAddLinearBar.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearBar);
        this.ciAddLinearBar.Text = "Linear Bar";
        this.ciAddLinearBar.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearMarker

        this.ciAddLinearMarker.Image = StiReportDesignImages.Gauge.LinearMaker();
        this.ciAddLinearMarker.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearMarker);
        this.ciAddLinearMarker.Text = "Linear Marker";
        this.ciAddLinearMarker.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddLinearStateIndicator

        this.ciAddLinearStateIndicator.BeginGroup = true;
        this.ciAddLinearStateIndicator.Image = StiReportDesignImages.Gauge.LinearStateIndicator();
        this.ciAddLinearStateIndicator.Tag = typeof(Stimulsoft.Report.Gauge.StiStateIndicator);
        this.ciAddLinearStateIndicator.Text = "Linear State Indicator";
        this.ciAddLinearStateIndicator.Click += ButtonAddNewGaugeElement_Click;

        #endregion

        #region ciAddRadialRange

        // The context menu's range command, like the toolbar one, adds to the range list found
        // from the clicked node.
        this.ciAddRadialRange.BeginGroup = true;
        this.ciAddRadialRange.Image = StiReportDesignImages.Gauge.RadialRangeList();
        this.ciAddRadialRange.Tag = typeof(Stimulsoft.Report.Gauge.StiRadialRange);
        this.ciAddRadialRange.Text = "Radial Range";
        this.ciAddRadialRange.Click += ButtonAddNewRange_Click;

        #endregion

        #region ciAddLinearRange

        this.ciAddLinearRange.Image = StiReportDesignImages.Gauge.LinearRangeList();
        this.ciAddLinearRange.Tag = typeof(Stimulsoft.Report.Gauge.StiLinearRange);
        this.ciAddLinearRange.Text = "Linear Range";
        this.ciAddLinearRange.Click += ButtonAddNewRange_Click;

        #endregion

        #region ciAddTickCustomValue

        // There is no Tag here, because the value type is chosen from the selected node.
        this.ciAddTickCustomValue.BeginGroup = true;
        this.ciAddTickCustomValue.Image = StiReportDesignImages.Gauge.TickCustomValue();
        this.ciAddTickCustomValue.Text = "Tick Custom Value";
        this.ciAddTickCustomValue.Click += this.ButtonAddNewTickCustomValue_Click;

        #endregion

        #region ciAddStateIndicatorFilter

        this.ciAddStateIndicatorFilter.BeginGroup = true;
        this.ciAddStateIndicatorFilter.Image = StiReportDesignImages.Gauge.StateIndicatorFilter();
        this.ciAddStateIndicatorFilter.Text = "State Indicator Filter";
        this.ciAddStateIndicatorFilter.Click += this.ButtonAddNewStateIndicatorFilter_Click;

        #endregion

        #region ciAddBarRangeList

        this.ciAddBarRangeList.BeginGroup = true;
        this.ciAddBarRangeList.Image = StiReportDesignImages.Gauge.BarRangeList();
        this.ciAddBarRangeList.Text = "Bar Range List";
        this.ciAddBarRangeList.Click += this.ButtonAddNewBarRangeList_Click;

        #endregion

        #region ciRoot

        // Adding these items makes ciRoot.SubItems non-empty, which is the condition that stops
        // this method from running again.
        this.ciRoot.SubItems.AddRange(
            new BaseItem[]
            {
                this.ciGroupRadialScale,
                this.ciGroupLinearScale,
                this.ciAddRadialRange,
                this.ciAddLinearRange,
                this.ciAddTickCustomValue,
                this.ciAddStateIndicatorFilter,
                this.ciAddBarRangeList,
            });

        #endregion

        // Closes the BeginInit at the start of this method.
        contextMenuBar1.EndInit();
    }

    /// <summary>
    /// Applies the StiUX background and foreground colours; RefreshThemeColors also reaches this
    /// method.
    /// </summary>
    private void DoTheming()
    {
        this.BackColor = StiUX.Background;
        this.tvGauge.ForeColor = StiUX.Foreground;
    }

    /// <summary>
    /// Creates the tree's image list with square images of StiScaleUI.I16 size and 32-bit colour.
    /// Images are added in a fixed order, and the tree builders refer to them by position.
    /// Inserting or reordering an entry therefore shifts every later index used in Build and its
    /// helpers.
    /// </summary>
    private void DoScaling()
    {
        var Ilist = new ImageList
        {
            ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16),
            ColorDepth = ColorDepth.Depth32Bit
        };

        // Slots 0 to 2 hold action images, which is why the gauge image used for the root node is
        // at index 3.
        Ilist.Images.Add(StiReportDesignImages.Actions.Remove(default, false));
        Ilist.Images.Add(StiReportDesignImages.Actions.MoveUp(default, false));
        Ilist.Images.Add(StiReportDesignImages.Actions.MoveDown(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.GaugeComponent(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearScale(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialScale(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickMarkMajor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickMarkMinor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickMarkCustom(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickLabelMajor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickLabelMinor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearTickLabelCustom(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearRangeList(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearBar(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearMaker(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearStateIndicator(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickMarkMajor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickMarkMinor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickMarkCustom(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickLabelMajor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickLabelMinor(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialTickLabelCustom(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialRangeList(default, false));
        // Slot 23, used for radial bar nodes, takes the RadialBar2 image.
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialBar2(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialMarker(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.Needle(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialStateIndicator(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.LinearRange(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.RadialRange(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.BarRangeList(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.StateIndicatorFilter(default, false));
        Ilist.Images.Add(StiReportDesignImages.Gauge.TickCustomValue(default, false));
        // The last image sits at slot 32, after every slot the tree builders refer to.
        Ilist.Images.Add(StiReportDesignImages.Actions.NewGauge(default, false));

        // Key names are set by position and follow the order of the Add calls above.
        Ilist.Images.SetKeyName(0, "Delete.png");
        Ilist.Images.SetKeyName(1, "StyleUp.png");
        Ilist.Images.SetKeyName(2, "StyleDown.png");
        Ilist.Images.SetKeyName(3, "gauge.png");
        Ilist.Images.SetKeyName(4, "linearScale.png");
        Ilist.Images.SetKeyName(5, "radialScale.png");
        Ilist.Images.SetKeyName(6, "linearTickMarkMajor.png");
        Ilist.Images.SetKeyName(7, "linearTickMarkMinor.png");
        Ilist.Images.SetKeyName(8, "linearTickMarkCustom.png");
        Ilist.Images.SetKeyName(9, "linearTickLabelMajor.png");
        Ilist.Images.SetKeyName(10, "linearTickLabelMinor.png");
        Ilist.Images.SetKeyName(11, "linearTickLabelCustom.png");
        Ilist.Images.SetKeyName(12, "linearRangeList.png");
        Ilist.Images.SetKeyName(13, "linearBar.png");
        Ilist.Images.SetKeyName(14, "linearMaker.png");
        Ilist.Images.SetKeyName(15, "linearStateIndicator.png");
        Ilist.Images.SetKeyName(16, "radialTickMarkMajor.png");
        Ilist.Images.SetKeyName(17, "radialTickMarkMinor.png");
        Ilist.Images.SetKeyName(18, "radialTickMarkCustom.png");
        Ilist.Images.SetKeyName(19, "radialTickLabelMajor.png");
        Ilist.Images.SetKeyName(20, "radialTickLabelMinor.png");
        Ilist.Images.SetKeyName(21, "radialTickLabelCustom.png");
        Ilist.Images.SetKeyName(22, "radialRangeList.png");
        Ilist.Images.SetKeyName(23, "radialBar.png");
        Ilist.Images.SetKeyName(24, "radialMarker.png");
        Ilist.Images.SetKeyName(25, "needle.png");
        Ilist.Images.SetKeyName(26, "radialStateIndicator.png");
        Ilist.Images.SetKeyName(27, "linearRange.png");
        Ilist.Images.SetKeyName(28, "radialRange.png");
        Ilist.Images.SetKeyName(29, "barRangeList.png");
        Ilist.Images.SetKeyName(30, "stateIndicatorFilter.png");
        Ilist.Images.SetKeyName(31, "tickCustomValue.png");
        Ilist.Images.SetKeyName(32, "gaugeNew.png");

        // Assigned after the list is complete; the toolbar buttons then get their images directly.
        tvGauge.ImageList = Ilist;

        btMoveUp.Image = StiReportDesignImages.Actions.MoveUp();
        btMoveDown.Image = StiReportDesignImages.Actions.MoveDown();
        btRemoveItem.Image = StiReportDesignImages.Actions.Remove();
    }

    /// <summary>
    /// Implements IStiVisualThemeControl by reapplying the colours set in DoTheming.
    /// </summary>
    public void RefreshThemeColors()
    {
        DoTheming();
    }

    /// <summary>
    /// Repeats the work of TreeViewGauge_AfterSelect for callers outside this class; keep the two
    /// in step when either changes.
    /// </summary>
    internal void CheckStatePropertyGrid()
    {
        this.updateContextMenu = true;
        this.updateMenu = true;

        if (tvGauge.SelectedNode != null)
        {
            var tag = tvGauge.SelectedNode.Tag;
            propertyGrid.SelectedObject = tag;
            miAddNewItem.Enabled = true;

            if (tvGauge.SelectedNode.Tag is Report.Gauge.StiGauge)
            {
                btRemoveItem.Enabled = false;
                btMoveUp.Enabled = false;
                btMoveDown.Enabled = false;
            }
            else
            {
                btRemoveItem.Enabled = true;
                CheckStateMoveButtons(tag);
            }
        }
        else
        {
            propertyGrid.SelectedObject = null;
            miAddNewItem.Enabled = false;
            btRemoveItem.Enabled = false;
            btMoveUp.Enabled = false;
            btMoveDown.Enabled = false;
        }
    }

    /// <summary>
    /// Enables move up unless the object is first in its owning list, and move down unless it is
    /// last; with a single item, or for a type not listed, both stay disabled. Example: in a list
    /// of three, index 0 enables only down, index 1 enables both and index 2 enables only up. The
    /// owning list comes from back-references for scales, ranges and elements, and from the parent
    /// node's tag for custom values and filters.
    /// </summary>
    private void CheckStateMoveButtons(object tag)
    {
        bool checkMoveUp = false, checkMoveDown = false;

        if (tag is Stimulsoft.Report.Gauge.StiScaleBase)
        {
            var scale = tag as Stimulsoft.Report.Gauge.StiScaleBase;

            // scale.Gauge is the back-reference from the scale to its gauge; a lone scale cannot
            // move.
            if (scale.Gauge.Scales.Count > 1)
            {
                var index = scale.Gauge.Scales.IndexOf(scale);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != scale.Gauge.Scales.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiRadialTickMarkCustomValue)
        {
            var customValue = tag as Stimulsoft.Report.Gauge.StiRadialTickMarkCustomValue;
            // The owning custom tick is taken from the tree, relying on Build placing custom
            // values directly under their tick node.
            var customMarkNode = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiRadialTickMarkCustom;

            if (customMarkNode.Values.Count > 1)
            {
                // IndexOf relies on the value being in its owner's Values, which holds for any
                // node Build created.
                var index = customMarkNode.Values.IndexOf(customValue);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != customMarkNode.Values.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiLinearTickMarkCustomValue)
        {
            var customValue = tag as Stimulsoft.Report.Gauge.StiLinearTickMarkCustomValue;
            // Same pattern for linear tick mark custom values.
            var customMarkNode = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiLinearTickMarkCustom;

            if (customMarkNode.Values.Count > 1)
            {
                var index = customMarkNode.Values.IndexOf(customValue);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != customMarkNode.Values.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiRadialTickLabelCustomValue)
        {
            var customValue = tag as Stimulsoft.Report.Gauge.StiRadialTickLabelCustomValue;
            // Same pattern for radial tick label custom values.
            var customMarkNode = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiRadialTickLabelCustom;

            if (customMarkNode.Values.Count > 1)
            {
                var index = customMarkNode.Values.IndexOf(customValue);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != customMarkNode.Values.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiLinearTickLabelCustomValue)
        {
            var customValue = tag as Stimulsoft.Report.Gauge.StiLinearTickLabelCustomValue;
            // Same pattern for linear tick label custom values.
            var customMarkNode = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiLinearTickLabelCustom;

            if (customMarkNode.Values.Count > 1)
            {
                var index = customMarkNode.Values.IndexOf(customValue);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != customMarkNode.Values.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
        {
            var filter = tag as Stimulsoft.Report.Gauge.StiStateIndicatorFilter;
            // The indicator is taken from the parent node, as for custom values.
            var indicator = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiStateIndicator;

            if (indicator.Filters.Count > 1)
            {
                var index = indicator.Filters.IndexOf(filter);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != indicator.Filters.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiRangeBase)
        {
            var range = tag as Stimulsoft.Report.Gauge.StiRangeBase;

            // A range whose RangeList is null leaves both buttons disabled.
            if (range.RangeList != null && range.RangeList.Ranges.Count > 1)
            {
                var index = range.RangeList.Ranges.IndexOf(range);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != range.RangeList.Ranges.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }
        else if (tag is Stimulsoft.Report.Gauge.StiGaugeElement)
        {
            var element = tag as Stimulsoft.Report.Gauge.StiGaugeElement;

            // The element's position is looked up in the Items of the scale the element refers to.
            if (element.Scale.Items.Count > 1)
            {
                var index = element.Scale.Items.IndexOf(element);

                if (index != 0)
                {
                    checkMoveUp = true;
                }

                if (index != element.Scale.Items.Count - 1)
                {
                    checkMoveDown = true;
                }
            }
        }

        // Both buttons are always written, so a type matching no branch, such as an indicator
        // range info, ends with both disabled.
        this.btMoveUp.Enabled = checkMoveUp;
        this.btMoveDown.Enabled = checkMoveDown;
    }

    /// <summary>
    /// Works out which add commands apply to the current selection and passes them to
    /// SetVisibleItems, for the context menu (true) or the toolbar menu (false). A selected child
    /// object (custom value, indicator range info or filter) enables the command that adds a
    /// sibling of its kind and moves node up to its parent. A selected custom tick element enables
    /// the custom value command. The scale flags then decide which of the radial and linear element
    /// groups are enabled.
    /// </summary>
    private void CheckState(bool checkContextMenu)
    {
        // A fresh StateHelper starts with every flag false, so only the flags set below become
        // enabled.
        var state = new StateHelper();
        var node = tvGauge.SelectedNode;

        if (node != null)
        {
            var tag = node.Tag;

            // node is moved to the parent here so the fallback below looks one level higher, while
            // tag keeps the originally selected object.
            if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase || tag is Report.Gauge.Primitives.IStiTickCustom)
            {
                state.tickCustomValueVisible = true;
                node = node.Parent;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
            {
                state.scaleRangeListVisible = true;
                node = node.Parent;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
            {
                state.stateIndicatorFilterVisible = true;
                node = node.Parent;
            }

            // Scales enable the element commands of their own kind only.
            if (tag is Stimulsoft.Report.Gauge.StiLinearScale)
            {
                state.linearScaleVisible = true;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiRadialScale)
            {
                state.radialScaleVisible = true;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiLinearRange || tag is Stimulsoft.Report.Gauge.StiLinearRangeList)
            {
                state.linearScaleVisible = true;
                state.linearRangeVisible = true;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiRadialRange || tag is Stimulsoft.Report.Gauge.StiRadialRangeList)
            {
                state.radialScaleVisible = true;
                state.radialRangeVisible = true;
            }
            else if (tag is Stimulsoft.Report.Gauge.StiGaugeElement)
            {
                var element = tag as Stimulsoft.Report.Gauge.StiGaugeElement;

                // Elements declare their scale kind through ElementType; for any other value, the
                // kind is read from the scale tag of node.Parent.
                if (element.ElementType == Report.Gauge.StiGaugeElemenType.Linear)
                {
                    state.linearScaleVisible = true;
                }
                else if (element.ElementType == Report.Gauge.StiGaugeElemenType.Radial)
                {
                    state.radialScaleVisible = true;
                }
                else
                {
                    if (node.Parent.Tag is Stimulsoft.Report.Gauge.StiLinearScale)
                    {
                        state.linearScaleVisible = true;
                    }
                    else if (node.Parent.Tag is Stimulsoft.Report.Gauge.StiRadialScale)
                    {
                        state.radialScaleVisible = true;
                    }
                }
            }

            // Bars and state indicators also get their sub-item command, on top of any element
            // flags set above.
            if (tag is Stimulsoft.Report.Gauge.StiBarBase)
            {
                state.scaleRangeListVisible = true;
            }

            if (tag is Stimulsoft.Report.Gauge.StiStateIndicator)
            {
                state.stateIndicatorFilterVisible = true;
            }
        }

        // With no selection every flag stays false, and all type-dependent add commands are
        // disabled.
        SetVisibleItems(state, checkContextMenu);
    }

    /// <summary>
    /// Writes each flag to the Enabled state of its items in one of the two menus. The matching
    /// dirty flag is checked first and then cleared, so the states are computed once per selection
    /// change and later openings for the same selection return early. The group items and add-scale
    /// items are not written here, so adding a scale stays available for any selection.
    /// </summary>
    private void SetVisibleItems(StateHelper state, bool checkContextMenu)
    {
        if (checkContextMenu)
        {
            // Returning here skips the writes; AfterSelect and CheckStatePropertyGrid set the flag
            // again.
            if (!this.updateContextMenu)
                return;

            // Cleared before writing, so a second opening for the same selection costs nothing.
            this.updateContextMenu = false;

            //Context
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

            this.ciAddTickCustomValue.Enabled = state.tickCustomValueVisible;
            this.ciAddStateIndicatorFilter.Enabled = state.stateIndicatorFilterVisible;
            this.ciAddBarRangeList.Enabled = state.scaleRangeListVisible;
        }
        else
        {
            if (!this.updateMenu)
                return;

            // Same one-time-per-selection rule for the toolbar drop-down.
            this.updateMenu = false;

            //Menu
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
    /// Appends the scale to the gauge's Scales, rebuilds, and selects the new scale's node.
    /// </summary>
    private void AddNewScale(Stimulsoft.Report.Gauge.StiScaleBase scale, Type type)
    {
        gauge.Scales.Add(scale);

        Build();

        SelectedNodeByTag(tvGauge.Nodes, scale);
    }

    /// <summary>
    /// Targets the selected scale, or the scale of the selected element, and adds the element only
    /// when one of these is a scale. Otherwise the tree is left as it was, and the final search
    /// finds no node for the unadded element.
    /// </summary>
    private void AddNewGaugeElement(Stimulsoft.Report.Gauge.StiGaugeElement element, Type type)
    {
        Stimulsoft.Report.Gauge.StiScaleBase scale = null;

        // The selected node itself is tested first, and its parent's tag only when it is not a
        // scale.
        if (tvGauge.SelectedNode.Tag is Stimulsoft.Report.Gauge.StiScaleBase)
        {
            scale = tvGauge.SelectedNode.Tag as Stimulsoft.Report.Gauge.StiScaleBase;
        }
        else if (tvGauge.SelectedNode.Parent.Tag is Stimulsoft.Report.Gauge.StiScaleBase)
        {
            scale = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiScaleBase;
        }

        if (scale != null)
        {
            // The element goes to the end of Items, so its node appears last under the scale after
            // the rebuild.
            scale.Items.Add(element);
            Build();
        }

        // Selecting the new element shows it in the property grid straight away.
        SelectedNodeByTag(tvGauge.Nodes, element);
    }

    /// <summary>
    /// Same pattern for ranges: the range list is the selected node's tag or its parent's, so
    /// either a range list or one of its ranges can be selected.
    /// </summary>
    private void AddNewRange(Stimulsoft.Report.Gauge.StiRangeBase rangeBase)
    {
        Stimulsoft.Report.Gauge.StiScaleRangeList scaleRangeList = null;

        if (tvGauge.SelectedNode.Tag is Stimulsoft.Report.Gauge.StiScaleRangeList)
        {
            scaleRangeList = tvGauge.SelectedNode.Tag as Stimulsoft.Report.Gauge.StiScaleRangeList;
        }
        else if (tvGauge.SelectedNode.Parent.Tag is Stimulsoft.Report.Gauge.StiScaleRangeList)
        {
            scaleRangeList = tvGauge.SelectedNode.Parent.Tag as Stimulsoft.Report.Gauge.StiScaleRangeList;
        }

        if (scaleRangeList != null)
        {
            // The new range is appended and shown after the existing ones.
            scaleRangeList.Ranges.Add(rangeBase);
            Build();
        }

        SelectedNodeByTag(tvGauge.Nodes, rangeBase);
    }

    /// <summary>
    /// Picks the custom value class that matches the selected custom tick, or the tick that owns
    /// the selected value, and adds it to that tick's Values. Example: with a
    /// StiLinearTickMarkCustomValue selected, a new StiLinearTickMarkCustomValue is created, and
    /// tag moves to the parent StiLinearTickMarkCustom before the add.
    /// </summary>
    private void AddNewTickCustomValue()
    {
        Stimulsoft.Report.Gauge.StiCustomValueBase tickCustomValue = null;
        var tag = tvGauge.SelectedNode.Tag;

        // Any other selection does nothing, which matches the command being disabled by
        // CheckState.
        if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase || tag is Report.Gauge.Primitives.IStiTickCustom)
        {
            if (tag is Stimulsoft.Report.Gauge.StiLinearTickLabelCustomValue || tag is Stimulsoft.Report.Gauge.StiLinearTickLabelCustom)
            {
                tickCustomValue = new Stimulsoft.Report.Gauge.StiLinearTickLabelCustomValue();
            }
            else if (tag is Stimulsoft.Report.Gauge.StiLinearTickMarkCustomValue || tag is Stimulsoft.Report.Gauge.StiLinearTickMarkCustom)
            {
                tickCustomValue = new Stimulsoft.Report.Gauge.StiLinearTickMarkCustomValue();
            }
            else if (tag is Stimulsoft.Report.Gauge.StiRadialTickLabelCustomValue || tag is Stimulsoft.Report.Gauge.StiRadialTickLabelCustom)
            {
                tickCustomValue = new Stimulsoft.Report.Gauge.StiRadialTickLabelCustomValue();
            }
            else if (tag is Stimulsoft.Report.Gauge.StiRadialTickMarkCustomValue || tag is Stimulsoft.Report.Gauge.StiRadialTickMarkCustom)
            {
                tickCustomValue = new Stimulsoft.Report.Gauge.StiRadialTickMarkCustomValue();
            }

            // When a value was selected, its owner is the parent node's tag.
            if (tag is Stimulsoft.Report.Gauge.StiCustomValueBase)
            {
                tag = tvGauge.SelectedNode.Parent.Tag;
            }

            ((Report.Gauge.Primitives.IStiTickCustom)tag).Values.Add(tickCustomValue);
            Build();

            SelectedNodeByTag(tvGauge.Nodes, tickCustomValue);
        }
    }

    /// <summary>
    /// Creates a radial range info when the selection is a radial bar or one of its range infos,
    /// and a linear one for everything else accepted here, then appends it to the bar's RangeList.
    /// </summary>
    private void AddNewBarRangeList()
    {
        Stimulsoft.Report.Gauge.StiIndicatorRangeInfo rangeInfo = null;
        var tag = tvGauge.SelectedNode.Tag;

        if (tag is Stimulsoft.Report.Gauge.StiBarBase || tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
        {
            if (tag is Stimulsoft.Report.Gauge.StiRadialBar || tag is Stimulsoft.Report.Gauge.StiRadialIndicatorRangeInfo)
            {
                rangeInfo = new Stimulsoft.Report.Gauge.StiRadialIndicatorRangeInfo();
            }
            else
            {
                rangeInfo = new Stimulsoft.Report.Gauge.StiLinearIndicatorRangeInfo();
            }

            // A selected range info is replaced by its parent bar, taken from the tree.
            if (tag is Stimulsoft.Report.Gauge.StiIndicatorRangeInfo)
            {
                tag = tvGauge.SelectedNode.Parent.Tag;
            }

            ((Stimulsoft.Report.Gauge.StiBarBase)tag).RangeList.Add(rangeInfo);
            Build();
            
            SelectedNodeByTag(tvGauge.Nodes, rangeInfo);
        }
    }

    /// <summary>
    /// Adds a new filter to the selected state indicator, or to the indicator that owns the
    /// selected filter, then rebuilds and selects it.
    /// </summary>
    private void AddNewStateIndicatorFilter()
    {
        var tag = tvGauge.SelectedNode.Tag;

        if (tag is Stimulsoft.Report.Gauge.StiStateIndicator || tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
        {
            if (tag is Stimulsoft.Report.Gauge.StiStateIndicatorFilter)
            {
                tag = tvGauge.SelectedNode.Parent.Tag;
            }

            // A filter is created with its default settings and is then edited in the property
            // grid once selected.
            var filter = new Stimulsoft.Report.Gauge.StiStateIndicatorFilter();

            ((Stimulsoft.Report.Gauge.StiStateIndicator)tag).Filters.Add(filter);
            Build();

            SelectedNodeByTag(tvGauge.Nodes, filter);
        }
    }

    /// <summary>
    /// Disposes the component container created in InitializeComponent, which owns the tooltip,
    /// before the base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the toolbar, tree, panel and context menu bar and wires their events.
    /// The Add New Item drop-down starts with a single Loading label, miEmpty, which CreateMenu
    /// later removes. ciRoot starts empty, and that empty state is what triggers CreateContextMenu.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.btRemoveItem = new StiToolButton();
        this.btMoveUp = new StiToolButton();
        this.btMoveDown = new StiToolButton();
        this.tvGauge = new StiTreeView();
        this.stiToolBar1 = new StiToolBar();
        this.stiToolButton3 = new StiToolButton();
        this.miAddNewItem = new StiButtonX();
        this.miEmpty = new LabelItem();
        this.panelContainer = new StiPanelBox();
        this.contextMenuBar1 = new ContextMenuBar();
        this.ciRoot = new StiButtonItemX();
        this.toolTip1 = new ToolTip(this.components);
        this.stiToolBar1.SuspendLayout();
        this.panelContainer.SuspendLayout();
        ((ISupportInitialize)this.contextMenuBar1).BeginInit();
        this.SuspendLayout();

        #region btRemoveItem

        this.btRemoveItem.Dock = DockStyle.Left;
        this.btRemoveItem.Image = StiReportDesignImages.Actions.Remove();
        this.btRemoveItem.Location = new Point(255, 6);
        this.btRemoveItem.Name = "btRemoveItem";
        this.btRemoveItem.Size = new Size(67, 52);
        this.btRemoveItem.TabIndex = 1;
        this.btRemoveItem.Click += this.ButtonRemoveItem_Click;

        #endregion

        #region btMoveUp

        this.btMoveUp.Dock = DockStyle.Left;
        this.btMoveUp.Image = StiReportDesignImages.Actions.MoveUp();
        this.btMoveUp.Location = new Point(389, 6);
        this.btMoveUp.Name = "btMoveUp";
        this.btMoveUp.Size = new Size(67, 52);
        this.btMoveUp.TabIndex = 2;
        this.btMoveUp.Click += this.ButtonMoveUp_Click;

        #endregion

        #region btMoveDown

        this.btMoveDown.Dock = DockStyle.Left;
        this.btMoveDown.Image = StiReportDesignImages.Actions.MoveDown();
        this.btMoveDown.Location = new Point(322, 6);
        this.btMoveDown.Name = "btMoveDown";
        this.btMoveDown.Size = new Size(67, 52);
        this.btMoveDown.TabIndex = 3;
        this.btMoveDown.Click += this.ButtonMoveDown_Click;

        #endregion

        #region tvGauge

        this.tvGauge.BorderStyle = BorderStyle.None;
        this.tvGauge.Dock = DockStyle.Fill;
        this.tvGauge.HideSelection = false;
        this.tvGauge.Location = new Point(12, 12);
        this.tvGauge.Margin = new Padding(6);
        this.tvGauge.Name = "tvGauge";
        this.tvGauge.Size = new Size(1482, 940);
        this.tvGauge.TabIndex = 0;
        this.tvGauge.AfterSelect += this.TreeViewGauge_AfterSelect;
        this.tvGauge.KeyDown += this.TreeViewGauge_KeyDown;

        #endregion

        #region stiToolBar1

        this.stiToolBar1.AccessibleDescription = "stiToolBar1 (stiToolBar1)";
        this.stiToolBar1.AccessibleName = "stiToolBar1";
        this.stiToolBar1.AccessibleRole = AccessibleRole.ToolBar;
        this.stiToolBar1.BottomMargin = 8;
        this.stiToolBar1.Controls.Add(this.btMoveUp);
        this.stiToolBar1.Controls.Add(this.btMoveDown);
        this.stiToolBar1.Controls.Add(this.btRemoveItem);
        this.stiToolBar1.Controls.Add(this.stiToolButton3);
        this.stiToolBar1.Controls.Add(this.miAddNewItem);
        this.stiToolBar1.Dock = DockStyle.Top;
        this.stiToolBar1.Font = new Font("Arial", 9f);
        this.stiToolBar1.LeftMargin = 0;
        this.stiToolBar1.Location = new Point(0, 0);
        this.stiToolBar1.Name = "stiToolBar1";
        this.stiToolBar1.Size = new Size(1506, 74);
        this.stiToolBar1.TabIndex = 72;
        this.stiToolBar1.Text = "stiToolBar1";

        #endregion

        #region stiToolButton3

        this.stiToolButton3.Dock = DockStyle.Left;
        this.stiToolButton3.Location = new Point(239, 6);
        this.stiToolButton3.Name = "stiToolButton3";
        this.stiToolButton3.Size = new Size(16, 52);
        this.stiToolButton3.Style = StiToolBarButtonStyle.Separator;
        this.stiToolButton3.TabIndex = 9;

        #endregion

        #region miAddNewItem

        this.miAddNewItem.AccessibleRole = AccessibleRole.PushButton;
        this.miAddNewItem.AutoExpandOnClick = true;
        this.miAddNewItem.AutoWidth = true;
        this.miAddNewItem.FixedHeight = true;
        this.miAddNewItem.Dock = DockStyle.Left;
        this.miAddNewItem.Location = new Point(0, 6);
        this.miAddNewItem.LockClosePopup = false;
        this.miAddNewItem.Margin = new Padding(6);
        this.miAddNewItem.Name = "miAddNewItem";
        this.miAddNewItem.ShowArrow = true;
        this.miAddNewItem.Size = new Size(239, 52);
        this.miAddNewItem.SubItems.AddRange(new BaseItem[] { this.miEmpty });
        this.miAddNewItem.TabIndex = 0;
        this.miAddNewItem.Text = "Add New Item";
        this.miAddNewItem.PopupOpen += this.ButtonAddNewItem_PopupOpen;
        this.miAddNewItem.PopupShowing += this.ButtonAddNewItem_PopupShowing;

        #endregion

        #region miEmpty

        this.miEmpty.BackColor = Color.FromArgb(221, 231, 238);
        this.miEmpty.BorderSide = eBorderSide.Bottom;
        this.miEmpty.BorderType = eBorderType.SingleLine;
        this.miEmpty.ForeColor = Color.FromArgb(0, 21, 110);
        this.miEmpty.Name = "miEmpty";
        this.miEmpty.PaddingBottom = 1;
        this.miEmpty.PaddingLeft = 10;
        this.miEmpty.PaddingTop = 1;
        this.miEmpty.SingleLineColor = Color.FromArgb(197, 197, 197);
        this.miEmpty.Text = "Loading...";

        #endregion

        #region panelContainer

        this.panelContainer.Controls.Add(this.tvGauge);
        this.panelContainer.Dock = DockStyle.Fill;
        this.panelContainer.Location = new Point(0, 74);
        this.panelContainer.Margin = new Padding(4);
        this.panelContainer.Name = "panelContainer";
        this.panelContainer.Padding = new Padding(12);
        this.panelContainer.Size = new Size(1506, 964);
        this.panelContainer.TabIndex = 77;

        #endregion

        #region contextMenuBar1

        this.contextMenuBar1.AntiAlias = true;
        this.contextMenuBar1.DockTabStripHeight = 60;
        this.contextMenuBar1.Font = new Font("Arial", 9f);
        this.contextMenuBar1.Items.AddRange(new BaseItem[] { this.ciRoot });
        this.contextMenuBar1.Location = new Point(574, 159);
        this.contextMenuBar1.Margin = new Padding(6);
        this.contextMenuBar1.Name = "contextMenuBar1";
        this.contextMenuBar1.Size = new Size(150, 47);
        this.contextMenuBar1.Stretch = true;
        this.contextMenuBar1.Style = eDotNetBarStyle.Office2007;
        this.contextMenuBar1.TabIndex = 75;
        this.contextMenuBar1.TabStop = false;
        this.contextMenuBar1.Text = "contextMenuBar1";
        this.contextMenuBar1.WrapItemsDock = true;

        #endregion

        #region ciRoot

        this.ciRoot.AutoExpandOnClick = true;
        this.ciRoot.ImagePaddingHorizontal = 16;
        this.ciRoot.ImagePaddingVertical = 12;
        this.ciRoot.Name = "ciRoot";
        this.ciRoot.Text = "ContextMenu";
        this.ciRoot.PopupOpen += this.ContextMenuRoot_PopupOpen;

        #endregion

        this.AutoScaleDimensions = new SizeF(12f, 25f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.panelContainer);
        this.Controls.Add(this.contextMenuBar1);
        this.Controls.Add(this.stiToolBar1);
        this.Margin = new Padding(6);
        this.Name = "StiCloudGaugeControl";
        this.Size = new Size(1506, 1038);
        this.stiToolBar1.ResumeLayout(false);
        this.panelContainer.ResumeLayout(false);
        ((ISupportInitialize)this.contextMenuBar1).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    #region Class StateHelper

    /// <summary>
    /// Plain set of flags filled by CheckState and read by SetVisibleItems; every flag defaults to
    /// false.
    /// </summary>
    private class StateHelper
    {
        #region Fields
        /// <summary>
        /// Enables the linear element commands.
        /// </summary>
        public bool linearScaleVisible;
        /// <summary>
        /// Enables the radial element commands, including the needle.
        /// </summary>
        public bool radialScaleVisible;
        /// <summary>
        /// Enables the linear range command.
        /// </summary>
        public bool linearRangeVisible;
        /// <summary>
        /// Enables the radial range command.
        /// </summary>
        public bool radialRangeVisible;
        /// <summary>
        /// Enables the tick custom value command.
        /// </summary>
        public bool tickCustomValueVisible;
        /// <summary>
        /// Enables the bar range list command, which adds indicator range infos.
        /// </summary>
        public bool scaleRangeListVisible;
        /// <summary>
        /// Enables the state indicator filter command.
        /// </summary>
        public bool stateIndicatorFilterVisible;
        #endregion
    }
    #endregion

    #region Fields

    /// <summary>
    /// The gauge being edited, taken from the editor in the constructor; Build reads it every time.
    /// </summary>
    private Report.Gauge.StiGauge gauge;
    /// <summary>
    /// Holds the previously selected object only while Build runs and is null otherwise.
    /// </summary>
    private object lastSelectedObject;
    /// <summary>
    /// The node matching lastSelectedObject, recorded by the builders during Build and null
    /// otherwise.
    /// </summary>
    private TreeNode selectedNode;
    /// <summary>
    /// The property grid owned by the editor form, in which AfterSelect shows the selected tag.
    /// </summary>
    private PropertyGrid.StiReportPropertyGrid propertyGrid;
    /// <summary>
    /// The owning form, which supplies the gauge and the property grid and is refreshed after each
    /// rebuild.
    /// </summary>
    private StiCloudGaugeForm editor;
    /// <summary>
    /// The mi* items belong to the toolbar drop-down and stay null until CreateMenu runs.
    /// </summary>
    private StiButtonItemX miAddRadialScale;
    private StiButtonItemX miAddLinearScale;
    private StiButtonItemX miAddRadialTickMarkMajor;
    private StiButtonItemX miAddRadialTickMarkMinor;
    private StiButtonItemX miAddRadialTickMarkCustom;
    private StiButtonItemX miAddRadialTickLabelMajor;
    private StiButtonItemX miAddRadialTickLabelMinor;
    private StiButtonItemX miAddRadialTickLabelCustom;
    private StiButtonItemX miAddRadialRangeList;
    private StiButtonItemX miAddRadialBar;
    private StiButtonItemX miAddRadialMarker;
    private StiButtonItemX miAddNeedle;
    private StiButtonItemX miAddLinearTickMarkMajor;
    private StiButtonItemX miAddLinearTickMarkMinor;
    private StiButtonItemX miAddLinearTickMarkCustom;
    private StiButtonItemX miAddLinearTickLabelMajor;
    private StiButtonItemX miAddLinearTickLabelMinor;
    private StiButtonItemX miAddLinearTickLabelCustom;
    private StiButtonItemX miAddLinearRangeList;
    private StiButtonItemX miAddLinearBar;
    private StiButtonItemX miAddLinearMarker;
    private StiButtonItemX miAddLinearStateIndicator;
    private StiButtonItemX miAddRadialRange;
    private StiButtonItemX miAddLinearRange;
    private StiButtonItemX miAddTickCustomValue;
    private StiButtonItemX miAddStateIndicatorFilter;
    private StiButtonItemX miAddBarRangeList;
    /// <summary>
    /// The ci* items belong to the context menu and stay null until CreateContextMenu runs.
    /// </summary>
    private StiButtonItemX ciAddRadialScale;
    private StiButtonItemX ciAddRadialTickMarkMajor;
    private StiButtonItemX ciAddRadialTickMarkMinor;
    private StiButtonItemX ciAddRadialTickMarkCustom;
    private StiButtonItemX ciAddRadialTickLabelMajor;
    private StiButtonItemX ciAddRadialTickLabelMinor;
    private StiButtonItemX ciAddRadialTickLabelCustom;
    private StiButtonItemX ciAddRadialRangeList;
    private StiButtonItemX ciAddRadialBar;
    private StiButtonItemX ciAddRadialMarker;
    private StiButtonItemX ciAddNeedle;
    private StiButtonItemX ciAddRadialStateIndicator;
    private StiButtonItemX ciGroupRadialScale;
    private StiButtonItemX ciGroupLinearScale;
    private StiButtonItemX ciAddTickCustomValue;
    private StiButtonItemX ciAddStateIndicatorFilter;
    private StiButtonItemX ciAddBarRangeList;
    private StiButtonItemX ciAddLinearScale;
    private StiButtonItemX ciAddLinearTickMarkMajor;
    private StiButtonItemX ciAddLinearTickMarkMinor;
    private StiButtonItemX ciAddLinearTickMarkCustom;
    private StiButtonItemX ciAddLinearTickLabelMajor;
    private StiButtonItemX ciAddLinearTickLabelMinor;
    private StiButtonItemX ciAddLinearTickLabelCustom;
    private StiButtonItemX ciAddLinearRangeList;
    private StiButtonItemX ciAddLinearBar;
    private StiButtonItemX ciAddLinearMarker;
    private StiButtonItemX ciAddLinearStateIndicator;
    private StiButtonItemX ciAddRadialRange;
    private StiButtonItemX ciAddLinearRange;
    private IContainer components;
    private StiToolBar stiToolBar1;
    private StiButtonX miAddNewItem;
    private StiToolButton btRemoveItem;
    private StiToolButton btMoveUp;
    private StiToolButton btMoveDown;
    private StiButtonItemX miGroupRadialScale;
    private StiButtonItemX miGroupLinearScale;
    private StiButtonItemX miAddRadialStateIndicator;
    private StiTreeView tvGauge;
    /// <summary>
    /// The placeholder label in the drop-down, set to null once CreateMenu replaces it.
    /// </summary>
    private LabelItem miEmpty;
    private ContextMenuBar contextMenuBar1;
    private StiButtonItemX ciRoot;
    private StiToolButton stiToolButton3;
    private StiPanelBox panelContainer;
    private ToolTip toolTip1;
    /// <summary>
    /// Dirty flags for the context menu and toolbar menu enabled states; they start true so the
    /// first opening computes the states.
    /// </summary>
    private bool updateContextMenu = true;
    private bool updateMenu = true;
    #endregion

    /// <summary>
    /// Takes the gauge and the property grid from the editor only outside the designer, then builds
    /// the tree and binds ciRoot as the tree's context menu. Theming and the scaled image list are
    /// applied in both cases.
    /// </summary>
    public StiCloudGaugeControl(StiCloudGaugeForm editor)
    {
        InitializeComponent();

        if (!DesignMode)
        {
            // The gauge must be set before Build, which reads it.
            this.gauge = editor.Gauge;
            this.editor = editor;

            Localize();
            Build();

            // Binds ciRoot to tvGauge, so a right-click on the tree reaches
            // ContextMenuRoot_PopupOpen.
            contextMenuBar1.SetContextMenuEx(tvGauge, ciRoot);
            this.propertyGrid = editor.PropertyGrid;
        }

        DoTheming();
        // The image list is assigned after the first Build; the nodes keep their image indices and
        // show the images once the list is set.
        DoScaling();
    }
}
