/*
 * Keeps a second tree, tvColumnsOrder, that lists the checked leaf columns of the tree assigned to
 * SelectedColumns, and lets the user order them with the up and down buttons or by dragging.
 * Assigning SelectedColumns runs Build. Build walks the source tree recursively and collects each
 * checked leaf as a new item with a dotted path header, along with the distinct data-source names.
 * It then merges them into a flat list when there is at most one data source, or into one expanded
 * group node per data source otherwise. Merging keeps existing nodes in their current order, drops
 * those no longer checked and appends new ones at the end, so repeated assignments keep the user's
 * ordering. Every move reselects the item and raises the bubbling AfterChangesItemPosition event,
 * while dragging shares the drag fields between the mouse-move, drag-over and drop handlers until
 * StopAnimation resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Animation;
using ObtaFen.Images;
using ObtaFen.Dictionary;
using Application = System.Windows.Application;

namespace ObtaFen.Wizards
{
	[DesignTimeVisible(false)]
    public partial class StiCloudColumnsOrder
	{
		#region Events
        /// <summary>
        /// Bubbling routed event raised after btUp, btDown or a drop has moved an item; the moved
        /// StiTreeViewItem is passed as the event source, so handlers can read it from e.Source.
        /// </summary>
        public static readonly RoutedEvent AfterChangesItemPositionEvents =
            EventManager.RegisterRoutedEvent("AfterChangesItemPosition", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudColumnsOrder));

        public event RoutedEventHandler AfterChangesItemPosition
        {
            add { AddHandler(AfterChangesItemPositionEvents, value); }
            remove { RemoveHandler(AfterChangesItemPositionEvents, value); }
		}
		#endregion

		#region Fields

        private StiTreeView selectedColumns;
        /// <summary>
        /// Distinct data-source names in the order BuildNode first meets them; its count picks the
        /// flat or grouped layout, and its order sets the order of the group nodes.
        /// </summary>
        private readonly ArrayList dataSources = new ArrayList();

        #endregion

		#region Properties
        /// <summary>
        /// Source tree whose checked leaves define the columns. Setting a non-null tree rebuilds
        /// tvColumnsOrder at once; setting null only clears the reference and leaves the order tree
        /// as it is.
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
                if (value != null) Build();
            }
        }

        /// <summary>
        /// The tree holding the user's ordering, from which callers read the result.
        /// </summary>
        public StiTreeView OrderedColumns
        {
            get
            {
                return tvColumnsOrder;
            }
        }
		#endregion

		#region Drag n Drop

        /// <summary>
        /// True from the start of a drag until StopAnimation; it stops PreviewMouseMove from
        /// starting a second drag and gates the DragOver and Drop handlers.
        /// </summary>
        private bool startDragDrop;
        /// <summary>
        /// Last cursor position seen in DragOver, reset to (0,0) for each drag, so the adorners are
        /// updated only when the cursor really moves.
        /// </summary>
        private Point oldCurrentPoint;
        /// <summary>
        /// Cursor position in tree coordinates where the drag began; the dragged item's adorner is
        /// offset by the distance from here.
        /// </summary>
        private Point startPosition;
        /// <summary>
        /// Screen position of the tree origin, taken when the arrow adorner is created; subtracting
        /// it from item screen rectangles gives the arrow offsets inside the tree.
        /// </summary>
        private Point startArrowPoint;

        /// <summary>
        /// Adorner that follows the cursor with the dragged item; it is created for each drag and
        /// removed by DragAnimationStop.
        /// </summary>
        private StiCloudSimpleAdorner itemAdorner;
        /// <summary>
        /// Arrow adorner marking the insert position; it is created on the first hover over an item
        /// and removed by DragColumnsOrderAnimationStop.
        /// </summary>
        private StiCloudColumnsOrderAdorner orderAdorner;

        /// <summary>
        /// The item being dragged and the item the arrow currently points at; StopAnimation clears
        /// both.
        /// </summary>
        private StiTreeViewItem dragElement;
        private StiTreeViewItem dragArrowItem;

        #endregion

 
        public StiCloudColumnsOrder()
        {
            InitializeComponent();
			// In the designer only the XAML is loaded, with no images, handlers or button state.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumnsOrder);
            InitImage();

            tvColumnsOrder.SelectedItemChanged += tvColumnsOrder_SelectedItemChanged;
            tvColumnsOrder.PreviewMouseMove += tvColumnsOrder_PreviewMouseMove;
            tvColumnsOrder.DragOver += tvColumnsOrder_DragOver;
            tvColumnsOrder.Drop += tvColumnsOrder_Drop;

            // Nothing is selected yet, so this call disables both buttons.
            CheckState();
        }
        

        #region Methods

        private void InitImage()
        {
            btUp.Content = StiDesignerWpfImages.Actions.MoveUp().ToDesignerImage();
            btDown.Content = StiDesignerWpfImages.Actions.MoveDown().ToDesignerImage();
        }

        /// <summary>
        /// Создает древовидную структуру всех колонок и их порядка.
        /// </summary>
        private void Build()
        {
            // dataSources must be emptied first because BuildNode only appends names it has not
            // seen yet. With no checked columns the flat path runs with an empty list and so
            // empties the tree.
            dataSources.Clear();
            var newNodes = new List<StiTreeViewItem>();
            BuildNode(newNodes, SelectedColumns.Items, string.Empty);
            if (dataSources.Count > 1)
            {
                BuildMultipleDataSources(newNodes);
            }
            else
            {
                BuildOneDataSource(newNodes);
			}
        }

        /// <summary>
        /// Rebuilds the root as one group per data source. Top-level nodes are indexed by header
        /// text, so an existing group is put back with its children in their current order. Any
        /// root node whose text is not a current data-source name, such as a column from an earlier
        /// flat layout, is dropped when the root is cleared.
        /// </summary>
        private void BuildMultipleDataSources(List<StiTreeViewItem> newNodes)
        {
            //создание списка существующих узлов
            var oldNodes = new Hashtable();
            foreach (StiTreeViewItem treeNode in tvColumnsOrder.Items)
            {
                oldNodes[StiTreeViewHelper.GetTextFromNode(treeNode)] = treeNode;
            }
            //очистка дерева
            tvColumnsOrder.Items.Clear();
            //заполнение дерева сначала из существующего списка, потом добавление новых узлов и удаление удаленных узлов
            foreach (string dataSource in dataSources)
            {
                ItemCollection items;
                if (dataSources.Count > 1)
                {
                    // Existing group: it is re-added and expanded, and the passes below prune and
                    // extend its children.
                    var dsNode = oldNodes[dataSource] as StiTreeViewItem;
                    if (dsNode != null)
                    {
                        tvColumnsOrder.Items.Add(dsNode);
                        dsNode.IsExpanded = true;
                        items = dsNode.Items;
                    }
                    else
                    {
                        // New group: it is filled straight from newNodes in collection order, so
                        // the pruning and appending passes are skipped by the continue.
                        var ds = new StiTreeViewItem
                        {
                            Header =
                            StiCloudDataBuilderEx.GetNodeContent(dataSource,
                                                                  StiDesignerWpfImages.Dictionary16.DataSource().ToDesignerImage()), 
                            Tag = dataSource,
                            IsExpanded = true
                        };

                        tvColumnsOrder.Items.Add(ds);
                        //добавляем новые колонки из дст
                        foreach (StiTreeViewItem newNode in newNodes)
                        {
                            // Only columns whose path starts with this data source belong to the
                            // group; for example, 'Orders.Id' goes under 'Orders'.
                            if (GetDataSourceName(StiTreeViewHelper.GetTextFromNode(newNode)) != dataSource) continue;

                            //изменение названия колонки
                            if (dataSources.Count > 1)
                            {
                                // The group already shows the data source, so the child shows only
                                // the rest of the path: 'Orders.Customer.Name' becomes
                                // 'Customer.Name'. The header of the collected node itself is
                                // rewritten here and then copied.
                                newNode.Header = GetColumnName(StiTreeViewHelper.GetTextFromNode(newNode));
                            }
                            // A fresh item with the data column image carries the collected node's
                            // Tag, which holds the column path.
                            var col = new StiTreeViewItem
                                      {
                                          Header =
                                              StiCloudDataBuilderEx.GetNodeContent(newNode.Header.ToString(),
                                                                                    StiDesignerWpfImages.Dictionary16.DataColumn().ToDesignerImage()), 
                                          Tag = newNode.Tag
                                      };
                            ds.Items.Add(col);
                        }
                        continue;
                    }
                }
                else
                {
                    items = tvColumnsOrder.Items;
                }

		        //удаление из существующих колонок, которые не входят в выбранные
                for (int i = 0; i < items.Count; )
                {
                    // i advances only when a node is kept, because Remove shifts the next node
                    // into slot i.
                    var columnNode = items[i] as StiTreeViewItem;
                    //поиск в выбранных
                    var exist = false;
                    foreach (StiTreeViewItem selectedColumn in newNodes)
                    {
                        // Children show the short name, so the data-source prefix is added back
                        // before the comparison with the full collected path.
                        if (dataSource + "." + StiTreeViewHelper.GetTextFromNode(columnNode) == StiTreeViewHelper.GetTextFromNode(selectedColumn))
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        items.Remove(columnNode);
                    }
                    else
                    {
                        i++;
                    }
                }
                //добавление выбранных колонок, если их нет в существующих
                foreach (StiTreeViewItem selectedColumn in newNodes)
                {
                    // Appending pass: collected columns of this data source whose short name is
                    // not yet among the children are added at the end of the group.
                    var colName = StiTreeViewHelper.GetTextFromNode(selectedColumn);
                    if (GetDataSourceName(colName) != dataSource) continue;

                    if (dataSources.Count > 1)
                    {
                        colName = GetColumnName(colName);
                    }
                    var exist = false;
                    foreach (StiTreeViewItem columnNode in items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(columnNode) == colName)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        if (dataSources.Count > 1)
                        {
                            // The collected node itself is added, with its header replaced by the
                            // plain short name string.
                            selectedColumn.Header = colName;
                        }
                        items.Add(selectedColumn);
                    }
                }               
            }
        }

        /// <summary>
        /// Flat merge. It first removes root nodes whose text matches no collected column, which
        /// includes group nodes left from a grouped layout. It then appends collected columns whose
        /// text is not yet present, so kept columns keep their order and new ones go last.
        /// </summary>
        private void BuildOneDataSource(List<StiTreeViewItem> newNodes)
        {
            //удаляем колонки, которые отсутствуют в выбранных
            for (int i = 0; i < tvColumnsOrder.Items.Count; )
            {
                var treeNode = tvColumnsOrder.Items[i] as StiTreeViewItem;
                var exist = false;
                foreach (StiTreeViewItem selectedColumn in newNodes)
                {
                    // This compares the header text, so a match does not depend on the header
                    // objects being the same instances.
                    if (StiTreeViewHelper.GetTextFromNode(treeNode) == StiTreeViewHelper.GetTextFromNode(selectedColumn))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    tvColumnsOrder.Items.Remove(treeNode);
                }
                else
                {
                    i++;
                }
            }

            //добавляем выбранные колонки, которых не было в списке
            foreach (StiTreeViewItem selectedColumn in newNodes)
            {
                var exist = false;
                foreach (StiTreeViewItem treeNode in tvColumnsOrder.Items)
                {
                    if (StiTreeViewHelper.GetTextFromNode(treeNode) == StiTreeViewHelper.GetTextFromNode(selectedColumn))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    // The collected node is added as it is, keeping its full dotted header.
                    tvColumnsOrder.Items.Add(selectedColumn);
                }
            }
        }

        /// <summary>
        /// Returns the part before the first dot. Then, if that part contains ']' and a '[' after
        /// its first character, it cuts one character before the '['. For example, 'Orders.Id'
        /// gives 'Orders', and 'Orders [Main]' gives 'Orders' without the trailing space.
        /// </summary>
        private static string GetDataSourceName(string text)
        {
            var index = text.IndexOf(".", StringComparison.InvariantCulture);
            if (index != -1) text = text.Substring(0, index);
            index = text.IndexOf("[", StringComparison.InvariantCulture);
            if (text.IndexOf("]", StringComparison.InvariantCulture) != -1 && index > 0) text = text.Substring(0, index - 1);
            return text;
        }

        /// <summary>
        /// Returns the text after the first dot, or the whole text when there is no dot;
        /// 'Orders.Customer.Name' gives 'Customer.Name'.
        /// </summary>
        private static string GetColumnName(string text)
        {
            var index = text.IndexOf(".", StringComparison.InvariantCulture);
            if (index == -1) return text;
            return text.Substring(index + 1);
        }

        /// <summary>
        /// Depth-first walk of the source tree that carries the dotted path of the ancestors in
        /// parentName. Only NodeTreeViewItem nodes are used. A checked node with no children and a
        /// non-null parent becomes a new column item, while any other such node is descended into
        /// with its name added to the path. For a data source 'Orders' with a checked column 'Id',
        /// the result is the header 'Orders.Id'.
        /// </summary>
        private void BuildNode(List<StiTreeViewItem> newNodes, ItemCollection nodes, string parentName)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                var node = item as NodeTreeViewItem;
                //если узел последний
                if (node != null && node.Items.Count == 0 && node.IsChecked && node.Parent != null)
                {
                    var newNode = new StiTreeViewItem();

                    //если это вложенная таблица для связи
                    if (parentName.Length > 0)
                    {
                        newNode.Header =
                        StiCloudDataBuilderEx.GetNodeContent(parentName +
                                                              "." +
                                                              StiTreeViewHelper.GetTextFromNode(node),
                                                              StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage());
                    }
                    else
                    {
                        newNode.Header =
                        StiCloudDataBuilderEx.GetNodeContent(
                                StiTreeViewHelper.GetTextFromNode(node),
                                StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage());
                    }
                    // The Tag holds the column path; when GetColumnPathFromNode returns a path
                    // ending in a dot, the Tag is built from parentName and the node text instead.
                    newNode.Tag = StiCloudDataBuilderEx.GetColumnPathFromNode(node, false);
                    if (((string)newNode.Tag).EndsWith(".", StringComparison.InvariantCulture))
                    {
                        newNode.Tag = parentName + "." + StiTreeViewHelper.GetTextFromNode(node); ;   
                    }
                    newNodes.Add(newNode);
                    //добавление источника данных в общий список
                    var dataSource = GetDataSourceName(newNode.Header is StackPanel ? StiTreeViewHelper.GetTextFromNode(newNode) : newNode.Header.ToString());
                    // A name is added only once, so dataSources stays distinct.
                    if (dataSources.IndexOf(dataSource) == -1)
                    {
                        dataSources.Add(dataSource);
                    }
                }
                else if (node != null)
                {
                    // A relation node adds its NameInSource to the path instead of its displayed
                    // text.
                    var nodeName = node.Tag is StiDataRelation
                                     ? ((StiDataRelation) node.Tag).NameInSource
                                     : StiTreeViewHelper.GetTextFromNode(node);
                    if (parentName.Length > 0)
                    {
                        BuildNode(newNodes, node.Items, parentName + "." + nodeName);
                    }
                    else
                    {
                        BuildNode(newNodes, node.Items, nodeName);
                    }
                }
            }
        }
        /// <summary>
        /// Устанавливает состояние кнопок tools up, down.
        /// </summary>
        private void CheckState()
        {
            // Only leaf items can move, so group nodes with children leave both buttons off. Up
            // needs a sibling above and down a sibling below, within the same parent, whether that
            // is the root or a group. Example: the last of three columns in a group enables up
            // only.
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parent = item.Parent as StiTreeViewItem;
                if (parent == null)
                {
                    btUp.IsEnabled = item.Items.Count == 0 &&
                                     tvColumnsOrder.Items.IndexOf(item) != 0;
                    btDown.IsEnabled = item.Items.Count == 0 &&
                                       tvColumnsOrder.Items.IndexOf(item) != tvColumnsOrder.Items.Count - 1;

                }
                else
                {
                    btUp.IsEnabled = item.Items.Count == 0 &&
                                     parent.Items.IndexOf(item) != 0;
                    btDown.IsEnabled = item.Items.Count == 0 &&
                                       parent.Items.IndexOf(item) != parent.Items.Count - 1;
                }
            }
            else
            {
                btUp.IsEnabled = false;
                btDown.IsEnabled = false;
            }           
        }
		#endregion

		#region Events

        /// <summary>
        /// Keeps the button state in step with the selection.
        /// </summary>
        void tvColumnsOrder_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            CheckState();
        }

        /// <summary>
        /// Moves the selected item one place down within its own list, root or group. Removing it
        /// first shifts later items up, so inserting at the old index plus one places it just after
        /// its former next sibling: index 2 of five items ends at 3. The button is enabled only
        /// when a next sibling exists, which keeps index plus one inside the list.
        /// </summary>
        private void btDown_Click(object sender, RoutedEventArgs e)
        {
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parent = item.Parent as StiTreeViewItem;
                if (parent == null)
                {
                    int index = tvColumnsOrder.Items.IndexOf(item);
                    tvColumnsOrder.Items.Remove(item);
                    tvColumnsOrder.Items.Insert(index + 1, item);
                }
                else
                {
                    int index = parent.Items.IndexOf(item);
                    parent.Items.Remove(item);
                    parent.Items.Insert(index + 1, item);
                }
                // The item is reselected after the remove and insert, so it stays the target of
                // the next click.
                item.IsSelected = true;
                var args = new RoutedEventArgs(AfterChangesItemPositionEvents, item);
                RaiseEvent(args);
            }
		}

        /// <summary>
        /// Mirror of btDown_Click: the item goes to its old index minus one, for example from 2 to
        /// 1; the button is enabled only when the item is not first.
        /// </summary>
        private void btUp_Click(object sender, RoutedEventArgs e)
        {
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var parent = item.Parent as StiTreeViewItem;
                if (parent == null)
                {
                    int index = tvColumnsOrder.Items.IndexOf(item);
                    tvColumnsOrder.Items.Remove(item);
                    tvColumnsOrder.Items.Insert(index - 1, item);
                }
                else
                {
                    int index = parent.Items.IndexOf(item);
                    parent.Items.Remove(item);
                    parent.Items.Insert(index - 1, item);
                }
                item.IsSelected = true;

                var args = new RoutedEventArgs(AfterChangesItemPositionEvents, item);
                RaiseEvent(args);
            }
        }

        #region Drag&Drop

        /// <summary>
        /// Starts a drag when the mouse moves with the left button down and no drag is running.
        /// Only a hit on an element inside an item's header StackPanel yields an item; anything
        /// else returns without starting. DoDragDrop blocks until the drop or cancel, so
        /// StopAnimation runs after the drag ends and clears the adorners and drag state.
        /// </summary>
        private void tvColumnsOrder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !startDragDrop)
            {
                var treeViewPoint = e.GetPosition(tvColumnsOrder);
                dragElement =
                    GetTreeViewItem(tvColumnsOrder.InputHitTest(treeViewPoint) as FrameworkElement);

                if (dragElement == null) return;
                DragAnimationStarted();
                startPosition = treeViewPoint;
                oldCurrentPoint = new Point(0, 0);
                startDragDrop = true;
                DragDrop.DoDragDrop(tvColumnsOrder, dragElement, DragDropEffects.Move);
                StopAnimation();
            }
        }
                
        /// <summary>
        /// Moves the dragged item's adorner by the distance from the start point, then updates the
        /// arrow. For example, a start of (10,40) and a cursor at (12,95) give offsets (2,55).
        /// Nothing is done while the cursor stays on the same point.
        /// </summary>
        private void tvColumnsOrder_DragOver(object sender, DragEventArgs e)
        {
            var currentPoint = e.GetPosition(tvColumnsOrder);
            if (currentPoint != oldCurrentPoint && startDragDrop)
            {
                //Offset для itemAdorner
                itemAdorner.SetOffsets(
                    currentPoint.X - startPosition.X,
                    (currentPoint.Y) - startPosition.Y);
                oldCurrentPoint = currentPoint;

                //Offset для orderAdorner
                ChangeDragArrow(e);
            }
        }

        /// <summary>
        /// Reorders only when the root item under the cursor differs from the dragged item and the
        /// dragged item's parent is not a StiTreeViewItem, so columns inside a group are not moved
        /// by dragging. The cursor is read in screen coordinates to match the test in
        /// GetItemAtPoint.
        /// </summary>
        private void tvColumnsOrder_Drop(object sender, DragEventArgs e)
        {
            if (startDragDrop)
            {
                var dropItem = GetItemAtPoint(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

                if (dropItem == null) return;
                if (dropItem != dragElement && dragElement != null && !(dragElement.Parent is StiTreeViewItem))
                {
                    // The item is inserted before the target when the arrow points up, and after
                    // it otherwise; with no arrow adorner it goes after.
                    var positionUp = orderAdorner != null && orderAdorner.PositionUp;
                    var indexDropItem = tvColumnsOrder.Items.IndexOf(dropItem);
                    var indexDragItem = tvColumnsOrder.Items.IndexOf(dragElement);
                    if (indexDropItem != -1)
                    {
                        indexDropItem = positionUp ? indexDropItem : indexDropItem + 1;
                    }
                    else
                    {
                        indexDropItem = 0;
                    }

                    // Removing the dragged item first shifts later items up by one. Example:
                    // dragging index 1 onto the lower half of index 3 gives 4, then 3; after the
                    // removal the old item 3 sits at 2, so the dragged item lands right after it.
                    if (indexDragItem < indexDropItem)
                    {
                        indexDropItem--;
                    }

                    tvColumnsOrder.Items.Remove(dragElement);
                    tvColumnsOrder.Items.Insert(indexDropItem, dragElement);
                    dragElement.IsSelected = true; 
                    
                    var args = new RoutedEventArgs(AfterChangesItemPositionEvents, dragElement);
                    RaiseEvent(args);
                }
            }
        }

        /// <summary>
        /// Places a StiCloudSimpleAdorner over the dragged item in that item's adorner layer;
        /// DragOver moves it by offsets, and DragAnimationStop removes it.
        /// </summary>
        private void DragAnimationStarted()
        {
            //Анимация для перетаскивания промежуточного элемента
            itemAdorner = new StiCloudSimpleAdorner(dragElement);
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(dragElement);
            adornerLayer.Add(itemAdorner);
        }

        /// <summary>
        /// Creates the arrow adorner over the whole tree, sized to the hovered item's width, and
        /// records the tree's screen origin used for its offsets. The adorner's Drop event is also
        /// routed to tvColumnsOrder_Drop.
        /// </summary>
        private void DragColumnsOrderAnimationStarted(double width)
        {
            startArrowPoint = tvColumnsOrder.PointToScreen(new Point(0, 0));
            orderAdorner = new StiCloudColumnsOrderAdorner(tvColumnsOrder, width);
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(tvColumnsOrder);
            adornerLayer.Add(orderAdorner);
            orderAdorner.Drop += tvColumnsOrder_Drop;
        }

        /// <summary>
        /// Removes the item adorner from the layer found again through its adorned element, then
        /// clears the field so the next drag creates a new one.
        /// </summary>
        private void DragAnimationStop()
        {
            if (itemAdorner != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(itemAdorner.AdornedElement);
                if (adornerLayer != null)
                {
                    adornerLayer.Remove(itemAdorner);
                } 
                itemAdorner = null;
            }
        }

        /// <summary>
        /// Same removal for the arrow adorner, so the next drag creates it again on the first
        /// hover.
        /// </summary>
        private void DragColumnsOrderAnimationStop()
        {
            //Анимация для перетаскивания указательной стрелки
            if (orderAdorner != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(orderAdorner.AdornedElement);
                if (adornerLayer != null)
                {
                    adornerLayer.Remove(orderAdorner);
                } 
                orderAdorner = null;
            }
        }

        /// <summary>
        /// Останавливает анимацию
        /// </summary>
        private void StopAnimation()
        {
            // Runs after DoDragDrop returns, whether the drag was dropped or cancelled; clearing
            // startDragDrop lets the next mouse move start a new drag.
            DragAnimationStop();
            DragColumnsOrderAnimationStop();
            dragElement = null;
            dragArrowItem = null;
            startDragDrop = false;
        }

        /// <summary>
        /// Получает главный TreeViewItem из вложенных элементов 
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(FrameworkElement element)
        {
            // Walks two logical parents up: the hit element's parent must be the header
            // StackPanel, and that panel's parent the item. Any other shape gives null.
            if (element == null) return null;
            var header = element.Parent as StackPanel;
            if (header == null) return null;
            return header.Parent as StiTreeViewItem;
        }

        /// <summary>
        /// Изменяет направление указательном стрелки в зависимости от положения курсора в элементе.
        /// </summary>
        private void ChangeDragArrow(DragEventArgs e)
        {
            // Checks only root items, comparing each item's screen rectangle with the cursor's
            // screen position. The first match drives the arrow, and no match leaves the arrow
            // where it is.
            var screenCursorPoint = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            foreach (StiTreeViewItem item in tvColumnsOrder.Items)
            {
                var itemRect =
                    new Rect(
                        item.PointToScreen(new Point(0, 0)),
                        new Size(item.ActualWidth, item.ActualHeight));

                if (itemRect.Contains(screenCursorPoint))
                {
                    DragArrowAnimation(item, itemRect, e);
                    return;
                }
            }
        }


        /// <summary>
        /// Анимация для указательной стрелки.
        /// </summary>
        private void DragArrowAnimation(StiTreeViewItem item, Rect itemRect, DragEventArgs e)
        {
            // The arrow adorner is created lazily, on the first hover over an item during a drag.
            if (orderAdorner == null)
            {
                DragColumnsOrderAnimationStarted(item.DesiredSize.Width);
            }

            var currentPoint = e.GetPosition(item);
            // The arrow points up when the cursor is in the top half, with the midpoint counted as
            // top: for a height of 20, Y = 10 is up and Y = 10.5 is down.
            var positionUp = !(currentPoint.Y > (item.DesiredSize.Height / 2));
            // The adorner is repositioned only when the hovered item or the half changes; its
            // offsets are the item's screen position relative to startArrowPoint.
            if (!Equals(dragArrowItem, item) ||
                orderAdorner.PositionUp != positionUp)
            {
                orderAdorner.ChildWidth = item.DesiredSize.Width;
                orderAdorner.PositionUp = positionUp;
                orderAdorner.SetOffsets(
                    (itemRect.X - startArrowPoint.X),
                    itemRect.Y - startArrowPoint.Y);
            }

            if (!Equals(dragArrowItem, item))
            {
                dragArrowItem = item;
            }
        }

        /// <summary>
        /// Получает главный элемент TreeViewItem по координатам
        /// </summary>
        private StiTreeViewItem GetItemAtPoint(Point screenPoint)
        {
            // Uses the same root-only screen-rectangle test as ChangeDragArrow and returns the
            // first root item containing the point, or null.
            foreach (StiTreeViewItem item in tvColumnsOrder.Items)
            {
                var itemRect =
                    new Rect(
                        item.PointToScreen(new Point(0, 0)),
                        new Size(item.ActualWidth, item.ActualHeight));

                if (itemRect.Contains(screenPoint))
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

        #endregion
    }
}
