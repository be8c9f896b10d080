/*
 * Shows and removes drag-and-drop arrow adorners on the report dictionary tree, and applies a drop
 * by moving the dragged node and its report object. Each arrow adorner is kept in its own field,
 * and the old one is removed before a new one is added, so each kind sits on at most one tree item
 * at a time. DropItem first copies dragNode and clears all drag state, then finds the target node.
 * Its action depends on the dragged tag's type: a variable moves into a category or to the root
 * variables node, while a data source, business object or column is reordered among its siblings.
 * The report dictionary collection and the tree's items are changed together so they stay in the
 * same order. The hit-test helpers walk expanded items recursively, comparing each item's screen
 * rectangle with a point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows.Input;
using DataObject = System.Windows.DataObject;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        /// <summary>
        /// A null node only hides the adorner. A new adorner is built only when the node or
        /// isMoveTop changes, so a changed arrow on the same node with the same isMoveTop keeps the
        /// current adorner.
        /// </summary>
        private void ShowDictionaryAdorner(StiTreeViewItem node, StiCloudDictionaryAdorner.ArrowType arrow, bool isMoveTop)
        {
            if (node == null)
            {
                HideDictionaryAdorner();
                return;
            }

            // Removing before re-adding keeps a single dictionary adorner in the layer.
            if (this.arrowDictionaryAnimation == null || this.arrowDictionaryAnimation.Node != node || this.arrowDictionaryAnimation.isMoveTop != isMoveTop)
            {
                HideDictionaryAdorner();

                this.arrowDictionaryAnimation = new StiCloudDictionaryAdorner(node, arrow, isMoveTop);
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(node);
                layer.Add(this.arrowDictionaryAnimation);
            }
        }

        /// <summary>
        /// The layer is looked up from the adorned element, and the null-conditional call lets a
        /// detached element be handled without an exception.
        /// </summary>
        private void HideDictionaryAdorner()
        {
            if (this.arrowDictionaryAnimation != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.arrowDictionaryAnimation.AdornedElement);
                layer?.Remove(this.arrowDictionaryAnimation);

                this.arrowDictionaryAnimation = null;
            }
            this.arrowDictionaryAnimation = null;
        }

        /// <summary>
        /// Searches only the descendants of item, depth-first, and descends only into expanded
        /// children. On the first child whose screen rectangle holds pScreen, it selects that child
        /// if it holds a variable, shows the move arrow on it and returns true.
        /// </summary>
        private bool GetSelectedTreeViewItem(StiTreeViewItem item, Point pScreen)
        {
            Point p = new Point(0, 0);
            foreach (StiTreeViewItem child in item.Items)
            {
                // The child's origin is mapped to screen coordinates so it can be compared with a
                // screen point; its size comes from its laid-out ActualWidth and ActualHeight.
                Rect rect = new Rect(child.PointToScreen(p), new Size(child.ActualWidth, child.ActualHeight));
                if (rect.Contains(pScreen))
                {
                    // Only variable nodes are selected here; a hit on any other node still shows
                    // the arrow and ends the search.
                    if (!child.IsSelected && child.Tag is StiVariable)
                    {
                        child.IsSelected = true;
                    }

                    ShowAnimationArrow(child, false);

                    return true;
                }
                else
                {
                    if (child.IsExpanded)
                    {
                        if (this.GetSelectedTreeViewItem(child, pScreen))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors ShowDictionaryAdorner, but tracks the target item separately in
        /// arrowAnimationItem. Calling again for the same item does nothing, so repeated drag-over
        /// events do not stack adorners.
        /// </summary>
        private void ShowAnimationArrow(StiTreeViewItem item, bool isVariable)
        {
            if (item == null)
            {
                HideAnimationArrow();
                return;
            }

            if (this.arrowAnimationItem != item)
            {
                HideAnimationArrow();

                this.arrowAnimationItem = item;
                this.arrowAnimation = new StiCloudMoveVariablesAdorner(item, isVariable);

                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.arrowAnimationItem);
                layer.Add(this.arrowAnimation);
            }
        }

        /// <summary>
        /// Clears arrowAnimationItem even when no adorner exists, so the next ShowAnimationArrow
        /// call always builds a new one.
        /// </summary>
        private void HideAnimationArrow()
        {
            if (this.arrowAnimation != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.arrowAnimation.AdornedElement);
                layer?.Remove(this.arrowAnimation);

                this.arrowAnimation = null;
            }
            this.arrowAnimationItem = null;
        }

        /// <summary>
        /// Completes a drop. The report object is changed first and the matching tree item second,
        /// so the two orders match. Any rejected case simply returns, with the drag visuals already
        /// cleared.
        /// </summary>
        private void DropItem(DragEventArgs e)
        {
            // Copied before DragAnimationStop, because that call sets dragNode to null.
            StiTreeViewItem dNode = this.dragNode;
            DragAnimationStop();

            if (dNode == null)
                return;

            // The position is taken relative to the tree control, not the screen, and then passed
            // to GetNode.
            Point pScreen = e.GetPosition(this.rootControl.dictionaryControl.tvData);
            StiTreeViewItem toTreeItem = GetNode(pScreen);

            // Dropping on nothing or on the dragged node itself changes nothing.
            if (toTreeItem == null || toTreeItem == dNode)
                return;

            object drag = dNode.Tag;
            object drop = toTreeItem.Tag;

            if (drag is StiVariable)
            {
                StiVariable var = (StiVariable)drag;
                // Dropping a variable on a category node gives it that category's Category value
                // and moves the node under the category.
                if (drop is StiVariable && ((StiVariable)drop).IsCategory)
                {
                    StiVariable variableTo = drop as StiVariable;
                    var.Category = variableTo.Category;
                    ((StiTreeViewItem)dNode.Parent).Items.Remove(dNode);

                    // An empty category needs no ordering, so the node is just appended and the
                    // category expanded.
                    if (toTreeItem.Items.Count == 0)
                    {
                        toTreeItem.Items.Add(dNode);
                        toTreeItem.IsExpanded = true;
                    }
                    else
                    {
                        // Because var.Category was already changed, var is in this filtered list.
                        // Its index in the list, sorted the same way as the tree, is where the
                        // node goes. Example: the category holds A and C with ascending sort;
                        // dropping B gives [A, B, C], so B is inserted at index 1.
                        IEnumerable<StiVariable> vars = this.Report.Dictionary.Variables.ToList().Where(x => x.Category == variableTo.Category && !x.IsCategory);
                        List<StiVariable> varsSort = null;
                        switch (this.CurrentSort)
                        {
                            case StiDictionarySortOrder.None:
                                varsSort = vars.ToList();
                                break;

                            case StiDictionarySortOrder.Asc:
                                varsSort = vars.OrderBy(x => x.Name).ToList();
                                break;

                            case StiDictionarySortOrder.Desc:
                                varsSort = vars.OrderByDescending(x => x.Name).ToList();
                                break;
                        }

                        int tindex = varsSort.IndexOf(var);
                        toTreeItem.Items.Insert(tindex, dNode);
                        toTreeItem.IsExpanded = true;
                    }                    
                    dNode.UpdateFirstColumn();
                    dNode.IsSelected = true;
                    dNode.BringIntoView();
                }
                else if (toTreeItem.InternalTag as string == "Variables")
                {
                    // Dropping on the root variables node where the variable already sits does
                    // nothing.
                    if (dNode.Parent == toTreeItem)
                        return;

                    var.Category = string.Empty;
                    ((StiTreeViewItem)dNode.Parent).Items.Remove(dNode);

                    // Root children mix category nodes and variables with no category, so both are
                    // counted when finding the insertion index.
                    IEnumerable<StiVariable> vars = this.Report.Dictionary.Variables.ToList().Where(x => x.IsCategory || string.IsNullOrEmpty(x.Category));
                    List<StiVariable> varsSort = null;
                    switch (this.CurrentSort)
                    {
                        case StiDictionarySortOrder.None:
                            varsSort = vars.ToList();
                            break;

                        case StiDictionarySortOrder.Asc:
                            varsSort = vars.OrderBy(x => x.Name).ToList();
                            break;

                        case StiDictionarySortOrder.Desc:
                            varsSort = vars.OrderByDescending(x => x.Name).ToList();
                            break;
                    }

                    int tindex = varsSort.IndexOf(var);
                    toTreeItem.Items.Insert(tindex, dNode);
                    toTreeItem.IsExpanded = true;
                    dNode.UpdateFirstColumn();
                    dNode.IsSelected = true;
                    dNode.BringIntoView();
                }
            }
            else if (drag is StiDataSource)
            {
                // Data sources can be reordered only in unsorted mode, since a sorted view would
                // not show the new order.
                if (this.Designer.DictionaryPanelService.CurrentSort != StiDictionarySortOrder.None)
                    return;

                // Nodes under a DataInfo-tagged parent are not moved.
                if (dNode.Parent is StiTreeViewItem && ((StiTreeViewItem)dNode.Parent).Tag is StiCloudDictionaryControl.DataInfo)
                    return;

                // Only siblings can be reordered; a drop under a different parent is ignored.
                if (toTreeItem.Parent != dNode.Parent)
                    return;

                StiDataSource source = (StiDataSource)drag;
                if (dNode.Parent == toTreeItem || dNode == toTreeItem)
                    return;

                StiDataSource destination = toTreeItem.Tag as StiDataSource;
                if (destination == null)
                    return;

                Point p = e.GetPosition(toTreeItem);
                // The upper 12 units of the target row mean "insert before", the rest mean "insert
                // after".
                bool isTop = p.Y < 12;
                                
                // The source is removed before the destination's index is read, so the index is
                // already shifted. Example: source at 1, destination at 3; after removal the
                // destination is at 2, so a drop in the lower half inserts at 3, just after it.
                if (!this.Designer.Report.Dictionary.DataSources.Contains(destination)) return;
                this.Designer.Report.Dictionary.DataSources.Remove(source);

                int index = this.Designer.Report.Dictionary.DataSources.IndexOf(destination);
                if (!isTop) index++;
                this.Designer.Report.Dictionary.DataSources.Insert(index, source);

                StiTreeViewItem dn = (StiTreeViewItem)toTreeItem.Parent;
                dn.Items.Remove(dNode);
                // The tree follows the same remove-then-index order as the collection above, so
                // both end with the node in the same place.
                index = dn.Items.IndexOf(toTreeItem);
                if (!isTop) index++;
                dn.Items.Insert(index, dNode);

                dNode.IsSelected = true;
                dNode.BringIntoView();
            }
            else if (drag is StiBusinessObject)
            {
                // Same reordering as for data sources, applied to the dictionary's business
                // objects.
                if (this.CurrentSort != StiDictionarySortOrder.None)
                    return;

                if (toTreeItem.Parent != dNode.Parent)
                    return;

                StiBusinessObject source = (StiBusinessObject)drag;
                if (dNode.Parent == toTreeItem || dNode == toTreeItem)
                    return;

                StiBusinessObject destination = toTreeItem.Tag as StiBusinessObject;
                if (destination == null)
                    return;

                Point pTo = e.GetPosition(toTreeItem);
                // The same 12-unit split chooses before or after the target.
                bool isTop = pTo.Y < 12;
                                
                if (!this.Designer.Report.Dictionary.BusinessObjects.Contains(destination)) return;
                this.Designer.Report.Dictionary.BusinessObjects.Remove(source);

                int index = this.Designer.Report.Dictionary.BusinessObjects.IndexOf(destination);
                if (!isTop) index++;
                this.Designer.Report.Dictionary.BusinessObjects.Insert(index, source);

                StiTreeViewItem dn = (StiTreeViewItem)toTreeItem.Parent;
                dn.Items.Remove(dNode);
                index = dn.Items.IndexOf(toTreeItem);
                if (!isTop) index++;
                dn.Items.Insert(index, dNode);

                dNode.IsSelected = true;
                dNode.BringIntoView();
            }
            else if (drag is StiDataColumn)
            {
                // Columns can be reordered only among siblings and only while the tree is
                // unsorted.
                if (toTreeItem.Parent != dNode.Parent)
                    return;

                if (this.CurrentSort != StiDictionarySortOrder.None)
                    return;

                Point p = e.GetPosition(toTreeItem);
                bool isTop = p.Y < 12;

                // A column can be dropped only on another column.
                if (!(drop is StiDataColumn))
                    return;

                var parent = (StiTreeViewItem)toTreeItem.Parent;

                // The parent node's tag decides whether the column collection to reorder belongs
                // to a data source or to a business object.
                if (parent.Tag is StiDataSource)
                {
                    StiDataColumn element = (StiDataColumn)drag;
                    StiDataColumn dest = (StiDataColumn)drop;

                    var dataSource = (StiDataSource)parent.Tag;

                    // Same remove, index, insert order as the other reorders, so the before/after
                    // offset is counted on the list without the moved column.
                    dataSource.Columns.Remove(element);
                    int index2 = dataSource.Columns.IndexOf(dest);
                    if (!isTop) index2++;
                    dataSource.Columns.Insert(index2, element);

                    parent.Items.Remove(dNode);
                    index2 = parent.Items.IndexOf(toTreeItem);
                    if (!isTop) index2++;
                    parent.Items.Insert(index2, dNode);
                    dNode.IsSelected = true;
                    dNode.BringIntoView();
                }
                else if (parent.Tag is StiBusinessObject)
                {
                    StiDataColumn element = (StiDataColumn)drag;
                    StiDataColumn dest = (StiDataColumn)drop;

                    var parentBusObj = (StiBusinessObject)parent.Tag;

                    parentBusObj.Columns.Remove(element);
                    int index2 = parentBusObj.Columns.IndexOf(dest);
                    if (!isTop) index2++;
                    parentBusObj.Columns.Insert(index2, element);

                    parent.Items.Remove(dNode);
                    index2 = parent.Items.IndexOf(toTreeItem);
                    if (!isTop) index2++;
                    parent.Items.Insert(index2, dNode);
                    dNode.IsSelected = true;
                    dNode.BringIntoView();
                }
            }
        }

        /// <summary>
        /// True when the header is a StackPanel whose second child is a TextBlock showing the
        /// localized "Variables" text. Any other header shape returns false.
        /// </summary>
        private bool GetTextHeaderTreeViewItem(StiTreeViewItem item)
        {
            var sp = item.Header as StackPanel;
            if (sp == null) return false;

            var block = sp.Children[1] as TextBlock;
            if (block == null) return false;

            return block.Text == StiLocalization.Get("PropertyMain", "Variables");
        }

        /// <summary>
        /// Ends any drag: removes both arrow adorners and the simple adorner, reselects the dragged
        /// node and resets dragDropStart and dragNode.
        /// </summary>
        private void DragAnimationStop()
        {
            HideAnimationArrow();
            HideDictionaryAdorner();

            // The dragged node is selected again so the selection stays on it after the drag ends.
            if (this.dragNode != null)
                this.dragNode.IsSelected = true;

            if (this.simpleAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.simpleAdorner.AdornedElement);
                layer?.Remove(this.simpleAdorner);
                
                this.simpleAdorner = null;
            }
            this.dragDropStart = false;
            this.dragNode = null;
        }

        #region TreeViewItem

        /// <summary>
        /// Hit-tests the current mouse position against the tree's top-level items, then searches
        /// expanded items depth-first. Returns null when no item contains the point.
        /// </summary>
        private StiTreeViewItem GetTreeViewItemAtPoint()
        {
            // The cursor position is read in screen coordinates, so it can be compared with the
            // PointToScreen rectangles.
            Point pScreen = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            Point p = new Point(0, 0);
            foreach (StiTreeViewItem item in this.rootControl.dictionaryControl.tvData.Items)
            {
                Rect rect = new Rect(item.PointToScreen(p), new Size(item.ActualWidth, item.ActualHeight));
                if (rect.Contains(pScreen))
                {
                    return item;
                }
                else
                {
                    if (item.IsExpanded)
                    {
                        var result = this.GetChildTreeViewItemAtPoint(item, pScreen);
                        if (result != null)
                            return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Recursive part of GetTreeViewItemAtPoint. It returns the first child, in item order,
        /// whose screen rectangle contains pScreen, and searches the children of expanded items
        /// only.
        /// </summary>
        private StiTreeViewItem GetChildTreeViewItemAtPoint(StiTreeViewItem item, Point pScreen)
        {
            Point p = new Point(0, 0);
            foreach (StiTreeViewItem child in item.Items)
            {
                Rect rect = new Rect(child.PointToScreen(p), new Size(child.ActualWidth, child.ActualHeight));
                if (rect.Contains(pScreen))
                {
                    return child;
                }
                else
                {
                    if (child.IsExpanded)
                    {
                        var result = this.GetChildTreeViewItemAtPoint(child, pScreen);
                        if (result != null)
                            return result;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
