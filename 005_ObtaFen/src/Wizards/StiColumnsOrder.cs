/*
 * Lets the user set the order of checked columns. It reads the checked leaf nodes of the tree
 * given through SelectedColumns and mirrors them in its own tree. That tree is a flat list when
 * all columns come from one data source, and otherwise has one group node per data source. A
 * rebuild keeps surviving columns where they are in their list and appends the new ones, so an
 * order set earlier survives a change of choice. Items move with the up and down buttons, whose
 * enabled state follows the selection, or by dragging top-level items with two adorners as visual
 * feedback. Each completed move selects the moved item and raises AfterChangesItemPosition.
 */
using Stimulsoft.Base;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiColumnsOrder : UserControl
    {
        #region Events
        /// <summary>
        /// Bubbling routed event raised after the up button, the down button or a drop has moved an
        /// item. The moved item is passed as the event source.
        /// </summary>
        public static readonly RoutedEvent AfterChangesItemPositionEvents = EventManager.RegisterRoutedEvent("AfterChangesItemPosition", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiColumnsOrder));

        public event RoutedEventHandler AfterChangesItemPosition
        {
            add { this.AddHandler(AfterChangesItemPositionEvents, value); }
            remove { this.RemoveHandler(AfterChangesItemPositionEvents, value); }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Source tree whose checked leaves decide which columns appear here; it is read only by
        /// Build.
        /// </summary>
        private StiTreeView selectedColumns;
        /// <summary>
        /// Distinct data source names, in the order BuildNode first meets them; group nodes are
        /// created in this order.
        /// </summary>
        private ArrayList dataSources = new ArrayList();

        /// <summary>
        /// True from the start of a drag until StopAnimation runs. It blocks a second drag from
        /// starting, and DragOver and Drop ignore drags started elsewhere.
        /// </summary>
        private bool startDragDrop;
        /// <summary>
        /// Last DragOver position, so adorners are only updated when the mouse really moved.
        /// </summary>
        private Point oldCurrentPoint;
        private Point startPosition;
        /// <summary>
        /// Screen position of the tree when the order adorner was created; arrow offsets are
        /// measured from it.
        /// </summary>
        private Point startArrowPoint;
        private StiSimpleAdorner itemAdorner;
        private StiCloudColumnsOrderAdorner orderAdorner;
        private StiTreeViewItem dragElement;
        private StiTreeViewItem dragArrowItem;
        #endregion

        public StiColumnsOrder()
        {
            InitializeComponent();
            // Skips handler wiring and image loading in the designer, where the visual tree is not
            // live.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnsOrder);
            this.InitImage();

            treeViewColumnsOrder.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(this.TreeViewColumnsOrder_SelectedItemChanged);
            treeViewColumnsOrder.PreviewMouseMove += this.TreeViewColumnsOrder_PreviewMouseMove;
            treeViewColumnsOrder.DragOver += this.TreeViewColumnsOrder_DragOver;
            treeViewColumnsOrder.Drop += this.TreeViewColumnsOrder_Drop;
            // Nothing is selected yet, so this starts with both move buttons disabled.
            this.CheckState();
        }

        /// <summary>
        /// Assigning a non-null tree rebuilds the ordered list at once; assigning null only clears
        /// the reference. Changes to the checks are picked up only when the tree is assigned again.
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
                    this.Build();
                }
            }
        }

        /// <summary>
        /// Tree holding the result: top-level order, or child order inside group nodes. The Tag of
        /// each column item holds its column path.
        /// </summary>
        public StiTreeView OrderedColumns
        {
            get
            {
                return treeViewColumnsOrder;
            }
        }

        private void InitImage()
        {
            buttonUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            buttonDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        private System.Windows.Media.Imaging.BitmapImage GetBitmapImage(string path)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(path, UriKind.Relative));
        }

        #region Methods.Build
        /// <summary>
        /// Collects the checked columns as fresh items and records their data sources. It then
        /// merges them into the current tree, either as groups or as one flat list. The list is
        /// cleared first so that sources left over from the previous build do not count.
        /// </summary>
        private void Build()
        {
            this.dataSources.Clear();

            var newNodes = new System.Collections.Generic.List<StiTreeViewItem>();

            BuildNode(newNodes, SelectedColumns.Items, string.Empty);

            // More than one source switches to grouped mode; with one source, or none, the flat
            // list is used.
            if (this.dataSources.Count > 1)
                BuildMultipleDataSources(newNodes);
            else
                BuildOneDataSource(newNodes);               
        }

        private void BuildMultipleDataSources(System.Collections.Generic.List<StiTreeViewItem> newNodes)
        {
            #region Fill old nodes
            // Existing group nodes keyed by their text, so a group that still has columns is
            // reused with its child order intact.
            var hashOldNodes = new Hashtable();
            foreach (StiTreeViewItem node in treeViewColumnsOrder.Items)
            {
                hashOldNodes[Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node)] = node;
            }
            #endregion

            #region delete old nodes
            // Clearing drops the groups of sources that are no longer used; reused groups are
            // added back below.
            treeViewColumnsOrder.Items.Clear();
            #endregion

            #region rebuild nodes
            foreach (string name in this.dataSources)
            {
                ItemCollection nodes;
                if (this.dataSources.Count > 1)
                {
                    #region Multiple
                    // A reused group is re-added in dataSources order, expanded, and then has its
                    // children pruned and topped up below.
                    var oldNode = hashOldNodes[name] as StiTreeViewItem;
                    if (oldNode != null)
                    {
                        treeViewColumnsOrder.Items.Add(oldNode);
                        oldNode.IsExpanded = true;
                        nodes = oldNode.Items;
                    }
                    else
                    {
                        #region Create node
                        var node = new StiTreeViewItem();
                        node.Header = StiCloudDataBuilderEx.GetNodeContent(name, StiControlsWpfImages.Dictionary.DataSource().ToImage());
                        node.Tag = name;
                        node.IsExpanded = true;
                        treeViewColumnsOrder.Items.Add(node);
                        #endregion

                        #region Add new columns
                        foreach (StiTreeViewItem newNode in newNodes)
                        {
                            // Picks the new columns of this source. With the header
                            // "Orders.Customers.Name", the source is "Orders" and the header is
                            // cut to "Customers.Name".
                            if (GetDataSourceName(Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode)) == name)
                            {
                                if (this.dataSources.Count > 1)
                                    newNode.Header = GetColumnName(Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode));

                                #region Create node
                                var subnode = new StiTreeViewItem();
                                // The header was just replaced with a plain string, so ToString
                                // gives the short column name shown next to the column icon.
                                subnode.Header = StiCloudDataBuilderEx.GetNodeContent(newNode.Header.ToString(), StiControlsWpfImages.Dictionary.DataColumn().ToImage());
                                subnode.Tag = newNode.Tag;                                
                                node.Items.Add(subnode);
                                #endregion
                            }
                        }
                        #endregion

                        // A freshly built group is already complete, so the pruning and adding
                        // steps are skipped.
                        continue;
                    }
                    #endregion
                }
                else
                {
                    nodes = treeViewColumnsOrder.Items;

                }

                #region Remove old nodes
                // The index only advances when the item is kept, because Remove shifts the next
                // item into the current slot.
                for (int index = 0; index < nodes.Count;)
                {
                    var oldNode = nodes[index] as StiTreeViewItem;
                    bool finded = false;
                    foreach (StiTreeViewItem newNode in newNodes)
                    {
                        // Children of a group show only the column part, so the source name is
                        // prefixed again before comparing with the full text of the new item.
                        if (name + "." + Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(oldNode) == 
                            Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode))
                        {
                            finded = true;
                            break;
                        }
                    }
                    
                    if (!finded)
                        nodes.Remove(oldNode);
                    else
                        index++;
                }
                #endregion

                #region Add new nodes
                // New columns of this source that have no child yet are appended at the end, after
                // the columns the user already ordered.
                foreach (StiTreeViewItem newNode in newNodes)
                {
                    string nodeName = Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode);
                    if (GetDataSourceName(nodeName) != name) continue;

                    if (this.dataSources.Count > 1)
                        nodeName = GetColumnName(nodeName);

                    bool finded = false;
                    foreach (StiTreeViewItem node in nodes)
                    {
                        if (Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node) == nodeName)
                        {
                            finded = true;
                            break;
                        }
                    }
                    if (!finded)
                    {
                        if (this.dataSources.Count > 1)
                            newNode.Header = nodeName;

                        nodes.Add(newNode);
                    }
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Merges into a flat list. Items whose text matches no new column are removed, and kept
        /// items stay in their current order. Unmatched new items are then appended. For example,
        /// the list B, A with new columns A, C becomes A, C.
        /// </summary>
        private void BuildOneDataSource(System.Collections.Generic.List<StiTreeViewItem> newNodes)
        {
            #region Remove old nodes
            // As above, the index advances only when nothing was removed.
            for (int index = 0; index < treeViewColumnsOrder.Items.Count;)
            {
                var oldNode = treeViewColumnsOrder.Items[index] as StiTreeViewItem;
                bool finded = false;
                foreach (StiTreeViewItem newNode in newNodes)
                {
                    if (Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(oldNode) == Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode))
                    {
                        finded = true;
                        break;
                    }
                }

                if (!finded)
                    treeViewColumnsOrder.Items.Remove(oldNode);
                else
                    index++;
            }
            #endregion

            #region Add new nodes
            foreach (StiTreeViewItem newNode in newNodes)
            {
                bool finded = false;
                foreach (StiTreeViewItem oldNode in treeViewColumnsOrder.Items)
                {
                    if (Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(oldNode) == Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode))
                    {
                        finded = true;
                        break;
                    }
                }
                if (!finded)
                    treeViewColumnsOrder.Items.Add(newNode);
            }
            #endregion
        }

        /// <summary>
        /// Returns the text before the first dot. If that part also holds a "[" after position 0
        /// and a "]", it cuts before the bracket and drops the one character in front of it. For
        /// example, "Orders [Main]" gives "Orders".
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
        /// Returns everything after the first dot, so "Orders.Customers.Name" gives
        /// "Customers.Name"; text without a dot is returned unchanged.
        /// </summary>
        private static string GetColumnName(string text)
        {
            var index = text.IndexOf(".", StringComparison.InvariantCulture);
            if (index == -1)
                return text;

            return text.Substring(index + 1);
        }

        /// <summary>
        /// Walks the source tree recursively. Each checked leaf NodeTreeViewItem that has a parent
        /// becomes a new item named by the dotted path of its ancestors. Items that are not
        /// NodeTreeViewItem are skipped together with their children.
        /// </summary>
        private void BuildNode(System.Collections.Generic.List<StiTreeViewItem> newNodes, ItemCollection nodes, string parentName)
        {
            foreach (TreeViewItem item in nodes)
            {
                var node = item as NodeTreeViewItem;
                if (node != null && node.Items.Count == 0)
                {
                    if (node.IsChecked == true && node.Parent != null)
                    {
                        #region Create node
                        var newNode = new StiTreeViewItem();
                        if (parentName.Length > 0)
                            newNode.Header = StiCloudDataBuilderEx.GetNodeContent(parentName + "." + Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node), StiControlsWpfImages.Dictionary.ColumnsOrder().ToImage());
                        else
                            newNode.Header = StiCloudDataBuilderEx.GetNodeContent(Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node), StiControlsWpfImages.Dictionary.ColumnsOrder().ToImage());

                        // The Tag takes the column path from the source node. When that path ends
                        // in a dot, the dotted name built here is used instead.
                        newNode.Tag = StiWpfDataBuilderEx.GetColumnPathFromNode(node);
                        if (((string)newNode.Tag).EndsWith(".", StringComparison.InvariantCulture))
                            newNode.Tag = parentName + "." + Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node);

                        newNodes.Add(newNode);
                        #endregion

                        // The data source is taken from the first segment of the full name, and
                        // each name is recorded only once.
                        var dataSourceName = GetDataSourceName(newNode.Header is StackPanel ? Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(newNode) : newNode.Header.ToString());
                        if (this.dataSources.IndexOf(dataSourceName) != -1) continue;

                        this.dataSources.Add(dataSourceName);
                    }
                }
                else if (node != null)
                {
                    // A relation node contributes its NameInSource to the path, and any other
                    // branch contributes its text. For example, a relation under "Orders" gives
                    // children the prefix "Orders.Customers".
                    string nodeName = node.Tag is StiDataRelation ? ((StiDataRelation)node.Tag).NameInSource : Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(node);
                    if (parentName.Length > 0)
                        BuildNode(newNodes, node.Items, parentName + "." + nodeName);
                    else
                        BuildNode(newNodes, node.Items, nodeName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Enables Up unless the selected item is first among its siblings and Down unless it is
        /// last. Group nodes, or any item with children, and an empty selection disable both. The
        /// click handlers rely on this and do not check the bounds again.
        /// </summary>
        private void CheckState()
        {
            var item = treeViewColumnsOrder.SelectedItem as StiTreeViewItem;

            if (item != null)
            {
                var itemParent = item.Parent;

                // A top-level item has no StiTreeViewItem parent, so its siblings are the tree's
                // own items.
                if (!(itemParent is StiTreeViewItem))
                {
                    buttonUp.IsEnabled = item.Items.Count == 0 && treeViewColumnsOrder.Items.IndexOf(item) != 0;
                    buttonDown.IsEnabled = item.Items.Count == 0 && treeViewColumnsOrder.Items.IndexOf(item) != treeViewColumnsOrder.Items.Count - 1;
                }
                else
                {
                    buttonUp.IsEnabled = item.Items.Count == 0 && ((StiTreeViewItem)itemParent).Items.IndexOf(item) != 0;
                    buttonDown.IsEnabled = item.Items.Count == 0 && ((StiTreeViewItem)itemParent).Items.IndexOf(item) != ((StiTreeViewItem)itemParent).Items.Count - 1;
                }
            }
            else
            {
                buttonUp.IsEnabled = false;
                buttonDown.IsEnabled = false;
            }
        }

        #region Event Handlers
        private void TreeViewColumnsOrder_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Moves the selected item one place down among its siblings. For example, in A, B, C,
        /// removing B at index 1 leaves A, C, and inserting at 2 gives A, C, B.
        /// </summary>
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            var item = treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var itemParent = item.Parent;

                if (!(itemParent is StiTreeViewItem))
                {
                    #region Top level
                    int index = treeViewColumnsOrder.Items.IndexOf(item);
                    treeViewColumnsOrder.Items.Remove(item);
                    treeViewColumnsOrder.Items.Insert(index + 1, item);
                    #endregion
                }
                else
                {
                    #region Нижний уровень
                    int index = ((StiTreeViewItem)itemParent).Items.IndexOf(item);
                    ((StiTreeViewItem)itemParent).Items.Remove(item);
                    ((StiTreeViewItem)itemParent).Items.Insert(index + 1, item);
                    #endregion
                }

                // The moved item is selected again, and listeners are told through the routed
                // event.
                item.IsSelected = true;
                var newRoutedEventArgs = new RoutedEventArgs(StiColumnsOrder.AfterChangesItemPositionEvents, item);
                this.RaiseEvent(newRoutedEventArgs);
            }
        }

        /// <summary>
        /// Mirror of the down button: the item goes back in at index - 1 after its removal. For
        /// example, C at index 2 in A, B, C gives A, C, B.
        /// </summary>
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            var item = treeViewColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var itemParent = item.Parent;

                if (!(itemParent is StiTreeViewItem))
                {
                    #region Top level
                    int index = treeViewColumnsOrder.Items.IndexOf(item);
                    treeViewColumnsOrder.Items.Remove(item);
                    treeViewColumnsOrder.Items.Insert(index - 1, item);
                    #endregion
                }
                else
                {
                    #region Bottom level
                    int index = ((StiTreeViewItem)itemParent).Items.IndexOf(item);
                    ((StiTreeViewItem)itemParent).Items.Remove(item);
                    ((StiTreeViewItem)itemParent).Items.Insert(index - 1, item);
                    #endregion
                }

                item.IsSelected = true;
                var newRoutedEventArgs = new RoutedEventArgs(StiColumnsOrder.AfterChangesItemPositionEvents, item);
                this.RaiseEvent(newRoutedEventArgs);
            }
        }
        #endregion

        #region Event Handlers.DragDrop
        /// <summary>
        /// Starts a drag when the left button is down and no drag is running. DragDrop.DoDragDrop
        /// blocks until the drag ends, so StopAnimation runs afterwards in every case, dropped or
        /// cancelled.
        /// </summary>
        private void TreeViewColumnsOrder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !this.startDragDrop)
            {
                var currentPoint = e.GetPosition(this.treeViewColumnsOrder);

                #region Get DragDropDataEventArgs
                // The hit element only resolves to an item through its header panel. A press
                // anywhere else returns null, and no drag starts.
                this.dragElement = this.GetTreeViewItem(this.treeViewColumnsOrder.InputHitTest(currentPoint) as FrameworkElement);
                if (this.dragElement == null) return;
                #endregion

                this.DragAnimationStarted();

                this.startPosition = currentPoint;
                this.oldCurrentPoint = new Point(0, 0);
                this.startDragDrop = true;

                DragDrop.DoDragDrop(this.treeViewColumnsOrder, this.dragElement, DragDropEffects.Move);

                this.StopAnimation();
            }
        }

        /// <summary>
        /// Moves the floating copy of the dragged item by the distance from the drag start, then
        /// updates the insert marker. Nothing happens while the mouse is still.
        /// </summary>
        private void TreeViewColumnsOrder_DragOver(object sender, DragEventArgs e)
        {
            var currentPoint = e.GetPosition(this.treeViewColumnsOrder);
            if (currentPoint != this.oldCurrentPoint && this.startDragDrop)
            {
                this.itemAdorner.SetOffsets(currentPoint.X - this.startPosition.X, currentPoint.Y - this.startPosition.Y);
                this.oldCurrentPoint = currentPoint;

                this.ChangeDragArrow(e);
            }
        }

        /// <summary>
        /// Also hooked to the order adorner, so a drop landing on the marker still moves the item.
        /// Only top-level items are moved, and only onto a different item.
        /// </summary>
        private void TreeViewColumnsOrder_Drop(object sender, DragEventArgs e)
        {
            if (this.startDragDrop)
            {
                #region Get DropTreeViewItem
                // The target is found from the screen cursor position, so it works whichever
                // element received the drop.
                var dropTreeViewItem = this.GetItemAtPoint(new Point(Forms.Cursor.Position.X, Forms.Cursor.Position.Y));
                if (dropTreeViewItem == null) return;
                #endregion

                #region Move items
                if (dropTreeViewItem != this.dragElement && this.dragElement != null && !(this.dragElement.Parent is StiTreeViewItem))
                {
                    #region Get args
                    // Without an order adorner the item goes below the target.
                    bool isUp = this.orderAdorner != null && this.orderAdorner.PositionUp;
                    int dropIndex = this.treeViewColumnsOrder.Items.IndexOf(dropTreeViewItem);
                    int dragIndex = this.treeViewColumnsOrder.Items.IndexOf(this.dragElement);

                    if (dropIndex != -1)
                        dropIndex = isUp ? dropIndex : dropIndex + 1;
                    else
                        dropIndex = 0;

                    // Removing the dragged item first shifts later indexes down by one. For
                    // example, dragging A (0) below C (2) in A, B, C, D gives 3, corrected to 2,
                    // which yields B, C, A, D.
                    if (dragIndex < dropIndex)
                        dropIndex--;
                    #endregion

                    this.treeViewColumnsOrder.Items.Remove(this.dragElement);
                    this.treeViewColumnsOrder.Items.Insert(dropIndex, this.dragElement);
                    this.dragElement.IsSelected = true;

                    var args = new RoutedEventArgs(StiColumnsOrder.AfterChangesItemPositionEvents, this.dragElement);
                    this.RaiseEvent(args);
                }
                #endregion
            }
        }

        /// <summary>
        /// Shows the dragged item as an adorner in its own adorner layer; DragOver moves this
        /// adorner.
        /// </summary>
        private void DragAnimationStarted()
        {
            this.itemAdorner = new StiSimpleAdorner(this.dragElement);
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.dragElement);
            adornerLayer.Add(this.itemAdorner);
        }

        /// <summary>
        /// Creates the insert marker over the whole tree with the given item width, and records the
        /// tree's screen origin as the base for the marker offsets.
        /// </summary>
        private void DragColumnsOrderAnimationStarted(double width)
        {
            this.startArrowPoint = this.treeViewColumnsOrder.PointToScreen(new Point(0, 0));

            this.orderAdorner = new StiCloudColumnsOrderAdorner(this.treeViewColumnsOrder, width);
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.treeViewColumnsOrder);
            adornerLayer.Add(this.orderAdorner);

            this.orderAdorner.Drop += this.TreeViewColumnsOrder_Drop;
        }

        /// <summary>
        /// Removes the floating adorner if the layer still exists and clears the reference, so the
        /// next drag builds a new one.
        /// </summary>
        private void DragAnimationStop()
        {
            if (this.itemAdorner != null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(this.itemAdorner.AdornedElement);
                if (adornerLayer != null)
                    adornerLayer.Remove(this.itemAdorner);

                this.itemAdorner = null;
            }
        }

        private void DragColumnsOrderAnimationStop()
        {
            if (this.orderAdorner != null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(this.orderAdorner.AdornedElement);
                if (adornerLayer != null)
                    adornerLayer.Remove(this.orderAdorner);

                this.orderAdorner = null;
            }
        }

        /// <summary>
        /// Resets all drag state after DoDragDrop returns, so a later mouse move can start a new
        /// drag.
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
        /// Climbs two levels, from header element to StackPanel to StiTreeViewItem; any other
        /// layout yields null.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(FrameworkElement element)
        {
            if (element == null) return null;

            var stackPanel = element.Parent as StackPanel;
            if (stackPanel == null) return null;

            return stackPanel.Parent as StiTreeViewItem;
        }

        /// <summary>
        /// Finds the top-level item under the screen cursor and moves the marker there. Child items
        /// of groups are never targets.
        /// </summary>
        private void ChangeDragArrow(DragEventArgs e)
        {
            var mousePosition = new Point(Forms.Cursor.Position.X, Forms.Cursor.Position.Y);
            foreach (StiTreeViewItem item in this.treeViewColumnsOrder.Items)
            {
                var itemRect = new Rect(
                    item.PointToScreen(new Point(0, 0)),
                    new Size(item.ActualWidth, item.ActualHeight)
                );

                if (itemRect.Contains(mousePosition))
                {
                    this.DragArrowAnimation(item, itemRect, e);
                    return;
                }
            }
        }

        /// <summary>
        /// The marker is created the first time an item is hovered during a drag, sized to that
        /// item.
        /// </summary>
        private void DragArrowAnimation(StiTreeViewItem item, Rect itemRect, DragEventArgs e)
        {
            #region Start animation
            if (this.orderAdorner == null)
                this.DragColumnsOrderAnimationStarted(item.DesiredSize.Width);
            #endregion

            #region Draw arrow
            var mousePosition = e.GetPosition(item);
            // The upper half of the item means insert above. For example, with a height of 20, Y =
            // 8 gives above and Y = 12 gives below.
            bool isUp = mousePosition.Y <= item.DesiredSize.Height / 2;

            // Repositions only when the hovered item or the half changes, so the marker does not
            // redraw on every move.
            if (this.dragArrowItem != item || this.orderAdorner.PositionUp != isUp)
            {
                this.orderAdorner.ChildWidth = item.DesiredSize.Width;
                this.orderAdorner.PositionUp = isUp;
                this.orderAdorner.SetOffsets(itemRect.X - this.startArrowPoint.X, itemRect.Y - this.startArrowPoint.Y);
            }

            if (this.dragArrowItem != item)
                this.dragArrowItem = item;
            #endregion
        }

        /// <summary>
        /// Returns the first top-level item whose screen rectangle contains the point, or null when
        /// none does.
        /// </summary>
        private StiTreeViewItem GetItemAtPoint(Point screenPoint)
        {
            foreach (StiTreeViewItem item in this.treeViewColumnsOrder.Items) 
            {
                var itemRect = new Rect(
                    item.PointToScreen(new Point(0, 0)),
                    new Size(item.ActualWidth, item.ActualHeight)
                );

                if (itemRect.Contains(screenPoint)) {
                    return item;
                }
            }

            return null;
        }
        #endregion
    }
}
