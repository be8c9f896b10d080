/*
 * Keeps a second tree, tvColumnsOrder, that lists the checked leaf columns of the SelectedColumns
 * tree and lets the user reorder them with Up/Down buttons or by dragging. Setting SelectedColumns
 * walks that tree through BuildNode, which collects a fresh node for each checked column and the
 * distinct data source names. Those nodes are then merged into the existing order, so positions
 * the user already chose survive a rebuild. With more than one data source the columns are grouped
 * under one node per source; otherwise they sit flat at the top level. Every successful move
 * reselects the item and raises the bubbling AfterChangesItemPosition event, and drag state kept
 * in fields is reset by StopAnimation once DoDragDrop returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Animation;


namespace Stimulsoft.Report.WpfDesign.Wizards
{
	/// <summary>
	/// Interaction logic for StiColumnsOrder.xaml
	/// </summary>

	[DesignTimeVisible(false)]
	public partial class StiColumnsOrder : UserControl
	{
        #region Events

        /// <summary>
        /// Bubbling routed event raised after a column is moved by btUp, btDown or a drop; the args
        /// carry the moved tree item as their source.
        /// </summary>
        public static readonly RoutedEvent AfterChangesItemPositionEvents = EventManager.RegisterRoutedEvent("AfterChangesItemPosition",
			RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiColumnsOrder));

		public event RoutedEventHandler AfterChangesItemPosition
		{
			add { AddHandler(AfterChangesItemPositionEvents, value); }
			remove { RemoveHandler(AfterChangesItemPositionEvents, value); }
		}

        #endregion

        #region Fields

        /// <summary>
        /// Source tree whose checked leaf NodeTreeViewItem nodes decide which columns appear in
        /// tvColumnsOrder.
        /// </summary>
        StiTreeView selectedColumns;
        /// <summary>
        /// Distinct data source names gathered by BuildNode during the current Build, in the order
        /// first met; its count picks the grouped or the flat layout.
        /// </summary>
        ArrayList dataSources = new ArrayList();
        /// <summary>
        /// True from drag start until StopAnimation; it keeps PreviewMouseMove from starting a
        /// second drag and lets DragOver and Drop act only on drags begun here.
        /// </summary>
        bool startDragDrop = false;
        /// <summary>
        /// Last DragOver position, so the adorner is moved only when the pointer actually moved;
        /// reset to (0,0) at each drag start.
        /// </summary>
        Point oldCurrentPoint;
        /// <summary>
        /// Pointer position relative to tvColumnsOrder when the drag began; DragOver offsets the
        /// item adorner by the distance from it.
        /// </summary>
        Point startPosition;
        /// <summary>
        /// Screen position of tvColumnsOrder's origin, taken when the arrow adorner is created and
        /// used to turn item screen rectangles into offsets relative to the tree.
        /// </summary>
        Point startArrowPoint;
        StiWpfSimpleAdorner itemAdorner = null;
        /// <summary>
        /// Arrow marking the insertion point, created lazily on the first hover over an item; its
        /// PositionUp tells Drop whether to insert before or after the target.
        /// </summary>
        StiWpfColumnsOrderAdorner orderAdorner = null;
        /// <summary>
        /// Item under the pointer when the drag began; null outside a drag.
        /// </summary>
        StiTreeViewItem dragElement = null;
        /// <summary>
        /// Item the arrow currently points at, so the arrow is repositioned only when the hovered
        /// item or half changes.
        /// </summary>
        private StiTreeViewItem dragArrowItem = null;
        #endregion

        #region Properties
        /// <summary>
        /// A non-null tree triggers a rebuild from its checked columns; null is stored without
        /// touching the current order.
        /// </summary>
        public StiTreeView SelectedColumns
		{
			get
			{
				return selectedColumns;
			}
			set
			{
				selectedColumns = value;
				if (value != null)
				{
					Build();
				}
			}
		}

        /// <summary>
        /// Callers read the chosen order from this tree's Items, grouped under data source nodes
        /// when there are several sources.
        /// </summary>
        public StiTreeView OrderedColumns
        {
            get
            {
                return this.tvColumnsOrder;
            }
        }

        #endregion

        #region Scale

        private void DoScaling()
        {
            this.btUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.btDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        #endregion

        #region Methods

        public StiColumnsOrder()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no handlers are wired and no images
            // are loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumnsOrder);

            this.DoScaling();

            this.tvColumnsOrder.SelectedItemChanged += tvColumnsOrder_SelectedItemChanged;
            this.tvColumnsOrder.PreviewMouseMove += tvColumnsOrder_PreviewMouseMove;
            this.tvColumnsOrder.DragOver += tvColumnsOrder_DragOver;
            this.tvColumnsOrder.Drop += tvColumnsOrder_Drop;
            // With nothing selected yet, this disables both move buttons.
            CheckState();
        }

        /// <summary>
        /// Build inner content: List of columns
        /// </summary>
        private void Build()
        {
            // Clearing first makes dataSources reflect only the current selection, since BuildNode
            // refills it.
            this.dataSources.Clear();
            var newNodes = new List<StiTreeViewItem>();
            // An empty root parentName keeps top-level keys free of a leading dot; checked
            // Orders.OrderID and Customers.Name would yield two sources and the grouped layout.
            this.BuildNode(newNodes, this.SelectedColumns.Items, string.Empty);
            if (this.dataSources.Count > 1)
                this.BuildMultipleDataSources(newNodes);
            else
                this.BuildOneDataSource(newNodes);
        }

        /// <summary>
        /// Merges the new nodes into a tree grouped by data source. Top-level order is rebuilt in
        /// dataSources order, the first-seen order in the source tree, while a reused source node
        /// keeps the order of its surviving children and newly checked columns are appended at the
        /// end of their group.
        /// </summary>
        private void BuildMultipleDataSources(List<StiTreeViewItem> newNodes)
        {
            //save indexes
            Hashtable hash = new Hashtable();
            foreach (StiTreeViewItem item in this.tvColumnsOrder.Items)
            {
                // Existing source nodes are keyed by header text so they can be reused after the
                // clear below.
                hash[StiTreeViewHelper.GetTextFromNode(item)] = item;
            }

            // remove old children
            this.tvColumnsOrder.Items.Clear();

            foreach (string dataSourceName in this.dataSources)
            {
                ItemCollection items;
                if (this.dataSources.Count > 1)	//then create datasource items
                {
                    // Reusing the old source node preserves the order of its children.
                    StiTreeViewItem item = hash[dataSourceName] as StiTreeViewItem;
                    if (item != null)
                    {
                        this.tvColumnsOrder.Items.Add(item);
                        item.IsExpanded = true;
                        items = item.Items;
                    }
                    else
                    {
                        // A source seen for the first time gets a new node holding all its
                        // matching columns; the continue skips the remove/add merge, as nothing
                        // existed to merge.
                        StiTreeViewItem dataSourceNode = new StiTreeViewItem
                        {
                            Header = StiTreeViewHelper.GetNodeContent(dataSourceName, StiControlsWpfImages.Dictionary.DataSource()),
                            Tag = dataSourceName,
                            IsExpanded = true
                        };
                        this.tvColumnsOrder.Items.Add(dataSourceNode);

                        // add new
                        foreach (StiTreeViewItem node in newNodes)
                        {
                            if (GetDataSourceName(StiTreeViewHelper.GetTextFromNode(node)) == dataSourceName)
                            {
                                // Shortens the header to the column part, e.g. "Orders.OrderID"
                                // becomes "OrderID"; the new column node gets its icon from that
                                // text and keeps the full-path Tag.
                                if (this.dataSources.Count > 1)
                                    node.Header = GetColumnName(StiTreeViewHelper.GetTextFromNode(node));

                                StiTreeViewItem columnNode = new StiTreeViewItem
                                {
                                    Header = StiTreeViewHelper.GetNodeContent(node.Header.ToString(), StiControlsWpfImages.Dictionary.DataColumn()),
                                    Tag = node.Tag
                                };
                                dataSourceNode.Items.Add(columnNode);
                            }
                        }

                        continue;
                    }
                }
                else items = this.tvColumnsOrder.Items;

                //remove old
                var itemIndex = 0;
                while (itemIndex < items.Count)
                {
                    StiTreeViewItem item = items[itemIndex] as StiTreeViewItem;
                    bool inNewNodes = false;
                    foreach (StiTreeViewItem node in newNodes)
                    {
                        // Kept children show only the column name, so the source name is prefixed
                        // back before comparing with the full "Source.Column" text of the new
                        // nodes; children with no match were unchecked and are removed.
                        if (dataSourceName + "." + StiTreeViewHelper.GetTextFromNode(item) == StiTreeViewHelper.GetTextFromNode(node))
                        {
                            inNewNodes = true;
                            break;
                        }
                    }
                    // The index advances only when nothing was removed, because a removal shifts
                    // the next item into the current slot.
                    if (inNewNodes == false)
                        items.Remove(item);
                    else
                        ++itemIndex;
                }

                // add new
                foreach (StiTreeViewItem node in newNodes)
                {
                    if (GetDataSourceName(StiTreeViewHelper.GetTextFromNode(node)) != dataSourceName)
                        continue;

                    string name = StiTreeViewHelper.GetTextFromNode(node);

                    if (this.dataSources.Count > 1)
                        name = GetColumnName(name);

                    bool nodeExists = false;
                    foreach (StiTreeViewItem item in items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(item) != name)
                            continue;
                        nodeExists = true;
                        break;
                    }

                    if (nodeExists)
                        continue;

                    // An appended node gets a plain string header holding just the column name.
                    if (this.dataSources.Count > 1)
                        node.Header = name;

                    items.Add(node);
                }
            }
        }

        /// <summary>
        /// Flat layout: existing items whose text matches no new node are dropped, survivors keep
        /// the user's order, and unseen new nodes are appended at the end. The existence check runs
        /// against current Items, so two new nodes with the same text add only one.
        /// </summary>
        private void BuildOneDataSource(List<StiTreeViewItem> newNodes)
        {
            var itemIndex = 0;
            while (itemIndex < this.tvColumnsOrder.Items.Count)
            {
                var item = this.tvColumnsOrder.Items[itemIndex] as StiTreeViewItem;
                bool inNewNodes = false;

                foreach (StiTreeViewItem node in newNodes)
                {
                    // Header texts are compared, since BuildNode creates new header content on
                    // every call.
                    if (StiTreeViewHelper.GetTextFromNode(item) == StiTreeViewHelper.GetTextFromNode(node))
                    {
                        inNewNodes = true;
                        break;
                    }
                }
                if (inNewNodes == false)
                    this.tvColumnsOrder.Items.Remove(item);
                else
                    ++itemIndex;
            }

            foreach (StiTreeViewItem node in newNodes)
            {
                bool nodeExists = false;
                foreach (StiTreeViewItem item in this.tvColumnsOrder.Items)
                {
                    if (StiTreeViewHelper.GetTextFromNode(item) != StiTreeViewHelper.GetTextFromNode(node))
                        continue;
                    nodeExists = true;
                    break;
                }

                if (!nodeExists)
                    this.tvColumnsOrder.Items.Add(node);
            }



        }

        /// <summary>
        /// Returns the data source part of a column's text: "Orders.OrderID" gives "Orders";
        /// "Products [Prod].Name" first gives "Products [Prod]", then the "[" at index 9 cuts at 8,
        /// dropping the character before the bracket as well, giving "Products". Text without a dot
        /// is returned whole apart from that bracket trimming.
        /// </summary>
        private static string GetDataSourceName(string text)
        {
            var index = text.IndexOf(".", StringComparison.InvariantCulture);
            if (index != -1)
                text = text.Substring(0, index);

            index = text.IndexOf("[", StringComparison.InvariantCulture);
            if (text.IndexOf("]", StringComparison.InvariantCulture) != -1 && index > 0)
                text = text.Substring(0, index - 1);

            return text;
        }
        /// <summary>
        /// Returns everything after the first dot: "Orders.Customer.Name" gives "Customer.Name";
        /// text without a dot is returned unchanged.
        /// </summary>
        private static string GetColumnName(string text)
        {
            var index = text.IndexOf(".", StringComparison.InvariantCulture);
            if (index == -1)
                return text;
            return text.Substring(index + 1);
        }


        /// <summary>
        /// Recursive walk in which parentName accumulates the dotted path of keys; only
        /// NodeTreeViewItem nodes are considered, so other item types and their subtrees are
        /// skipped.
        /// </summary>
        private void BuildNode(List<StiTreeViewItem> newNodes, ItemCollection nodes, string parentName)
		{
            foreach(StiTreeViewItem node in nodes)
			{
				var nodeTreeViewItem = node as NodeTreeViewItem;
                // A checked leaf that has a parent becomes a column; any other leaf falls through
                // to the recursion below, which visits nothing for it.
                if (nodeTreeViewItem != null && nodeTreeViewItem.Items.Count == 0)
                {
                    if (nodeTreeViewItem.IsChecked == true && nodeTreeViewItem.Parent != null)
                    {
                        var columnItem = new StiTreeViewItem();
                        if (parentName.Length > 0)
                        {
                            // The header text is the full dotted path, e.g. parentName "Orders"
                            // plus "OrderID" gives "Orders.OrderID", which later code splits into
                            // source and column.
                            columnItem.Header = StiWpfDataBuilderEx.GetNodeContent(parentName + "." + StiTreeViewHelper.GetTextFromNode(nodeTreeViewItem), StiControlsWpfImages.Dictionary.ColumnsOrder());
                        }
                        else
                        {
                            columnItem.Header = StiWpfDataBuilderEx.GetNodeContent(StiTreeViewHelper.GetTextFromNode(nodeTreeViewItem), StiControlsWpfImages.Dictionary.ColumnsOrder());
                        }
                        columnItem.Tag = StiWpfDataBuilderEx.GetColumnPathFromNode(nodeTreeViewItem, false);
                        // When the computed column path ends in a dot, the Tag falls back to the
                        // same dotted path built from parentName.
                        if (((string)columnItem.Tag).EndsWith(".", StringComparison.InvariantCulture))
                        {
                            columnItem.Tag = parentName + "." + StiTreeViewHelper.GetTextFromNode(nodeTreeViewItem);
                        }

                        newNodes.Add(columnItem);
                        string dataSourceName = GetDataSourceName((columnItem.Header is StackPanel) ? StiTreeViewHelper.GetTextFromNode(columnItem) : columnItem.Header.ToString());
                        // Each source name is added once, keeping the first-seen order that drives
                        // the grouped layout.
                        if (this.dataSources.IndexOf(dataSourceName) != -1) 
                            continue;
                        
                        this.dataSources.Add(dataSourceName);

                        continue;
                    }
                }

                if (nodeTreeViewItem != null)
				{
					// Relation nodes contribute their NameInSource to the path; other nodes
					// contribute their displayed text.
					var dataKey = nodeTreeViewItem.Tag is StiDataRelation
                        ? ((StiDataRelation) nodeTreeViewItem.Tag).NameInSource
						: StiTreeViewHelper.GetTextFromNode(nodeTreeViewItem);
					if (parentName.Length > 0)
						this.BuildNode(newNodes, nodeTreeViewItem.Items, parentName + "." + dataKey);
					else
						this.BuildNode(newNodes, nodeTreeViewItem.Items, dataKey);
				}
			}
		}

		/// <summary>
		/// Up is enabled only for a leaf not first in its own collection (the top-level Items or
		/// its parent's Items), Down only for a leaf not last; nodes with children, the data source
		/// groups, can't be moved, and moves never cross groups.
		/// </summary>
		private void CheckState()
		{
			var item = this.tvColumnsOrder.SelectedItem as StiTreeViewItem;
			if (item != null)
			{
                var parent = item.Parent as StiTreeViewItem;
                if (parent == null)
                {
                    this.btUp.IsEnabled = item.Items.Count == 0 && this.tvColumnsOrder.Items.IndexOf(item) != 0;
                    this.btDown.IsEnabled = item.Items.Count == 0 && this.tvColumnsOrder.Items.IndexOf(item) != this.tvColumnsOrder.Items.Count - 1;
                }
                else
                {
                    this.btUp.IsEnabled = item.Items.Count == 0 && parent.Items.IndexOf(item) != 0;
                    this.btDown.IsEnabled = item.Items.Count == 0 && parent.Items.IndexOf(item) != parent.Items.Count - 1;
                }
            }
            else
			{
                this.btUp.IsEnabled = false;
                this.btDown.IsEnabled = false;
            }
        }
		#endregion
		private void tvColumnsOrder_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
            CheckState();
        }

		/// <summary>
		/// Moves the selected item one slot down within its own collection; CheckState disables the
		/// button for the last item, so index + 1 stays within range after the removal.
		/// </summary>
		private void btDown_Click(object sender, RoutedEventArgs e)
		{
            StiTreeViewItem item = this.tvColumnsOrder.SelectedItem as StiTreeViewItem;
			if (item != null)
			{
                StiTreeViewItem parentNode = item.Parent as StiTreeViewItem;
                if (parentNode == null)
                {
                    var index = this.tvColumnsOrder.Items.IndexOf(item);
                    this.tvColumnsOrder.Items.Remove(item);
                    this.tvColumnsOrder.Items.Insert(index + 1, item);
                }
                else
                {
                    var index = parentNode.Items.IndexOf(item);
                    parentNode.Items.Remove(item);
                    parentNode.Items.Insert(index + 1, item);
                }
                // Reselecting after reinsertion keeps the moved item selected for further clicks.
                item.IsSelected = true;
                RoutedEventArgs args = new RoutedEventArgs(StiColumnsOrder.AfterChangesItemPositionEvents, item);
                RaiseEvent(args);
            }
        }

		/// <summary>
		/// Mirror of btDown_Click; index - 1 stays at zero or above because Up is disabled for the
		/// first item.
		/// </summary>
		private void btUp_Click(object sender, RoutedEventArgs e)
		{
            var item = this.tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parentNode = item.Parent as StiTreeViewItem;
                if (parentNode == null)
                {
                    var index = this.tvColumnsOrder.Items.IndexOf(item);
                    this.tvColumnsOrder.Items.Remove(item);
                    this.tvColumnsOrder.Items.Insert(index - 1, item);
                }
                else
                {
                    var index = parentNode.Items.IndexOf(item);
                    parentNode.Items.Remove(item);
                    parentNode.Items.Insert(index - 1, item);
                }
                item.IsSelected = true;
                RoutedEventArgs args = new RoutedEventArgs(StiColumnsOrder.AfterChangesItemPositionEvents, item);
                RaiseEvent(args);
            }
        }

        #region Drag and Drop

        /// <summary>
        /// Starts a drag on a mouse move with the left button held. DoDragDrop blocks until the
        /// drop or cancel, so StopAnimation runs once the drag ends either way.
        /// </summary>
        void tvColumnsOrder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                    !startDragDrop)
            {
                Point position = e.GetPosition(tvColumnsOrder);
                dragElement = GetTreeViewItem(tvColumnsOrder.InputHitTest(position) as FrameworkElement);
                if (dragElement == null)
                    return;

                DragAnimationStarted();

                startPosition = position;
                oldCurrentPoint = new Point(0,0);
                startDragDrop = true;
                DragDrop.DoDragDrop(tvColumnsOrder, dragElement, DragDropEffects.Move);

                StopAnimation();
            }
        }



        /// <summary>
        /// Shifts the item adorner by the pointer's distance from the start point, then updates the
        /// insertion arrow.
        /// </summary>
        void tvColumnsOrder_DragOver(object sender, DragEventArgs e)
        {
            Point p = e.GetPosition(this.tvColumnsOrder);
            if (p != oldCurrentPoint && 
                this.startDragDrop)
            {
                this.itemAdorner.SetOffsets(p.X - startPosition.X, p.Y - startPosition.Y);
                this.oldCurrentPoint = p;
                ChangeDragArrow(e);
            }
        }

        /// <summary>
        /// Also hooked to the arrow adorner's Drop. The target is the top-level item under the
        /// screen cursor, and only a dragged top-level item is moved, so columns inside a data
        /// source group stay put on drop.
        /// </summary>
        void tvColumnsOrder_Drop(object sender, DragEventArgs e)
        {
            if (startDragDrop)
            {
                var item = GetItemAtPoint(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                if (item == null) 
                    return;
                if (item != dragElement && dragElement != null && !(dragElement.Parent is StiTreeViewItem))
                {
                    bool positionUp = orderAdorner != null && orderAdorner.PositionUp;
                    int newIndex = this.tvColumnsOrder.Items.IndexOf(item);
                    int oldIndex = this.tvColumnsOrder.Items.IndexOf(dragElement);

                    // With items A,B,C,D, dropping A (old index 0) on C's lower half gives 2 + 1 =
                    // 3; since 0 < 3 it becomes 2, and after removing A, inserting there yields
                    // B,C,A,D.
                    if (newIndex != -1)
                        newIndex = positionUp ? newIndex : newIndex + 1;
                    else
                        newIndex = 0;

                    // Removing dragElement first shifts every later index down by one.
                    if (oldIndex < newIndex) 
                        newIndex--;
                    
                    this.tvColumnsOrder.Items.Remove(dragElement);
                    this.tvColumnsOrder.Items.Insert(newIndex, dragElement);

                    dragElement.IsSelected = true;
                    var args = new RoutedEventArgs(AfterChangesItemPositionEvents, dragElement);
                    RaiseEvent(args);
                }
            }
        }
        private void DragAnimationStarted()
        {
            this.itemAdorner = new StiWpfSimpleAdorner(dragElement);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(dragElement);
            layer.Add(itemAdorner);
        }

        /// <summary>
        /// width is the hovered item's DesiredSize.Width, used for the arrow's extent.
        /// </summary>
        private void DragColumnsOrderAnimationStarted(double width)
        {
            this.startArrowPoint = tvColumnsOrder.PointToScreen(new Point(0, 0));
            this.orderAdorner = new StiWpfColumnsOrderAdorner(this.tvColumnsOrder, width);

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.tvColumnsOrder);
            layer.Add(orderAdorner);

            // Drops landing on the arrow adorner reach the same handler as drops on the tree.
            this.orderAdorner.Drop += new DragEventHandler(tvColumnsOrder_Drop);
        }

        /// <summary>
        /// Detaches the item adorner from whichever layer holds it, tolerating a missing layer.
        /// </summary>
        private void DragAnimationStop()
        {
            if (itemAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(itemAdorner.AdornedElement);
                if (layer != null)
                {
                    layer.Remove(itemAdorner);
                }
                itemAdorner = null;
            }
        }

        /// <summary>
        /// Detaches the arrow adorner the same way as DragAnimationStop.
        /// </summary>
        private void DragColumnsOrderAnimationStop()
        {
            if (this.orderAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(orderAdorner.AdornedElement);
                if (layer != null)
                {
                    layer.Remove(orderAdorner);
                }
                orderAdorner = null;
            }
        }

        /// <summary>
        /// Resets all drag state so the next mouse move can start a new drag.
        /// </summary>
        private void StopAnimation()
        {
            DragAnimationStop();
            DragColumnsOrderAnimationStop();
            dragElement = null;
            dragArrowItem = null;
            startDragDrop = false;
        }

        /// <summary>
        /// Expects the hit element to sit in a StackPanel whose parent is the item; anything else
        /// gives null, so no drag starts.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(FrameworkElement element)
        {
            if(element == null)
                return null;
            var sp = element.Parent as StackPanel;
            if (sp == null)
                return null;
            return sp.Parent as StiTreeViewItem;
        }
        /// <summary>
        /// Only top-level items are tested, and the first whose screen rectangle holds the cursor
        /// gets the arrow; a cursor over no item leaves the arrow where it was.
        /// </summary>
        private void ChangeDragArrow(DragEventArgs e)
        {
            Point currentPos = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            foreach(StiTreeViewItem item in this.tvColumnsOrder.Items)
            {
                var itemCoord = item.PointToScreen(new Point(0, 0));
                Rect itemRect = new Rect(itemCoord, new Size(item.ActualWidth, item.ActualHeight));
                if(itemRect.Contains(currentPos))
                {
                    DragArrowAnimation(item, itemRect, e);
                    return;
                }
            }
        }

        private void DragArrowAnimation(StiTreeViewItem item, Rect itemRect, DragEventArgs e)
        {
            if (this.orderAdorner == null)
            {
                DragColumnsOrderAnimationStarted(item.DesiredSize.Width);
            }
            var dragPos = e.GetPosition(item);
            // The upper half sets PositionUp (insert before), the lower half after: for an item 20
            // high, Y 8 is up and Y 12 is down.
            var positionUp = dragPos.Y > item.DesiredSize.Height / 2 ? false : true;
            if (this.dragArrowItem != item || orderAdorner.PositionUp != positionUp)
            {
                this.orderAdorner.ChildWidth = item.DesiredSize.Width;
                this.orderAdorner.PositionUp = positionUp;
                // The offset is the item's screen origin relative to the tree's screen origin
                // captured when the arrow was created.
                this.orderAdorner.SetOffsets(itemRect.X - startArrowPoint.X, itemRect.Y - startArrowPoint.Y);
            }

            if (this.dragArrowItem != item)
                this.dragArrowItem = item;

        }

        /// <summary>
        /// Uses the same rectangle test as ChangeDragArrow; null when the point lies over no
        /// top-level item, and Drop then does nothing.
        /// </summary>
        private StiTreeViewItem GetItemAtPoint(Point screenPoint)
        {
            foreach (StiTreeViewItem item in tvColumnsOrder.Items)
            {
                var itemCoord = item.PointToScreen(new Point(0, 0));
                Rect itemRect = new Rect(itemCoord, new Size(item.ActualWidth, item.ActualHeight));
                if (itemRect.Contains(screenPoint))
                {
                    return item;
                }
            }
            return null;
        }
        #endregion

    }
}
