/*
 * Provides a multi-select tree control whose selection is an ordered list of `MultiTreeViewItem`
 * nodes kept alongside each node's `IsMultiSelected` flag. Mouse handlers and arrow, Home, End and
 * Ctrl+A handlers rewrite that list and flags. They treat the list's last entry as the current
 * node for range and keyboard steps. After each change they raise the bubbling
 * `MultiSelectedItemChanged` event. Holding the left button over a selected node for five mouse
 * moves raises `StartMultiDragDrop` with a snapshot of the selection. Public helpers let other
 * code select nodes, or remove them from the tree and the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
#pragma warning disable CS1591
    [DesignTimeVisible(false)]
    public sealed class MultiTreeView : ItemsControl, IStiWpfV2Control
    {
        #region Events

        /// <summary>
        /// Bubbling routed event that carries no data; handlers read the new selection through
        /// `MultiSelectedItems`.
        /// </summary>
        public static readonly RoutedEvent MultiSelectedItemChangedEvent = EventManager.RegisterRoutedEvent("MultiSelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MultiTreeView));

        public event RoutedEventHandler MultiSelectedItemChanged
        {
            add { AddHandler(MultiSelectedItemChangedEvent, value); }
            remove { RemoveHandler(MultiSelectedItemChangedEvent, value); }
        }

        /// <summary>
        /// Every selection change in this class ends here, so raising the event also clears the
        /// Ctrl+A flag. A repeated Ctrl+A widens its scope only while no other selection change has
        /// been raised in between.
        /// </summary>
        internal void InvokeMultiSelectedItemChanged()
        {
            RaiseEvent(new RoutedEventArgs(MultiSelectedItemChangedEvent));
            this.isControlAProcess = false;
        }

        /// <summary>
        /// Bubbling routed event raised from `OnPreviewMouseMove` once a press on a selected node
        /// has moved far enough to count as a drag.
        /// </summary>
        public static readonly RoutedEvent StartMultiDragDropEvent = EventManager.RegisterRoutedEvent("StartMultiDragDrop", RoutingStrategy.Bubble, typeof(StartMultiDragDropRoutedEventHandler), typeof(MultiTreeView));

        public delegate void StartMultiDragDropRoutedEventHandler(object sender, StartMultiDragDropRoutedEventArgs e);

        public event StartMultiDragDropRoutedEventHandler StartMultiDragDrop
        {
            add { AddHandler(StartMultiDragDropEvent, value); }
            remove { RemoveHandler(StartMultiDragDropEvent, value); }
        }

        /// <summary>
        /// Carries the node under the pointer, a copy of the selected nodes, and `Pos`, the
        /// top-left of the dragged node in the tree's coordinates.
        /// </summary>
        public class StartMultiDragDropRoutedEventArgs : RoutedEventArgs
        {
            public MultiTreeViewItem DragNode;
            public Point Pos;
            public List<MultiTreeViewItem> Nodes;

            public StartMultiDragDropRoutedEventArgs(RoutedEvent routedEvent, MultiTreeViewItem dragNode, Point dragNodePos, Point pos, List<MultiTreeViewItem> nodes)
                : base(routedEvent)
            {
                this.DragNode = dragNode;
                this.Pos = pos;
                this.Nodes = nodes;
                // Subtracting the pointer's offset inside the node from its offset inside the tree
                // gives the node's origin. For example, a pointer at (120, 200) in the tree and
                // (20, 8) in the node gives `Pos` = (100, 192).
                this.Pos.X -= dragNodePos.X;
                this.Pos.Y -= dragNodePos.Y;
            }
        }

        public delegate void ShowAttachedInfoHandler(object sender, ShowAttachedInfoEventArgs e);

        /// <summary>
        /// A plain CLR event rather than a routed one, so only handlers attached directly to this
        /// tree receive it.
        /// </summary>
        public event ShowAttachedInfoHandler ShowAttachedInfo;

        public class ShowAttachedInfoEventArgs : EventArgs
        {
            public MultiTreeViewItem Node;
            public Button Button;

            public ShowAttachedInfoEventArgs(MultiTreeViewItem node, Button button)
            {
                this.Node = node;
                this.Button = button;
            }
        }

        internal void InvokeShowAttachedInfo(MultiTreeViewItem node, Button button)
        {
            ShowAttachedInfo?.Invoke(this, new ShowAttachedInfoEventArgs(node, button));
        }

        #endregion Events

        /// <summary>
        /// Node that Ctrl+A and the keyboard fallback in `SelectFirstNode` work from. Range and
        /// click handlers reassign it to the last node they marked.
        /// </summary>
        private MultiTreeViewItem lastSelecteditem = null;
        /// <summary>
        /// Ordered selection in which the last entry is the current node: Shift+click, arrows, Home
        /// and End all start from it. Entries are kept in step with each node's `IsMultiSelected`
        /// flag.
        /// </summary>
        private List<MultiTreeViewItem> multiSelectedItems = new List<MultiTreeViewItem>();

        private ScrollViewer scrollViewer = null;

        /// <summary>
        /// Direction in which Shift/Ctrl+arrow last extended the selection. An arrow in the
        /// opposite direction with a modifier shrinks the selection instead of growing it.
        /// </summary>
        private enum MultiTreeViewSelectedState
        {
            None,
            Up,
            Down
        }

        private MultiTreeViewSelectedState selectedState = MultiTreeViewSelectedState.None;

        /// <summary>
        /// When false, a left press landed on an already selected node (`lastNodeDown`), and the
        /// selection decision is deferred to mouse-up.
        /// </summary>
        private bool skupUp = true;
        /// <summary>
        /// Set after Ctrl+A runs; the next Ctrl+A then selects one tree level higher.
        /// </summary>
        private bool isControlAProcess = false;

        /// <summary>
        /// Selected node that was pressed; the button-up handler acts on it only if the pointer is
        /// released inside its bounds.
        /// </summary>
        private MultiTreeViewItem lastNodeDown = null;
        /// <summary>
        /// Node under the pointer at the last right press, or null when the press was not over a
        /// node.
        /// </summary>
        private MultiTreeViewItem lastRightButtonDownNode = null;

        /// <summary>
        /// Counts consecutive mouse moves over a selected node with the left button held; a drag
        /// starts when it reaches 5.
        /// </summary>
        private int previewMouseMoveStep;

        public MultiTreeView()
            : base()
        {
            // Theme loading is skipped in the designer.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiButton;
        }

        #region Selected nodes

        /// <summary>
        /// Returns a new list on each call, so callers cannot change the internal selection through
        /// it.
        /// </summary>
        public List<MultiTreeViewItem> MultiSelectedItems
        {
            get
            {
                return multiSelectedItems.ToList();
            }
        }

        /// <summary>
        /// While true, `OnPreviewKeyDown` leaves every key to other handlers after the base call.
        /// </summary>
        public bool IsFindMode { get; set; }

        #region Scroll

        /// <summary>
        /// Scrolls just enough to bring the node into view, and does nothing when the template
        /// supplied no scroll viewer.
        /// </summary>
        private void ScrollTo(MultiTreeViewItem node)
        {
            if (this.scrollViewer == null) return;
            var pos = node.TranslatePoint(new Point(0, 0), this);
            // A negative Y means the node's top is above the viewport, so the offset moves up by
            // that amount plus 3.
            if (pos.Y < 0)
            {
                this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset + pos.Y - 3);
            }
            else if (pos.Y + 43 > this.ActualHeight)
            {
                // Taken when the node's top lies within 43 units of the bottom edge. The offset
                // grows by the gap between the top and the bottom edge; for example, with height
                // 300 and Y 280, it scrolls down by 20.
                var pos2 = Math.Abs(this.ActualHeight - pos.Y);
                this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset + pos2);
            }
        }

        #endregion Scroll

        /// <summary>
        /// Detaches the node from a parent item and drops it from the selection. A root-level node,
        /// whose parent is not an item, stays in the tree's `Items`.
        /// </summary>
        public void DeleteNode(MultiTreeViewItem node)
        {
            var parent = node.Parent as MultiTreeViewItem;
            if (parent != null)
            {
                parent.Items.Remove(node);
            }

            // The event is raised only when the node itself was selected; its selected descendants
            // are not examined here.
            if (this.multiSelectedItems.Contains(node))
            {
                this.multiSelectedItems.Remove(node);
                InvokeMultiSelectedItemChanged();
            }
        }

        /// <summary>
        /// Detaches every selected node except `skipNode` from its parent item and removes it from
        /// the selection, then always raises the change event.
        /// </summary>
        public void CleanAllSelectedNode(MultiTreeViewItem skipNode)
        {
            int index = 0;
            // The index advances only past the kept node, because `RemoveAt` shifts the next entry
            // into the current slot.
            while (index < this.multiSelectedItems.Count)
            {
                var node = this.multiSelectedItems[index];
                if (node == skipNode)
                {
                    index++;
                }
                else
                {
                    var parent = node.Parent as MultiTreeViewItem;
                    if (parent != null)
                    {
                        parent.Items.Remove(node);
                    }
                    this.multiSelectedItems.RemoveAt(index);
                }
            }            
            InvokeMultiSelectedItemChanged();
        }

        /// <summary>
        /// Replaces the selection with `node`, focusing it; passing null clears the selection and
        /// `lastSelecteditem`.
        /// </summary>
        public void SelectNode(MultiTreeViewItem node)
        {
            // Returns early when the node is already the only selection, so no duplicate event is
            // raised.
            if (multiSelectedItems.Count == 1 && lastSelecteditem == node) return;

            var isInvoke = false;
            if (this.multiSelectedItems.Count > 0)
            {
                isInvoke = true;
                foreach (var selectedNode in multiSelectedItems)
                    selectedNode.IsMultiSelected = false;

                this.multiSelectedItems.Clear();
            }


            // False only when both `node` and `lastSelecteditem` are null. In that case, for
            // example calling `SelectNode(null)` on an empty selection, no event is raised.
            if (this.lastSelecteditem != node || node != null)
            {
                isInvoke = true;
                if (node != null)
                {
                    node.IsMultiSelected = true;
                    node.Focus();

                    this.lastSelecteditem = node;
                    this.multiSelectedItems.Add(node);
                }
                else
                    this.lastSelecteditem = null;
            }

            if (isInvoke)
                InvokeMultiSelectedItemChanged();
        }

        /// <summary>
        /// Selects the node only if walking its logical parents reaches this tree, so nodes of
        /// another tree or detached nodes are ignored.
        /// </summary>
        public void TrySelectNode(MultiTreeViewItem node)
        {
            if (node == null) return;

            FrameworkElement parent = node.Parent as FrameworkElement;
            while (parent != null)
            {
                if (parent == this)
                {
                    SelectNode(node);
                    break;
                }
                parent = parent.Parent as FrameworkElement;
            }
        }

        /// <summary>
        /// Detaches the node and drops it and its descendants from the selection without raising an
        /// event. It returns true when the selection changed, so the caller can decide on
        /// notification.
        /// </summary>
        public bool DeleteNodeIgnoreEvent(MultiTreeViewItem node)
        {
            var parent = node.Parent as MultiTreeViewItem;
            if (parent != null)
            {
                parent.Items.Remove(node);
            }
            var isInvoke = false;
            // Descendants are cleared first, so a selected child of a removed node does not stay
            // in the list.
            if (node.Items.Count > 0)
            {
                CheckNode(node.Items, ref isInvoke);
            }
            if (this.multiSelectedItems.Contains(node))
            {
                node.IsMultiSelected = false;
                this.multiSelectedItems.Remove(node);

                return true;
            }

            return isInvoke;
        }

        /// <summary>
        /// Removes all children of the node and unselects any that were selected; the node itself
        /// keeps its place and selection. It returns true if any child was selected.
        /// </summary>
        public bool CleanNode(MultiTreeViewItem node)
        {
            var isDelete = false;
            CheckNode(node.Items, ref isDelete);
            node.Items.Clear();

            return isDelete;
        }

        /// <summary>
        /// Like `DeleteNodeIgnoreEvent`, but clears the selection before detaching, and also scans
        /// an empty child collection.
        /// </summary>
        public bool CleanNodeAndDelete(MultiTreeViewItem node)
        {
            var isFind = false;
            CheckNode(node.Items, ref isFind);

            if (this.multiSelectedItems.Contains(node))
            {
                node.IsMultiSelected = false;
                this.multiSelectedItems.Remove(node);
                isFind = true;
            }

            var parent = node.Parent as MultiTreeViewItem;
            if (parent != null)
            {
                parent.Items.Remove(node);
            }

            return isFind;
        }

        /// <summary>
        /// Recursive depth-first walk that unselects every selected node under `coll` and sets
        /// `isFind` when one was found. The `foreach` casts each item, so every item must be a
        /// `MultiTreeViewItem`.
        /// </summary>
        private void CheckNode(ItemCollection coll, ref bool isFind)
        {
            foreach (MultiTreeViewItem node in coll)
            {
                if (this.multiSelectedItems.Contains(node))
                {
                    isFind = true;
                    node.IsMultiSelected = false;
                    this.multiSelectedItems.Remove(node);
                }

                if (node.Items.Count > 0)
                {
                    CheckNode(node.Items, ref isFind);
                }
            }
        }

        #endregion Selected nodes

        #region ControlA

        /// <summary>
        /// Ctrl+A selects every sibling of `lastSelecteditem`. A repeated press while the flag is
        /// still set selects the siblings of its parent, one level higher per press.
        /// </summary>
        private void InvokeControlA()
        {
            if (this.lastSelecteditem == null || this.lastSelecteditem.Parent == null) return;

            var isInvoke = false;
            var parent = this.lastSelecteditem.Parent as MultiTreeViewItem;

            // On a repeat press, `lastSelecteditem` already points at a node in the level just
            // selected, so stepping to the grandparent's children widens the selection by one
            // level.
            if (this.isControlAProcess)
            {
                parent = parent.Parent as MultiTreeViewItem;
                if (parent == null)
                {
                    this.isControlAProcess = true;
                    return;
                }
            }

            // Root-level nodes have no item parent, so Ctrl+A does nothing for them.
            if (parent == null) return;

            foreach (MultiTreeViewItem node in parent.Items)
            {
                if (!node.IsMultiSelected)
                {
                    isInvoke = true;
                    this.multiSelectedItems.Add(node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                }
            }

            if (isInvoke)
                InvokeMultiSelectedItemChanged();

            // Set after the event is raised, since raising it clears the flag; the flag is set
            // even when no new node was added.
            this.isControlAProcess = true;
        }

        #endregion ControlA

        #region Shift Multi Select

        /// <summary>
        /// Shift+click range selection. It walks the visible tree in display order, descending only
        /// into expanded nodes, and starts at whichever endpoint comes first. It marks every node
        /// until the other endpoint is reached.
        /// </summary>
        private void InvokeMultiSelect(MultiTreeViewItem lastNode, MultiTreeViewItem newNode, ItemCollection nodes)
        {
            var isfind = false;

            foreach (MultiTreeViewItem node in nodes)
            {
                if (!isfind)
                {
                    // The first endpoint met starts the range regardless of which one it is, so
                    // the range works whether the click is above or below the anchor.
                    if (node == lastNode || node == newNode)
                    {
                        isfind = true;
                        this.multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        this.lastSelecteditem = node;
                    }
                }
                else
                {
                    this.multiSelectedItems.Add(node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                    if (node == lastNode || node == newNode)
                        return;
                }


                // Children of a node are visited right after the node, which matches the
                // top-to-bottom display order; the shared flag carries the "inside the range"
                // state into the recursion.
                if (node.IsExpanded && node.Items.Count > 0)
                {
                    bool retVal = InvokeMultiSelect(lastNode, newNode, node.Items, ref isfind);
                    if (retVal)
                        return;
                }
            }
        }

        /// <summary>
        /// Recursive step for expanded subtrees. It returns true once the closing endpoint is
        /// marked, so every caller stops walking.
        /// </summary>
        private bool InvokeMultiSelect(MultiTreeViewItem lastNode, MultiTreeViewItem newNode, ItemCollection nodes, ref bool findFirstNode)
        {

            foreach (MultiTreeViewItem node in nodes)
            {
                if (!findFirstNode)
                {
                    if (node == lastNode || node == newNode)
                    {
                        findFirstNode = true;
                        this.multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        this.lastSelecteditem = node;
                    }
                }
                else
                {
                    this.multiSelectedItems.Add(node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                    if (node == lastNode || node == newNode)
                        return true;
                }


                if (node.IsExpanded && node.Items.Count > 0)
                {
                    bool retVal = InvokeMultiSelect(lastNode, newNode, node.Items, ref findFirstNode);
                    if (retVal)
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region Events

        /// <summary>
        /// The scroll viewer is looked up by template part name; if it is missing, `ScrollTo` and
        /// the Home/End scrolling are skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.scrollViewer = this.GetTemplateChild("_tv_scrollviewer_") as ScrollViewer;
        }

        public MultiTreeViewItem LastRightButtonDownNode
        {
            get
            {
                return this.lastRightButtonDownNode;
            }
        }


        #region Mouse Left button event

        /// <summary>
        /// Resolves the clicked item, then applies Shift range selection, Ctrl toggle-on, or plain
        /// single selection. A press on an already selected node is deferred to mouse-up, so the
        /// whole selection can still be dragged.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            skupUp = true;
            previewMouseMoveStep = 0;
            this.selectedState = MultiTreeViewSelectedState.None;

            var sourceElem = e.OriginalSource as DependencyObject;
            // Climbs from the hit element to the enclosing `MultiTreeViewItem`. A clicked content
            // element such as a text run is not a `Visual`, so the walk jumps to its owning
            // `TextBlock` first.
            while (sourceElem != null && !(sourceElem is MultiTreeViewItem))
            {                
                if (sourceElem is System.Windows.FrameworkContentElement)
                {
                    sourceElem = ((System.Windows.FrameworkContentElement)sourceElem).Parent as TextBlock;
                    // A content element outside a `TextBlock` ends the handler without calling the
                    // base method.
                    if (sourceElem == null) return;
                }

                sourceElem = VisualTreeHelper.GetParent(sourceElem);                
            }

            var node = sourceElem as MultiTreeViewItem;
            if (node == null)
            {
                base.OnPreviewMouseLeftButtonDown(e);
                return;
            }

            // With Shift and an empty selection, the clicked node simply becomes the first
            // selected node.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (this.multiSelectedItems.Count == 0)
                {
                    this.multiSelectedItems.Add(node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                    InvokeMultiSelectedItemChanged();
                    return;
                }

                // The last entry is the anchor; Shift+click on it changes nothing.
                if (multiSelectedItems[multiSelectedItems.Count - 1] == node)
                    return;

                var startNode = multiSelectedItems[multiSelectedItems.Count - 1];
                foreach (var selectedNode in multiSelectedItems)
                    selectedNode.IsMultiSelected = false;

                multiSelectedItems.Clear();
                InvokeMultiSelect(startNode, node, this.Items);

                // The walk leaves the range in top-to-bottom order, and the topmost node is moved
                // to the end. For example, anchor B clicked to D gives [B, C, D], then [C, D, B],
                // so a further Shift+click again ranges from B.
                if (multiSelectedItems.Count > 1)
                {
                    var nd = multiSelectedItems[0];
                    this.multiSelectedItems.RemoveAt(0);
                    this.multiSelectedItems.Add(nd);
                }

                InvokeMultiSelectedItemChanged();
                return;
            }


            if (!node.IsMultiSelected)
            {
                var isInvoke = false;
                // Ctrl adds the node to the existing selection. The `Contains` check guards
                // against a duplicate entry when the flag and the list disagree.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (!this.multiSelectedItems.Contains(node))
                    {
                        this.multiSelectedItems.Add(node);
                        isInvoke = true;
                    }
                }
                else
                {
                    foreach (var selectedNode in multiSelectedItems)
                        selectedNode.IsMultiSelected = false;

                    this.multiSelectedItems.Clear();
                    this.multiSelectedItems.Add(node);
                    isInvoke = true;
                }
                node.IsMultiSelected = true;
                this.lastSelecteditem = node;

                if (isInvoke)
                    InvokeMultiSelectedItemChanged();
            }
            else
            {
                // The selection is left unchanged here, so moving the pointer can start a drag of
                // all selected nodes; mouse-up decides if no drag started.
                lastNodeDown = node;
                skupUp = false;
            }
        }

        /// <summary>
        /// Finishes a press deferred by the button-down handler. Ctrl removes the pressed node from
        /// the selection; otherwise the selection collapses to that node.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            previewMouseMoveStep = 0;
            this.selectedState = MultiTreeViewSelectedState.None;
            // A drag start or moving off the selected nodes resets `skupUp` and `lastNodeDown`, so
            // this branch runs only for a plain click.
            if (!skupUp && lastNodeDown != null)
            {
                var pos = e.GetPosition(lastNodeDown);
                if (pos.X >= 0 && pos.Y >= 0
                    && pos.X < lastNodeDown.ActualWidth && pos.Y < lastNodeDown.ActualHeight)
                {
                    var isInvoke = false;

                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        if (this.multiSelectedItems.Contains(lastNodeDown))
                        {
                            this.multiSelectedItems.Remove(lastNodeDown);
                            isInvoke = true;
                        }
                        lastNodeDown.IsMultiSelected = false;
                    }
                    else
                    {
                        // Skips the rebuild and the event when the pressed node is already the
                        // single selection.
                        if (this.multiSelectedItems.Count != 1 ||
                            this.multiSelectedItems[0] != lastNodeDown)
                        {
                            foreach (var selectedNode in multiSelectedItems)
                                selectedNode.IsMultiSelected = false;

                            this.multiSelectedItems.Clear();
                            lastNodeDown.IsMultiSelected = true;
                            this.lastSelecteditem = lastNodeDown;
                            this.multiSelectedItems.Add(lastNodeDown);
                            isInvoke = true;
                        }
                    }

                    if (isInvoke)
                        InvokeMultiSelectedItemChanged();

                    skupUp = true;
                    this.lastNodeDown = null;
                    return;
                }
            }

            // Every path that does not handle a deferred click resets the pending state and lets
            // the base class process the release.
            skupUp = true;
            this.lastNodeDown = null;
            base.OnPreviewMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Records the node under the pointer for `LastRightButtonDownNode`. Right-clicking an
        /// unselected node makes it the only selection, while right-clicking a selected node keeps
        /// the whole selection.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            this.lastRightButtonDownNode = null;
            this.selectedState = MultiTreeViewSelectedState.None;

            var sourceElem = e.OriginalSource as DependencyObject;
            while (sourceElem != null && !(sourceElem is MultiTreeViewItem))
            {
                if (sourceElem is System.Windows.FrameworkContentElement)
                {
                    sourceElem = ((System.Windows.FrameworkContentElement)sourceElem).Parent as TextBlock;
                    if (sourceElem == null) return;
                }

                sourceElem = VisualTreeHelper.GetParent(sourceElem);
            }

            var node = sourceElem as MultiTreeViewItem;
            this.lastRightButtonDownNode = node;
            // The event is marked handled only when the selection is replaced.
            if (node != null && !node.IsMultiSelected)
            {
                e.Handled = true;
                if (this.multiSelectedItems.Count > 0)
                {
                    foreach (var selectedNode in multiSelectedItems)
                        selectedNode.IsMultiSelected = false;

                    this.multiSelectedItems.Clear();
                }

                this.multiSelectedItems.Add(node);
                node.IsMultiSelected = true;
                this.lastSelecteditem = node;

                InvokeMultiSelectedItemChanged();
            }
        }

        #endregion Mouse Left button event

        #region Key down event

        #region CommandBindings

        /// <summary>
        /// Routes arrow keys, Home, End and Ctrl+A to the navigation methods below, marking them
        /// handled; all other keys pass through.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (IsFindMode) return;

            if (e.Key == Key.Up)
            {
                e.Handled = true;
                InvokeKeyUp();
            }
            else if (e.Key == Key.Down)
            {
                e.Handled = true;
                InvokeKeyDown();
            }
            else if (e.Key == Key.Right)
            {
                e.Handled = true;
                InvokeRight();
            }
            else if (e.Key == Key.Left)
            {
                e.Handled = true;
                InvokeLeft();
            }
            else if (e.Key == Key.Home)
            {
                e.Handled = true;
                InvokeHome();
            }
            else if (e.Key == Key.End)
            {
                e.Handled = true;
                InvokeEnd();
            }
            else
            {
                // Ctrl+A is recognised only with Control alone, so Ctrl+Shift+A or Ctrl+Alt+A are
                // left to other handlers.
                var isAlt = (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt;
                var isControl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                var isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
                if (isControl && !isAlt && !isShift && e.Key == Key.A)
                {
                    e.Handled = true;
                    InvokeControlA();
                }
            }
        }

        #endregion CommandBindings

        #region UnselectAll

        /// <summary>
        /// Clears the flags and the list without raising an event; callers raise it after adding
        /// the new selection.
        /// </summary>
        private void UnselectAll()
        {
            if (this.multiSelectedItems.Count == 0) return;

            foreach (var selectedNode in multiSelectedItems)
                selectedNode.IsMultiSelected = false;

            this.multiSelectedItems.Clear();
        }

        #endregion UnselectAll

        /// <summary>
        /// Called when the selection is empty. It picks the first root when nothing was selected
        /// before, otherwise the previous or next sibling of the last selected node in the arrow's
        /// direction.
        /// </summary>
        private void SelectFirstNode(MultiTreeViewSelectedState state)
        {
            if (this.Items.Count == 0) return;

            MultiTreeViewItem node;
            if (this.lastSelecteditem == null || state == MultiTreeViewSelectedState.None)
            {
                node = (MultiTreeViewItem)this.Items[0];
            }
            else
            {
                var parent = this.lastSelecteditem.Parent as MultiTreeViewItem;
                if (state == MultiTreeViewSelectedState.Up)
                {
                    if (parent == null)
                    {
                        node = (MultiTreeViewItem)this.Items[0];
                    }
                    else
                    {
                        // At index 0 the parent is chosen instead. For example, with the last node
                        // at index 2 of P, Up selects index 1, and from index 0 it selects P.
                        var indx = parent.Items.IndexOf(lastSelecteditem);
                        if (indx == 0)
                        {
                            node = parent;
                        }
                        else
                        {
                            node = (MultiTreeViewItem)parent.Items[indx - 1];
                        }
                    }
                }
                else
                {
                    if (parent == null)
                    {
                        node = (MultiTreeViewItem)this.Items[0];
                    }
                    else
                    {
                        // From the last child, Down selects the parent; otherwise it selects the
                        // next sibling.
                        var indx = parent.Items.IndexOf(lastSelecteditem);
                        if (indx >= parent.Items.Count - 1)
                        {
                            node = parent;
                        }
                        else
                        {
                            node = (MultiTreeViewItem)parent.Items[indx + 1];
                        }
                    }
                }
            }

            this.multiSelectedItems.Add(node);
            node.IsMultiSelected = true;
            this.lastSelecteditem = node;
            InvokeMultiSelectedItemChanged();
        }

        #region KeyUp

        /// <summary>
        /// Moves or extends the selection one visible row up from the last selected node. With
        /// Shift or Ctrl held it adds the row; without them it replaces the selection.
        /// </summary>
        private void InvokeKeyUp()
        {
            if (multiSelectedItems.Count == 0)
            {
                SelectFirstNode(MultiTreeViewSelectedState.Up);
                selectedState = MultiTreeViewSelectedState.Up;
                return;
            }

            // After extending downward, Shift/Ctrl+Up removes the most recently added node instead
            // of adding a new one, shrinking the range back.
            if (selectedState == MultiTreeViewSelectedState.Down)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
                    Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var indx = multiSelectedItems.Count - 1;
                    var node = multiSelectedItems[indx];
                    node.IsMultiSelected = false;
                    lastSelecteditem = node;
                    multiSelectedItems.RemoveAt(indx);
                    InvokeMultiSelectedItemChanged();
                    return;
                }
            }


            // A root-level current node has no item parent, so Up stops here without raising an
            // event.
            var startNode = multiSelectedItems[multiSelectedItems.Count - 1];
            var parent = startNode.Parent as MultiTreeViewItem;
            if (parent == null) return;

            var index = parent.Items.IndexOf(startNode);

            // The previous sibling, or its last child when that sibling is expanded, is the row
            // above. Only one level is descended, so a deeper expanded last child is not reached.
            // At index 0 the target stays the parent.
            if (index > 0)
            {
                parent = (MultiTreeViewItem)parent.Items[index - 1];
                if (parent.IsExpanded && parent.Items.Count > 0)
                {
                    parent = (MultiTreeViewItem)parent.Items[parent.Items.Count - 1];
                }
            }


            // The target is added only if not already selected, but the change event below is
            // raised either way.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
                    Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                this.selectedState = MultiTreeViewSelectedState.Up;
                if (!multiSelectedItems.Contains(parent))
                {
                    parent.IsMultiSelected = true;
                    this.lastSelecteditem = parent;
                    this.multiSelectedItems.Add(parent);

                    ScrollTo(parent);
                }
            }
            else
            {
                selectedState = MultiTreeViewSelectedState.None;
                UnselectAll();
                parent.IsMultiSelected = true;
                this.lastSelecteditem = parent;
                this.multiSelectedItems.Add(parent);

                ScrollTo(parent);
            }

            InvokeMultiSelectedItemChanged();
        }

        #endregion

        #region KeyDown

        /// <summary>
        /// Moves or extends the selection one visible row down, using the same Shift/Ctrl rules as
        /// `InvokeKeyUp`.
        /// </summary>
        private void InvokeKeyDown()
        {
            if (multiSelectedItems.Count == 0)
            {
                SelectFirstNode(MultiTreeViewSelectedState.Down);
                selectedState = MultiTreeViewSelectedState.Down;
                return;
            }

            // After extending upward, Shift/Ctrl+Down drops the last added node instead of adding.
            if (this.selectedState == MultiTreeViewSelectedState.Up)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
                    Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var indx = multiSelectedItems.Count - 1;
                    var node = multiSelectedItems[indx];
                    node.IsMultiSelected = false;
                    lastSelecteditem = node;
                    multiSelectedItems.RemoveAt(indx);
                    InvokeMultiSelectedItemChanged();
                    return;
                }
            }

            var startNode = multiSelectedItems[multiSelectedItems.Count - 1];
            MultiTreeViewItem node2;
            // An expanded node with children steps into its first child.
            if (startNode.IsExpanded && startNode.Items.Count > 0)
            {
                startNode = (MultiTreeViewItem)startNode.Items[0];
                node2 = startNode;
            }
            else
            {
                var parent = startNode.Parent as MultiTreeViewItem;
                if (parent == null) return;
                var index = parent.Items.IndexOf(startNode);

                // From the last child, the step climbs one level to the parent's next sibling; if
                // the parent is also last, or has no item parent, nothing changes.
                if (index == parent.Items.Count - 1)
                {
                    var parent2 = parent.Parent as MultiTreeViewItem;
                    if (parent2 == null) return;
                    index = parent2.Items.IndexOf(parent);
                    if (index == parent2.Items.Count - 1)
                    {
                        return;
                    }
                    parent = (MultiTreeViewItem)parent2.Items[index + 1];
                    node2 = parent;
                }
                else
                {
                    startNode = (MultiTreeViewItem)parent.Items[index + 1];
                    node2 = startNode;
                }
            }

            if (node2 != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
                    Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    this.selectedState = MultiTreeViewSelectedState.Down;
                    if (!multiSelectedItems.Contains(node2))
                    {
                        node2.IsMultiSelected = true;
                        this.lastSelecteditem = node2;
                        this.multiSelectedItems.Add(node2);

                        ScrollTo(node2);
                    }
                }
                else
                {
                    this.selectedState = MultiTreeViewSelectedState.None;
                    UnselectAll();
                    node2.IsMultiSelected = true;
                    this.lastSelecteditem = node2;
                    this.multiSelectedItems.Add(node2);

                    ScrollTo(node2);
                }
            }
            InvokeMultiSelectedItemChanged();
        }

        #endregion

        #region Right, Left

        /// <summary>
        /// Right expands a collapsed node that has children. Otherwise it acts like Down, including
        /// Shift/Ctrl extension, since the keyboard state is read again there.
        /// </summary>
        private void InvokeRight()
        {
            if (multiSelectedItems.Count == 0) return;

            var node = multiSelectedItems[multiSelectedItems.Count - 1];
            if (!node.IsExpanded && node.Items.Count > 0)
            {
                node.IsExpanded = true;
                return;
            }

            InvokeKeyDown();
        }

        /// <summary>
        /// Left collapses the current node if it is expanded, or else its expanded parent, then
        /// selects the collapsed node unless Shift or Ctrl is held. With a modifier, the selection
        /// list is left as it was.
        /// </summary>
        private void InvokeLeft()
        {
            if (multiSelectedItems.Count == 0) return;

            var node = multiSelectedItems[multiSelectedItems.Count - 1];
            if (node.IsExpanded && node.Items.Count > 0)
            {
                node.IsExpanded = false;

                if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) &&
                !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    foreach (var selectedNode in multiSelectedItems)
                        selectedNode.IsMultiSelected = false;

                    this.multiSelectedItems.Clear();
                    node.IsMultiSelected = true;
                    this.multiSelectedItems.Add(node);

                    InvokeMultiSelectedItemChanged();
                }

                return;
            }

            var parentNode = node.Parent as MultiTreeViewItem;
            if (parentNode != null && parentNode.IsExpanded && parentNode.Items.Count > 0)
            {
                parentNode.IsExpanded = false;

                if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) &&
                !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    foreach (var selectedNode in multiSelectedItems)
                        selectedNode.IsMultiSelected = false;

                    this.multiSelectedItems.Clear();
                    parentNode.IsMultiSelected = true;
                    this.multiSelectedItems.Add(parentNode);
                    InvokeMultiSelectedItemChanged();
                }

                return;
            }

            // Reached when the node is collapsed and has no item parent, such as a root-level
            // node.
            InvokeKeyUp();
        }

        #endregion

        #region Home, End

        /// <summary>
        /// Home selects the first root node, or with Shift every visible node above the current
        /// one, and then scrolls to the top. An empty tree only scrolls.
        /// </summary>
        private void InvokeHome()
        {
            if (this.Items.Count == 0)
            {
                if (this.scrollViewer != null)
                {
                    scrollViewer.ScrollToHome();
                }
                return;
            }

            if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && multiSelectedItems.Count > 0)
            {
                this.selectedState = MultiTreeViewSelectedState.Up;
                SelectAllAboveSet(multiSelectedItems[multiSelectedItems.Count - 1]);
            }
            else
            {
                this.selectedState = MultiTreeViewSelectedState.None;

                foreach (var selectedNode in multiSelectedItems)
                    selectedNode.IsMultiSelected = false;

                this.multiSelectedItems.Clear();

                var node = (MultiTreeViewItem)this.Items[0];
                node.IsMultiSelected = true;
                this.lastSelecteditem = node;
                this.multiSelectedItems.Add(node);
            }

            if (this.scrollViewer != null)
            {
                scrollViewer.ScrollToHome();
            }

            InvokeMultiSelectedItemChanged();
        }

        /// <summary>
        /// End selects the bottom visible node, or with Shift every visible node below the current
        /// one. The empty-selection case brings the node into view with `ScrollTo`; the other cases
        /// scroll to the end.
        /// </summary>
        private void InvokeEnd()
        {
            if (this.Items.Count <= 0) return;

            // With nothing selected, the unselect loop and `Clear` have nothing to do, and the
            // bottom node is chosen directly.
            if (multiSelectedItems.Count == 0)
            {
                foreach (var selectedNode in multiSelectedItems)
                    selectedNode.IsMultiSelected = false;

                this.multiSelectedItems.Clear();

                var node = (MultiTreeViewItem)this.Items[this.Items.Count - 1];
                node = FindLastNode(node);
                node.IsMultiSelected = true;
                this.lastSelecteditem = node;
                this.multiSelectedItems.Add(node);

                ScrollTo(node);
            }
            else
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    this.selectedState = MultiTreeViewSelectedState.Down;
                    SelectAllBelowSet(multiSelectedItems[multiSelectedItems.Count - 1]);
                }
                else
                {
                    this.selectedState = MultiTreeViewSelectedState.None;

                    foreach (var selectedNode in multiSelectedItems)
                        selectedNode.IsMultiSelected = false;

                    this.multiSelectedItems.Clear();
                    if (this.Items.Count > 0)
                    {
                        var node = FindLastNode((MultiTreeViewItem)this.Items[this.Items.Count - 1]);
                        this.multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        this.lastSelecteditem = node;
                    }
                }

                if (this.scrollViewer != null)
                {
                    scrollViewer.ScrollToEnd();
                }
            }

            InvokeMultiSelectedItemChanged();
        }

        private MultiTreeViewItem FindLastNode(MultiTreeViewItem node)
        {
            // Starts from the last root item, so with several roots this reaches the bottom
            // visible node of the tree.
            if (node.IsExpanded && node.Items.Count > 0)
            {
                return FindLastNode((MultiTreeViewItem)node.Items[node.Items.Count - 1]);
            }
            return node;
        }

        /// <summary>
        /// Walks every visible node in display order and appends each node after `startNode` that
        /// is not yet selected. The last appended node, the bottom row, ends up as the current
        /// node.
        /// </summary>
        private void SelectAllBelowSet(MultiTreeViewItem startNode)
        {
            var isFirstFind = false;

            foreach (MultiTreeViewItem node in this.Items)
            {
                if (isFirstFind)
                {
                    if (!multiSelectedItems.Contains(node))
                    {
                        this.multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        this.lastSelecteditem = node;
                    }
                }
                else if (node == startNode)
                {
                    isFirstFind = true;
                }
                // The walk does not stop early; it always visits the whole expanded tree, carrying
                // the found flag into subtrees by reference.
                if (node.IsExpanded && node.Items.Count > 0)
                {
                    SelectAllBelowSet(startNode, node.Items, ref isFirstFind);
                }
            }
        }

        private void SelectAllBelowSet(MultiTreeViewItem startNode, ItemCollection nodes, ref bool isFirstFind)
        {
            foreach (MultiTreeViewItem node in nodes)
            {
                if (isFirstFind)
                {
                    if (!multiSelectedItems.Contains(node))
                    {
                        this.multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        this.lastSelecteditem = node;
                    }
                }
                else if (node == startNode)
                {
                    isFirstFind = true;
                }
                if (node.IsExpanded && node.Items.Count > 0)
                {
                    SelectAllBelowSet(startNode, node.Items, ref isFirstFind);
                }
            }
        }

        /// <summary>
        /// Adds every visible node above `startNode` that is not yet selected, stopping when
        /// `startNode` is reached.
        /// </summary>
        private void SelectAllAboveSet(MultiTreeViewItem startNode)
        {
            // All nodes are inserted at the same position, the old list length, so they end up in
            // reverse display order. For example, [S] with A and B above gives [S, B, A], leaving
            // the topmost node A as the current last entry.
            var index = this.multiSelectedItems.Count;

            foreach (MultiTreeViewItem node in this.Items)
            {
                if (node == startNode) return;

                if (!multiSelectedItems.Contains(node))
                {
                    this.multiSelectedItems.Insert(index, node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                }

                if (node.IsExpanded && node.Items.Count > 0)
                {
                    bool retVal = SelectAllAboveSet(startNode, node.Items, index);
                    if (retVal) return;
                }
            }
        }

        /// <summary>
        /// Recursive step for expanded subtrees; it returns true once `startNode` is met, so every
        /// level stops.
        /// </summary>
        private bool SelectAllAboveSet(MultiTreeViewItem startNode, ItemCollection nodes, int index)
        {
            foreach (MultiTreeViewItem node in nodes)
            {
                if (node == startNode) return true;

                if (!multiSelectedItems.Contains(node))
                {
                    this.multiSelectedItems.Insert(index, node);
                    node.IsMultiSelected = true;
                    this.lastSelecteditem = node;
                }

                if (node.IsExpanded && node.Items.Count > 0)
                {
                    bool retVal = SelectAllAboveSet(startNode, node.Items, index);
                    if (retVal) return true;
                }
            }

            return false;
        }

        #endregion

        #endregion
        #endregion Key down event

        #region Preview drag and drop

        /// <summary>
        /// Counts moves over a selected node while the left button is held and starts a drag on the
        /// fifth. The selection list is copied for the event and re-applied after handlers run.
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (multiSelectedItems.Count == 0)
                {
                    this.previewMouseMoveStep = 0;
                    return;
                }

                var pos1 = e.GetPosition(this);
                // Moves within 22 units of the right edge neither count nor reset the step
                // counter.
                if (pos1.X > ActualWidth - 22) return;

                MultiTreeViewItem node = null;
                // The counter grows by one per move whenever the pointer is over any selected
                // node, even if it passes to a different selected node.
                foreach (var selectedNode in multiSelectedItems)
                {
                    var pos = e.GetPosition(selectedNode);
                    if (pos.X >= 0 && pos.Y >= 0
                        && pos.X < selectedNode.ActualWidth && pos.Y < selectedNode.ActualHeight)
                    {
                        node = selectedNode;
                        this.previewMouseMoveStep++;
                        break;
                    }
                }

                // Leaving the selected nodes resets the counter and cancels a deferred click, so
                // the release does not collapse the selection.
                if (node == null)
                {
                    this.previewMouseMoveStep = 0;
                    this.lastNodeDown = null;
                    skupUp = true;
                    return;
                }

                // The drag starts on the fifth counted move; earlier moves only count.
                if (this.previewMouseMoveStep < 5)
                {
                    return;
                }

                // The snapshot is taken before raising the event, and the deferred-click state is
                // cleared, so the following mouse-up leaves the selection alone.
                var list = new List<MultiTreeViewItem>(this.multiSelectedItems);
                var args = new StartMultiDragDropRoutedEventArgs(MultiTreeView.StartMultiDragDropEvent, node, e.GetPosition(node), e.GetPosition(this), list);

                previewMouseMoveStep = 0;
                this.lastNodeDown = null;
                skupUp = true;
                RaiseEvent(args);

                // Whatever selection changes happened while the drag handlers ran, the flags and
                // the list are rebuilt from the snapshot and a change event is raised.
                foreach (var selectedNode in multiSelectedItems)
                    selectedNode.IsMultiSelected = false;

                this.multiSelectedItems.Clear();

                foreach (var selectedNode in list)
                {
                    selectedNode.IsMultiSelected = true;
                    this.multiSelectedItems.Add(selectedNode);
                }
                InvokeMultiSelectedItemChanged();
            }
            else
            {
                this.previewMouseMoveStep = 0;
            }
        }

        #endregion
    }
#pragma warning restore CS1591
}
