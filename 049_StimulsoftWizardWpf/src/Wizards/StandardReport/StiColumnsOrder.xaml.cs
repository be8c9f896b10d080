/*
 * Shows the leaf columns checked in a separate source tree as a reorderable list. The user can
 * reorder them with Up/Down buttons or by drag-and-drop. Assigning SelectedColumns runs Build,
 * which walks the source tree and collects one new node per checked leaf, plus the distinct data
 * source names, into the shared dataSources list. It then merges these into treeViewColumnsOrder.
 * Nodes that are already there keep their position, unchecked ones are removed and new ones are
 * appended. With more than one data source, columns are grouped under one expandable node per
 * source; otherwise the list is flat. Every move raises the bubbling AfterChangesItemPosition
 * routed event, with the moved item as the source.
 */
namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Wizard.Wpf.Animation;

    [DesignTimeVisible(false)]
    public partial class StiColumnsOrder
    {
        #region Class Fields

        /// <summary>
        /// Bubbling routed event raised after each reorder by button or drop; the RoutedEventArgs
        /// source is the moved StiTreeViewItem.
        /// </summary>
        public static readonly RoutedEvent AfterChangesItemPositionEvents = EventManager.RegisterRoutedEvent(
            "AfterChangesItemPosition",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(StiColumnsOrder));

        /// <summary>
        /// Source tree whose checked leaf nodes decide which columns appear here; it is read only
        /// during Build.
        /// </summary>
        private StiTreeView selectedColumns;

        /// <summary>
        /// Distinct data source names in first-seen order, cleared and refilled by BuildNode on
        /// every Build; its count chooses the flat or grouped layout.
        /// </summary>
        private readonly List<string> dataSources = new List<string>();
        #endregion

        #region Properties

        public StiTreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            set
            {
                // A null value is stored without rebuilding, so the ordered tree keeps its current
                // content.
                this.selectedColumns = value;
                if (value != null)
                {
                    this.Build();
                }
            }
        }

        /// <summary>
        /// Exposes the inner tree so callers can read the final column order after the user has
        /// rearranged it.
        /// </summary>
        public StiTreeView OrderedColumns
        {
            get
            {
                return this.treeViewColumnsOrder;
            }
        }

        #endregion

        #region Constructors

        public StiColumnsOrder()
        {
            this.InitializeComponent();
            // In the designer the constructor stops here, so no handlers are attached and the
            // buttons keep their XAML state.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnsOrder);

            this.DoScaling();

            this.treeViewColumnsOrder.SelectedItemChanged += this.tvColumnsOrder_SelectedItemChanged;
            this.treeViewColumnsOrder.PreviewMouseMove += this.OnTvColumnsOrderPreviewMouseMove;
            this.treeViewColumnsOrder.DragOver += this.OnTvColumnsOrderDragOver;
            this.treeViewColumnsOrder.Drop += this.OnTvColumnsOrderDrop;

            // Nothing is selected yet, so this disables both move buttons.
            this.CheckState();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the routed event so handlers can be attached with normal C# event syntax; they
        /// also receive bubbled copies from descendants.
        /// </summary>
        public event RoutedEventHandler AfterChangesItemPosition
        {
            add
            {
                this.AddHandler(AfterChangesItemPositionEvents, value);
            }
            remove
            {
                this.RemoveHandler(AfterChangesItemPositionEvents, value);
            }
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.MoveUp(), this.imageUp);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.MoveDown(), this.imageDown);
        }

        /// <summary>
        /// Order matters: BuildNode must fill dataSources before its count picks the layout. Only
        /// the count decides the layout, and the existing tree content is merged rather than
        /// discarded.
        /// </summary>
        private void Build()
        {
            this.dataSources.Clear();
            var newNodes = new List<StiTreeViewItem>();
            this.BuildNode(newNodes, this.SelectedColumns.Items, string.Empty);

            if (this.dataSources.Count > 1)
            {
                this.BuildMultipleDataSources(newNodes);
                return;
            }

            this.BuildOneDataSource(newNodes);
        }

        /// <summary>
        /// The tree's current top-level nodes are cached by header text so that data source nodes
        /// that still exist are re-added with their child order intact. For example, if an "Orders"
        /// node holds "Name, Id" in that order, rebuilding keeps Name before Id and appends any
        /// newly checked Orders column after them.
        /// </summary>
        private void BuildMultipleDataSources(List<StiTreeViewItem> newNodes)
        {
            // A Hashtable indexer returns null for a missing key, so the "as" cast below yields
            // null for a data source that has no cached node yet.
            var cachedTabs = new Hashtable();
            foreach (StiTreeViewItem tab in this.treeViewColumnsOrder.Items)
            {
                var txt = StiTreeViewHelper.GetTextFromNode(tab);
                cachedTabs[txt] = tab;
            }
            // The tree is emptied, then refilled in dataSources order, either from cached nodes or
            // from newly built ones.
            this.treeViewColumnsOrder.Items.Clear();

            foreach (var dsInfo in this.dataSources)
            {
                ItemCollection nodes;
                // Build calls this method only when there are several sources, so in practice this
                // branch is always taken.
                if (this.dataSources.Count > 1)
                {
                    var foundTab = cachedTabs[dsInfo] as StiTreeViewItem;
                    if (foundTab != null)
                    {
                        this.treeViewColumnsOrder.Items.Add(foundTab);
                        foundTab.IsExpanded = true;
                        nodes = foundTab.Items;

                    }
                    else
                    {
                        // A data source that is new to the tree gets a fresh expanded group node.
                        // Its columns are copied into new items with a DataColumn image and the
                        // original Tag (column path), and then the loop skips the merge step
                        // below.
                        var tabItem = new StiTreeViewItem
                        {
                            Header = Dictionary.StiWpfDataBuilder.GetNodeContent(dsInfo, StiControlsWpfImages.Dictionary.DataSource()),
                            Tag = dsInfo,
                            IsExpanded = true
                        };
                        this.treeViewColumnsOrder.Items.Add(tabItem);
                        foreach (var columnInfo in newNodes)
                        {
                            if (GetDataSourceName(StiTreeViewHelper.GetTextFromNode(columnInfo)) == dsInfo)
                            {
                                if (this.dataSources.Count > 1)
                                {
                                    // The shared newNodes entry is mutated here; its header loses
                                    // the prefix, becoming for example "Customers.Name" from
                                    // "Orders.Customers.Name".
                                    columnInfo.Header = GetColumnName(StiTreeViewHelper.GetTextFromNode(columnInfo));
                                }

                                var item = new StiTreeViewItem
                                {
                                    Header = Dictionary.StiWpfDataBuilder.GetNodeContent(columnInfo.Header.ToString(), StiControlsWpfImages.Dictionary.DataColumn()),
                                    Tag = columnInfo.Tag
                                };
                                tabItem.Items.Add(item);
                            }
                        }

                        continue;
                    }
                }
                else
                {
                    nodes = this.treeViewColumnsOrder.Items;
                }

                // Removes stale children. The index advances only when nothing was removed,
                // because Remove shifts the following items down one place.
                for (var i = 0; i < nodes.Count;)
                {
                    var node = nodes[i] as StiTreeViewItem;
                    var findThisNode = false;
                    foreach (StiTreeViewItem item in newNodes)
                    {
                        // Child headers hold the name without the data source prefix, so the
                        // prefix is added back before comparing with the full text of each new
                        // node.
                        if (dsInfo + "." + StiTreeViewHelper.GetTextFromNode(node) == StiTreeViewHelper.GetTextFromNode(item))
                        {
                            findThisNode = true;
                            break;
                        }
                    }
                    if (!findThisNode)
                    {
                        nodes.Remove(node);
                        continue;
                    }
                    i++;
                }

                // Appends columns of this data source that the group does not hold yet, after the
                // ones that are kept, so the user's earlier order survives.
                foreach (var item in newNodes)
                {
                    var text = StiTreeViewHelper.GetTextFromNode(item);
                    if (GetDataSourceName(text) == dsInfo)
                    {
                        if (this.dataSources.Count > 1)
                        {
                            text = GetColumnName(text);
                        }

                        // The comparison uses the prefix-free name, which matches how children of
                        // a group node are labelled.
                        var exists = nodes.Cast<StiTreeViewItem>().Any(i => StiTreeViewHelper.GetTextFromNode(i) == text);

                        if (!exists)
                        {
                            if (this.dataSources.Count > 1)
                            {
                                // The reused item is given a plain string header with just the
                                // column part.
                                item.Header = text;
                            }

                            nodes.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Header texts are compared, since every header is a new object built in BuildNode.
        /// </summary>
        private void BuildOneDataSource(List<StiTreeViewItem> newNodes)
        {
            // Removes every top-level node whose text no longer matches a new node, advancing the
            // index only when nothing was removed.
            for (var i = 0; i < this.treeViewColumnsOrder.Items.Count;)
            {
                var node = this.treeViewColumnsOrder.Items[i] as StiTreeViewItem;
                var findThisNode = false;
                foreach (StiTreeViewItem item in newNodes)
                {
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiTreeViewHelper.GetTextFromNode(item))
                    {
                        findThisNode = true;
                        break;
                    }
                }
                if (!findThisNode)
                {
                    this.treeViewColumnsOrder.Items.Remove(node);
                    continue;
                }
                i++;
            }

            // Newly checked columns are appended at the end in source-tree order; columns already
            // present keep their position.
            foreach (var item in newNodes)
            {
                var exists = false;
                foreach (StiTreeViewItem i in this.treeViewColumnsOrder.Items)
                {
                    if (StiTreeViewHelper.GetTextFromNode(i) == StiTreeViewHelper.GetTextFromNode(item))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    this.treeViewColumnsOrder.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns the text before the first dot. If the result also contains "]" and a "[" that is
        /// not its first character, everything from the character before "[" is removed. For
        /// example, "Orders [Main].Name" gives "Orders [Main]", then "Orders", because the space
        /// before "[" is dropped too.
        /// </summary>
        private static string GetDataSourceName(string text)
        {
            var indexOfPoint = text.IndexOf(".", StringComparison.InvariantCulture);
            if (indexOfPoint != -1)
            {
                text = text.Substring(0, indexOfPoint);
            }

            var indexOfBr = text.IndexOf("[", StringComparison.InvariantCulture);
            if (text.IndexOf("]", StringComparison.InvariantCulture) != -1 && indexOfBr > 0)
            {
                text = text.Substring(0, indexOfBr - 1);
            }
            return text;
        }

        /// <summary>
        /// Returns everything after the first dot, so "Orders.Customers.Name" becomes
        /// "Customers.Name"; text without a dot is returned unchanged.
        /// </summary>
        private static string GetColumnName(string text)
        {
            var indexOfPoint = text.IndexOf(".", StringComparison.InvariantCulture);
            if (indexOfPoint == -1) return text;
            return text.Substring(indexOfPoint + 1);
        }

        /// <summary>
        /// Recursive depth-first walk that keeps the source tree order. parentName accumulates the
        /// dotted path of the ancestors, for example "Orders" then "Orders.Customers", and only
        /// NodeTreeViewItem entries are considered.
        /// </summary>
        private void BuildNode(List<StiTreeViewItem> newNodes, ItemCollection nodes, string parentName)
        {
            foreach (TreeViewItem node in nodes)
            {
                var nodeItem = node as NodeTreeViewItem;
                // Only checked leaves that have a parent become columns. An unchecked leaf falls
                // into the else branch, which recurses over its empty children and adds nothing.
                if (nodeItem != null && nodeItem.Items.Count == 0 && nodeItem.IsChecked == true && nodeItem.Parent != null)
                {
                    var newNode = new StiTreeViewItem();
                    if (parentName.Length > 0)
                    {
                        newNode.Header = Dictionary.StiWpfDataBuilder.GetNodeContent(parentName + "." + StiTreeViewHelper.GetTextFromNode(nodeItem), StiControlsWpfImages.Dictionary.ColumnsOrder());
                    }
                    else
                    {
                        newNode.Header = Dictionary.StiWpfDataBuilder.GetNodeContent(StiTreeViewHelper.GetTextFromNode(nodeItem), StiControlsWpfImages.Dictionary.ColumnsOrder());
                    }
                    // The Tag carries the column path used outside this control. If the helper
                    // returns a path ending in a dot, the Tag is replaced by the dotted path built
                    // here.
                    newNode.Tag = Dictionary.StiWpfDataBuilder.GetColumnPathFromNode(nodeItem, false);
                    if (((string)newNode.Tag).EndsWith(".", StringComparison.InvariantCulture))
                    {
                        newNode.Tag = parentName + "." + StiTreeViewHelper.GetTextFromNode(nodeItem);
                    }
                    newNodes.Add(newNode);

                    // Headers may be a StackPanel or another object, so the text is read in either
                    // way before the data source name is derived from it.
                    var textValue = newNode.Header is StackPanel ? StiTreeViewHelper.GetTextFromNode(newNode) : newNode.Header.ToString();
                    var nodeTag = GetDataSourceName(textValue);
                    // The name is added only once, so dataSources stays distinct and keeps the
                    // order in which sources first appear.
                    if (this.dataSources.IndexOf(nodeTag) == -1)
                    {
                        this.dataSources.Add(nodeTag);
                    }
                }
                else if (nodeItem != null)
                {
                    // For a relation node the path segment is the relation's NameInSource rather
                    // than its displayed text.
                    var nodeName = nodeItem.Tag is StiDataRelation
                        ? ((StiDataRelation)nodeItem.Tag).NameInSource
                        : StiTreeViewHelper.GetTextFromNode(nodeItem);
                            
                    if (parentName.Length > 0)
                    {
                        this.BuildNode(newNodes, nodeItem.Items, parentName + "." + nodeName);
                    }
                    else
                    {
                        this.BuildNode(newNodes, nodeItem.Items, nodeName);
                    }
                }
            }
        }

        /// <summary>
        /// Move buttons are enabled only for a selected item without children (so group nodes
        /// cannot be moved) that is not already first (Up) or last (Down) among its siblings.
        /// </summary>
        private void CheckState()
        {
            var item = this.treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item == null)
            {
                this.buttonUp.IsEnabled = false;
                this.buttonDown.IsEnabled = false;
                return;
            }

            // A top-level item has no StiTreeViewItem parent, so its siblings are the tree's own
            // Items.
            var parentItem = item.Parent as StiTreeViewItem;
            if (parentItem == null)
            {
                this.buttonUp.IsEnabled = item.Items.Count == 0 && this.treeViewColumnsOrder.Items.IndexOf(item) != 0;
                this.buttonDown.IsEnabled = item.Items.Count == 0 && this.treeViewColumnsOrder.Items.IndexOf(item) != this.treeViewColumnsOrder.Items.Count - 1;
            }
            else
            {
                this.buttonUp.IsEnabled = item.Items.Count == 0 && parentItem.Items.IndexOf(item) != 0;
                this.buttonDown.IsEnabled = item.Items.Count == 0 && parentItem.Items.IndexOf(item) != parentItem.Items.Count - 1;
            }
        }
        #endregion

        #region Handlers

        private void tvColumnsOrder_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Relies on CheckState having disabled Down for the last sibling; otherwise Insert at
        /// index + 1 would be out of range.
        /// </summary>
        private void OnDownClick(object sender, RoutedEventArgs e)
        {
            var item = this.treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parentItem = item.Parent as StiTreeViewItem;
                if (parentItem == null)
                {
                    var index = this.treeViewColumnsOrder.Items.IndexOf(item);
                    this.treeViewColumnsOrder.Items.Remove(item);
                    // The index was taken before Remove, so inserting at index + 1 puts the item
                    // one place lower; for example, index 2 in A,B,C,D gives A,B,D,C.
                    this.treeViewColumnsOrder.Items.Insert(index + 1, item);
                }
                else
                {
                    var index = parentItem.Items.IndexOf(item);
                    parentItem.Items.Remove(item);
                    parentItem.Items.Insert(index + 1, item);
                }
                // Selects the moved item again so that further clicks keep acting on the same
                // item.
                item.IsSelected = true;

                var eventArgs = new RoutedEventArgs(AfterChangesItemPositionEvents, item);
                this.RaiseEvent(eventArgs);
            }
        }

        /// <summary>
        /// Mirror of OnDownClick; CheckState must have disabled Up for the first sibling, since
        /// Insert at -1 would be out of range.
        /// </summary>
        private void OnUpClick(object sender, RoutedEventArgs e)
        {
            var item = this.treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parentItem = item.Parent as StiTreeViewItem;
                if (parentItem == null)
                {
                    var index = this.treeViewColumnsOrder.Items.IndexOf(item);
                    this.treeViewColumnsOrder.Items.Remove(item);
                    this.treeViewColumnsOrder.Items.Insert(index - 1, item);
                }
                else
                {
                    var index = parentItem.Items.IndexOf(item);
                    parentItem.Items.Remove(item);
                    parentItem.Items.Insert(index - 1, item);
                }
                item.IsSelected = true;

                var eventArgs = new RoutedEventArgs(AfterChangesItemPositionEvents, item);
                this.RaiseEvent(eventArgs);
            }            
        }
        #endregion

        #region Handlers Drag and Drop

        private StiSimpleAdorner itemAdorner;
        private StiDropPositionAdorner posAdorner;

        private bool startDragDrop;
        private Point oldCurrentPoint, startPosition, startArrowPoint;

        private StiTreeViewItem dragElement;
        private StiTreeViewItem dragArrowItem;

        private Point nodeStartPos;

        /// <summary>
        /// Starts a drag only when the left button is down, no drag is already running and a
        /// selected item exists.
        /// </summary>
        private void OnTvColumnsOrderPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !this.startDragDrop)
            {
                // The selected item is dragged, not necessarily the item under the pointer.
                this.dragElement = this.treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
                if (this.dragElement == null) return;

                this.startPosition = e.GetPosition(this.treeViewColumnsOrder);
                this.nodeStartPos = e.GetPosition(this.dragElement);

                // Check that drag operation is started on the header item
                var boundsNode = new Rect(0, 0, this.dragElement.ActualWidth, this.dragElement.ActualHeight);

                if (boundsNode.Contains(this.nodeStartPos))
                {
                    this.itemAdorner = new StiSimpleAdorner(this.dragElement);
                    AdornerLayer.GetAdornerLayer(this.dragElement).Add(this.itemAdorner);

                    this.oldCurrentPoint = new Point();
                    this.startDragDrop = true;

                    // DoDragDrop does not return until the drop or cancel ends, so StopAnimation
                    // runs only once the whole operation is over.
                    DragDrop.DoDragDrop(this.treeViewColumnsOrder, this.dragElement, DragDropEffects.Move);

                    this.StopAnimation();
                }
            }
        }

        /// <summary>
        /// Runs only while a drag started here is active, and repeats work only when the pointer
        /// has actually moved.
        /// </summary>
        private void OnTvColumnsOrderDragOver(object sender, DragEventArgs e)
        {
            var currentPoint = e.GetPosition(treeViewColumnsOrder);
            if (currentPoint != this.oldCurrentPoint && this.startDragDrop)
            {
                // Moves the ghost so it keeps the grab point under the pointer, plus 4 pixels. For
                // example, with start (50,100), grab (10,5) and current (50,130), the offsets are
                // 14 and 39.
                this.itemAdorner.SetOffsets(
                    currentPoint.X - this.startPosition.X + this.nodeStartPos.X + 4,
                    currentPoint.Y - this.startPosition.Y + this.nodeStartPos.Y + 4);

                oldCurrentPoint = currentPoint;

                this.ChangeDragArrow(e);
            }
        }

        /// <summary>
        /// The drop target is whichever item ChangeDragArrow last selected, not a hit test done at
        /// drop time.
        /// </summary>
        private void OnTvColumnsOrderDrop(object sender, DragEventArgs e)
        {
            if (this.startDragDrop)
            {
                var dropElement = this.treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
                if (dropElement == null) return;
                
                if (dropElement != this.dragElement && this.dragElement != null)
                {
                    // A column inside a data source group is appended to the children of the
                    // target item, so dropping it on another node nests it there at the end.
                    if (this.dragElement.Parent is StiTreeViewItem)
                    {
                        var dragParent = (StiTreeViewItem)this.dragElement.Parent;
                        dragParent.Items.Remove(this.dragElement);
                        dropElement.Items.Add(this.dragElement);
                    }
                    else if (this.dragElement.Parent is StiTreeView)
                    {
                        var dragParent = (StiTreeView)this.dragElement.Parent;
                        dragParent.Items.Remove(this.dragElement);

                        // The index is read after the dragged item was removed, so inserting at
                        // index or index + 1 places it directly above or below the target.
                        var index = dragParent.Items.IndexOf(dropElement);
                        if (this.posAdorner.IsUp == false)
                        {
                            index += 1;
                        }
                        dragParent.Items.Insert(index, this.dragElement);
                    }
                    this.dragElement.IsSelected = true;

                    var eventArgs = new RoutedEventArgs(AfterChangesItemPositionEvents, this.dragElement);
                    this.RaiseEvent(eventArgs);
                }
            }
        }

        /// <summary>
        /// Creates and shows the insertion marker lazily on the first hovered item, and records the
        /// tree's screen origin.
        /// </summary>
        private void DragColumnsOrderAnimationStarted()
        {
            this.startArrowPoint = this.treeViewColumnsOrder.PointToScreen(new Point(0, 0));
            this.posAdorner = new StiDropPositionAdorner(this.treeViewColumnsOrder);
            this.posAdorner.Show();
        }

        /// <summary>
        /// Removes the floating ghost from the adorner layer of the element it was attached to, if
        /// that layer still exists.
        /// </summary>
        private void DragAnimationStop()
        {
            if (this.itemAdorner != null)
            {
                var adorner = AdornerLayer.GetAdornerLayer(this.itemAdorner.AdornedElement);
                if (adorner != null)
                {
                    adorner.Remove(this.itemAdorner);
                }
                this.itemAdorner = null;
            }
        }

        private void DragColumnsOrderAnimationStop()
        {
            if (this.posAdorner != null)
            {
                this.posAdorner.Hide();                
                this.posAdorner = null;
            }
        }

        /// <summary>
        /// Resets every piece of drag state so that the next mouse move can start a new drag.
        /// </summary>
        private void StopAnimation()
        {
            this.DragAnimationStop();
            this.DragColumnsOrderAnimationStop();
            this.dragElement = null;
            this.dragArrowItem = null;
            this.startDragDrop = false;
        }

        /// <summary>
        /// Hit-tests only top-level items. The hovered item is selected so that it becomes the drop
        /// target, and the marker is placed at its upper or lower edge.
        /// </summary>
        private void ChangeDragArrow(DragEventArgs e)
        {
            foreach (StiTreeViewItem item in this.treeViewColumnsOrder.Items)
            {
                var point = e.GetPosition(item);
                var bounds = new Rect(0, 0, item.ActualWidth, item.ActualHeight);

                if (bounds.Contains(point))
                {
                    item.IsSelected = true;

                    if (this.posAdorner == null)
                    {
                        this.DragColumnsOrderAnimationStarted();
                    }

                    // The upper half of an item means "insert above"; side is 1 for the lower half
                    // so the marker moves one row further down.
                    var isUp = point.Y < (bounds.Height / 2);
                    int side = !isUp ? 1 : 0;
                    // Assumes all rows share the hovered item's height. For example, index 2 with
                    // height 20 and top padding 2 puts the lower-half marker at (2 + 1) × 20 + 2 =
                    // 62.
                    var offsetY =
                        ((this.treeViewColumnsOrder.Items.IndexOf(item) + side)*item.ActualHeight) + this.treeViewColumnsOrder.Padding.Top;

                    this.posAdorner.IsUp = isUp;
                    this.posAdorner.SetOffset(offsetY);
                    if (this.dragArrowItem != item)
                    {
                        this.dragArrowItem = item;
                    }
                    return;
                }
            }
        }
        #endregion
    }
}
