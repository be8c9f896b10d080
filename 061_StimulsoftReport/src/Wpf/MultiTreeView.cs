/*
 * Keeps its own ordered multi-selection of MultiTreeViewItem nodes, separate from any built-in
 * selection, and changes it in response to clicks with Shift or Ctrl, arrow keys, Home, End and
 * Ctrl+A. The shared state is multiSelectedItems, whose last element is the anchor for keyboard
 * moves and range clicks, plus lastSelecteditem and the direction of the last extending move. Each
 * change sets the nodes' IsMultiSelected flags and usually ends in InvokeMultiSelectedItemChanged,
 * which raises a bubbling routed event. Holding the left button over a selected node for several
 * moves raises StartMultiDragDrop with a copy of the selection, which is then put back. Public
 * helpers detach nodes while keeping the selection list consistent, some without raising the
 * event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	#region UI.MultiTreeView
	/// <summary>
	/// Every foreach over Items or a node's Items casts each element to MultiTreeViewItem, so the
	/// control expects only such items and throws InvalidCastException on any other.
	/// </summary>
	[DesignTimeVisible(false)]
	public sealed class MultiTreeView : System.Windows.Controls.ItemsControl
	{
		#region IDesignerMultiTreeView		
		/// <summary>
		/// Order matters: the last element is the anchor read by arrow keys, Left, Right,
		/// Shift+click, Shift+Home and Shift+End.
		/// </summary>
		private List<MultiTreeViewItem> multiSelectedItems = new List<MultiTreeViewItem>();
		public List<MultiTreeViewItem> MultiSelectedItems
		{
			get
			{
			    // Returns a copy, so callers may change the returned list without changing the
			    // selection.
			    return multiSelectedItems.ToList();
			}
		}

		/// <summary>
		/// When true, OnPreviewKeyDown returns right after the base call, so arrows, Home, End and
		/// Ctrl+A are left to other handlers.
		/// </summary>
		public bool IsFindMode { get; set; }

		/// <summary>
		/// The event carries no data; handlers read MultiSelectedItems to learn the new selection.
		/// </summary>
		public static readonly RoutedEvent MultiSelectedItemChangedEvent = EventManager.RegisterRoutedEvent("MultiSelectedItemChanged", RoutingStrategy.Bubble,
			typeof(RoutedEventHandler), typeof(MultiTreeView));

		public event RoutedEventHandler MultiSelectedItemChanged
		{
			add { AddHandler(MultiSelectedItemChangedEvent, value); }
			remove { RemoveHandler(MultiSelectedItemChangedEvent, value); }
		}

		/// <summary>
		/// The node most recently added to the selection. SelectNode compares against it to skip
		/// redundant work, InvokeControlA climbs from its parent, and SelectFirstNode picks a
		/// neighbour of it when the list is empty.
		/// </summary>
		private MultiTreeViewItem lastSelecteditem;

		internal void InvokeMultiSelectedItemChanged()
		{
			this.RaiseEvent(new RoutedEventArgs(MultiSelectedItemChangedEvent));
			// Any selection change raised through here ends a Ctrl+A sequence. InvokeControlA sets
			// the flag again only after its own call, so pressing Ctrl+A repeatedly keeps climbing
			// the tree.
			isControlAProcess = false;
		}

		/// <summary>
		/// Detaches the node from its parent item; a top-level node, whose Parent is not a
		/// MultiTreeViewItem, stays in Items. The event is raised only when the node itself was in
		/// the selection.
		/// </summary>
		public void DeleteNode(MultiTreeViewItem node)
		{
			var parNode = node.Parent as MultiTreeViewItem;
			if (parNode != null)
				parNode.Items.Remove(node);

			if (multiSelectedItems.Contains(node))
			{
                multiSelectedItems.Remove(node);
                InvokeMultiSelectedItemChanged();
			}
		}

		/// <summary>
		/// Each selected node except skipNode is dropped from the selection and from its parent's
		/// items. The event is raised even when nothing changed.
		/// </summary>
		public void CleanAllSelectedNode(MultiTreeViewItem skipNode)
		{
		    for (int i = 0; i < multiSelectedItems.Count;)
		    {
		        var node = multiSelectedItems[i];
                // i advances only past skipNode, because RemoveAt shifts the next node down to
                // index i. Example: [A, B, C] with skip B removes A, giving [B, C]; i steps to 1;
                // C is then removed, leaving [B].
                if (node == skipNode)
                {
                    i++;
                    continue;
                }                    

		        var parNode = node.Parent as MultiTreeViewItem;
		        if (parNode != null)
		            parNode.Items.Remove(node);

                multiSelectedItems.RemoveAt(i);
            }

		    InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// Makes node the only selected node. Passing null clears the selection and
		/// lastSelecteditem. If the list is empty and node equals lastSelecteditem, nothing changes
		/// and no event is raised.
		/// </summary>
		public void SelectNode(MultiTreeViewItem node)
		{
			if (multiSelectedItems.Count == 1 && lastSelecteditem == node)
				return;

			bool invokeEvent = false;

			if (multiSelectedItems.Count > 0)
			{
				invokeEvent = true;
				foreach (var n in multiSelectedItems)
				{
					n.IsMultiSelected = false;
				}
				multiSelectedItems.Clear();
			}

			// Even when node is already lastSelecteditem, clearing a larger selection needs it
			// added back, so invokeEvent forces this branch.
			if (lastSelecteditem != node || invokeEvent)
			{
				invokeEvent = true;
				if (node != null)
				{
					node.IsMultiSelected = true;
					// Moving keyboard focus into the control lets its PreviewKeyDown override
					// receive the navigation keys, since preview key events tunnel toward the
					// focused element.
					node.Focus();
					lastSelecteditem = node;
					multiSelectedItems.Add(node);
				}
				else lastSelecteditem = null;
			}

			if (invokeEvent)
				InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// Walks the logical Parent chain and selects the node only if the chain reaches this
		/// control; nodes that are detached or belong to another tree are ignored.
		/// </summary>
		public void TrySelectNode(MultiTreeViewItem node)
		{
			if (node == null)
				return;

			FrameworkElement par = node.Parent as FrameworkElement;
			while (par != null)
			{
				if (par == this)
				{
					SelectNode(node);
					return;
				}

				par = par.Parent as FrameworkElement;
			}
		}

		/// <summary>
		/// Raises no event. Selected descendants are removed from the selection too, and the result
		/// tells whether the selection changed.
		/// </summary>
		public bool DeleteNodeIgnoreEvent(MultiTreeViewItem node)
		{
			var parNode = node.Parent as MultiTreeViewItem;
			if (parNode != null)
				parNode.Items.Remove(node);

		    bool isFind = false;
		    if (node.Items.Count > 0)
		    {
		        CheckNode(node.Items, ref isFind);
		    }

		    // When the node itself was not selected, the result still reports true if CheckNode
		    // removed any selected descendant.
		    if (!multiSelectedItems.Contains(node)) return isFind;

		    node.IsMultiSelected = false;
		    multiSelectedItems.Remove(node);
		    return true;
		}

		/// <summary>
		/// Clears selection from all descendants, then removes the children. The node stays
		/// attached and keeps its own selection state. No event is raised; the result tells the
		/// caller whether one is due.
		/// </summary>
		public bool CleanNode(MultiTreeViewItem node)
		{
			bool isFind = false;
			CheckNode(node.Items, ref isFind);
			node.Items.Clear();
			return isFind;
		}

		/// <summary>
		/// Unlike CleanNode, the children stay attached under the detached node, but their
		/// selection is cleared. Returns true if the node or any descendant was selected. No event
		/// is raised.
		/// </summary>
		public bool CleanNodeAndDelete(MultiTreeViewItem node)
		{
			bool isFind = false;
			CheckNode(node.Items, ref isFind);

			if (multiSelectedItems.Contains(node))
			{
			    node.IsMultiSelected = false;
				multiSelectedItems.Remove(node);
				isFind = true;
			}

			var parNode = node.Parent as MultiTreeViewItem;
			if (parNode != null)
				parNode.Items.Remove(node);

			return isFind;
		}

		/// <summary>
		/// Recursive depth-first walk over every descendant, collapsed or not, unlike the range
		/// walks, which follow only expanded branches. It removes from the List, not from the
		/// ItemCollection being enumerated.
		/// </summary>
		private void CheckNode(System.Windows.Controls.ItemCollection coll, ref bool isFind)
		{
			foreach (MultiTreeViewItem node in coll)
			{
				if (multiSelectedItems.Contains(node))
				{
					isFind = true;
					node.IsMultiSelected = false;
					multiSelectedItems.Remove(node);
				}

				if (node.Items.Count > 0)
					CheckNode(node.Items, ref isFind);
			}
		}

		/// <summary>
		/// True after a Ctrl+A until some other change raises the selection event. While true, the
		/// next Ctrl+A starts one level higher.
		/// </summary>
		private bool isControlAProcess;

		/// <summary>
		/// First press selects all children of lastSelecteditem's parent. The next press, with the
		/// flag still set, selects all children of the grandparent instead. Example: with leaf c
		/// selected under B under A, the first press selects B's children and the second selects
		/// A's children, B among them. Top-level siblings are never selected this way, because
		/// their Parent is not a MultiTreeViewItem.
		/// </summary>
		private void InvokeControlA()
		{
			if (lastSelecteditem == null || lastSelecteditem.Parent == null)
				return;

			bool invokeEvent = false;

			var parNode = lastSelecteditem.Parent as MultiTreeViewItem;
			if (isControlAProcess)
			{
				parNode = parNode.Parent as MultiTreeViewItem;
				if (parNode == null)
				{
					isControlAProcess = true;
					return;
				}
			}

			if (parNode == null)
			    return;

            // Only unselected siblings are appended, and lastSelecteditem moves to the last one
            // added. If all were already selected, no event is raised, but the flag is still set.
            foreach (MultiTreeViewItem node in parNode.Items)
			{
				if (!node.IsMultiSelected)
				{
					invokeEvent = true;
					multiSelectedItems.Add(node);
					node.IsMultiSelected = true;
					lastSelecteditem = node;
				}
			}

			if (invokeEvent)
				InvokeMultiSelectedItemChanged();

			isControlAProcess = true;
		}

		/// <summary>
		/// Shift+click range walk over top-level items and expanded branches, in display order.
		/// Selection starts at whichever endpoint comes first, since the anchor may be above or
		/// below the clicked node, and stops after the other endpoint. Example: visible order A, B,
		/// C, D with anchor D, clicking B adds B, C, D.
		/// </summary>
		private void InvokeMultiSelect(MultiTreeViewItem lastNode, MultiTreeViewItem newNode, System.Windows.Controls.ItemCollection nodes)
		{
			bool findFirstNode = false;

			foreach (MultiTreeViewItem node in nodes)
			{
				if (!findFirstNode)
				{
					if (node == lastNode || node == newNode)
					{
						findFirstNode = true;
						multiSelectedItems.Add(node);
						node.IsMultiSelected = true;
						lastSelecteditem = node;
					}
				}
				else
				{
					multiSelectedItems.Add(node);
					node.IsMultiSelected = true;
					lastSelecteditem = node;
					if (node == lastNode || node == newNode)
						return;
				}

				if (node.IsExpanded && node.Items.Count > 0)
				{
					// findFirstNode is shared by ref so that a range can start inside one branch
					// and continue in later siblings. A true result means the range closed deeper
					// down, and every level stops.
					bool res = InvokeMultiSelect(lastNode, newNode, node.Items, ref findFirstNode);
					if (res)
						return;
				}
			}
		}

		/// <summary>
		/// Same walk for one nested collection; returns true once the second endpoint has been
		/// added.
		/// </summary>
		private bool InvokeMultiSelect(MultiTreeViewItem lastNode, MultiTreeViewItem newNode, System.Windows.Controls.ItemCollection nodes, ref bool findFirstNode)
		{
			foreach (MultiTreeViewItem node in nodes)
			{
				if (!findFirstNode)
				{
					if (node == lastNode || node == newNode)
					{
						findFirstNode = true;
						multiSelectedItems.Add(node);
						node.IsMultiSelected = true;
						lastSelecteditem = node;
					}
				}
				else
				{
					multiSelectedItems.Add(node);
					node.IsMultiSelected = true;
					lastSelecteditem = node;
					if (node == lastNode || node == newNode)
						return true;
				}

				if (node.IsExpanded && node.Items.Count > 0)
				{
					bool res = InvokeMultiSelect(lastNode, newNode, node.Items, ref findFirstNode);
					if (res)
						return true;
				}
			}

			return false;
		}
		#endregion

		#region Override
		/// <summary>
		/// A template part named "_tv_scrollviewer_". If the template lacks it, the field stays
		/// null and all scrolling here is skipped.
		/// </summary>
		private ScrollViewer scrollViewer;
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			scrollViewer = this.GetTemplateChild("_tv_scrollviewer_") as ScrollViewer;
		}

		/// <summary>
		/// The item under the most recent right-button press, or null if that press missed every
		/// item. It is reset on each press.
		/// </summary>
		public MultiTreeViewItem LastRightButtonDownNode
		{
			get { return lastRightButtonDownNode; }
		}

		/// <summary>
		/// True means the next left button-up does nothing special. It is false when the press
		/// landed on an already-selected item: the selection change then waits for button-up, so a
		/// drag can carry the whole selection.
		/// </summary>
		private bool skupUp = true;
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
			skupUp = true;
			previewMouseMoveStep = 0;
			selectedState = MultiTreeViewSelectedState.None;
			// Climbs from the hit element to the nearest MultiTreeViewItem. Content elements such
			// as text runs are not visuals, so VisualTreeHelper.GetParent cannot take them; their
			// logical parent must be a TextBlock, or the handler returns without calling base.
			DependencyObject hitElement = e.OriginalSource as DependencyObject;
			while (hitElement != null && !(hitElement is MultiTreeViewItem))
			{
				var node = hitElement as FrameworkContentElement;
				if (node != null)
				{
					hitElement = node.Parent as System.Windows.Controls.TextBlock;
					if (hitElement == null)
						return;
				}
				else hitElement = VisualTreeHelper.GetParent(hitElement);
			}

			var item = hitElement as MultiTreeViewItem;
			// A press outside any item leaves the selection unchanged and goes to base handling.
			if (item == null)
			{
				base.OnPreviewMouseLeftButtonDown(e);
				return;
			}
			// A Shift+click on an empty selection just selects the item.
			if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
			{
				//Shift
				if (multiSelectedItems.Count == 0)
				{
				    multiSelectedItems.Add(item);
				    item.IsMultiSelected = true;
				    lastSelecteditem = item;
					InvokeMultiSelectedItemChanged();
					return;
				}

				// A Shift+click on the current anchor changes nothing.
				if (multiSelectedItems[multiSelectedItems.Count - 1] == item)
					return;

			    var lastNode = multiSelectedItems[multiSelectedItems.Count - 1];
				foreach (var n in multiSelectedItems)
				{
					n.IsMultiSelected = false;
				}
				multiSelectedItems.Clear();

			    InvokeMultiSelect(lastNode, item, Items);
				// After the walk the list is in display order, with lastSelecteditem on the bottom
				// node. Moving the first entry to the end makes the topmost node the anchor.
				// Example: [B, C, D] becomes [C, D, B].
				if (multiSelectedItems.Count > 1)
				{
					var firsNode = multiSelectedItems[0];
					multiSelectedItems.RemoveAt(0);
					multiSelectedItems.Add(firsNode);
				}

				InvokeMultiSelectedItemChanged();
				return;
			}

			// A press on an unselected item: Ctrl adds it, a plain press makes it the only
			// selection.
			if (!item.IsMultiSelected)
			{
				bool invokeEvent = false;

				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					//Ctrl
					if (!multiSelectedItems.Contains(item))
					{
                        multiSelectedItems.Add(item);
					    invokeEvent = true;
					}
				}
				else
				{
					foreach (var n in multiSelectedItems)
					{
						n.IsMultiSelected = false;
					}
					multiSelectedItems.Clear();
                    multiSelectedItems.Add(item);
                    invokeEvent = true;
				}

				item.IsMultiSelected = true;
                lastSelecteditem = item;
				if (invokeEvent)
					InvokeMultiSelectedItemChanged();
			}
			else
			{                
				// A press on a selected item: Ctrl-toggle or collapse to this item happens on
				// button-up, unless a drag starts first.
				lastNodeDown = item;
				skupUp = false;
			}
		}

		MultiTreeViewItem lastNodeDown = null;
        /// <summary>
        /// Acts only when a deferred press is released inside that node's bounds, 0 &lt;= x &lt;
        /// ActualWidth and 0 &lt;= y &lt; ActualHeight, measured relative to the node. A drag or
        /// leaving the selection clears lastNodeDown first.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
			previewMouseMoveStep = 0;
			selectedState = MultiTreeViewSelectedState.None;
			if (!skupUp && lastNodeDown != null)
			{
				var pos = e.GetPosition(lastNodeDown);
				if (pos.X >= 0 && pos.Y >= 0 && pos.X < lastNodeDown.ActualWidth && pos.Y < lastNodeDown.ActualHeight)
				{
					bool invokeEvent = false;
					if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
					{
                        //Ctrl
                        if (multiSelectedItems.Contains(lastNodeDown))
                        {
                            multiSelectedItems.Remove(lastNodeDown);
                            invokeEvent = true;
                        }
					    // Ctrl+click on a selected item deselects it.
					    lastNodeDown.IsMultiSelected = false;
					}
					else
					{
						// Skips the event when the node is already the only selection.
						if (multiSelectedItems.Count != 1 || multiSelectedItems[0] != lastNodeDown)
						{
                            foreach (var n in multiSelectedItems)
							{
                                n.IsMultiSelected = false;
							}
                            multiSelectedItems.Clear();
                            lastNodeDown.IsMultiSelected = true;
							lastSelecteditem = lastNodeDown;
                            multiSelectedItems.Add(lastNodeDown);
							invokeEvent = true;
						}
					}

					if (invokeEvent)
						InvokeMultiSelectedItemChanged();

					skupUp = true;
					lastNodeDown = null;
					return;
				}
			}

			skupUp = true;
			lastNodeDown = null;
			base.OnPreviewMouseLeftButtonUp(e);
        }

		MultiTreeViewItem lastRightButtonDownNode = null;
		/// <summary>
		/// A right press on an unselected item makes it the only selection and marks the event
		/// handled. A press on a selected item keeps the current multi-selection as it is.
		/// </summary>
		protected override void OnPreviewMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			lastRightButtonDownNode = null;
			selectedState = MultiTreeViewSelectedState.None;
			DependencyObject hitElement = e.OriginalSource as DependencyObject;
			while (hitElement != null && !(hitElement is MultiTreeViewItem))
			{
				var node = hitElement as FrameworkContentElement;
				if (node != null)
				{
					hitElement = node.Parent as System.Windows.Controls.TextBlock;
					if (hitElement == null)
						return;
				}
				else hitElement = VisualTreeHelper.GetParent(hitElement);
			}

			var item = hitElement as MultiTreeViewItem;
			lastRightButtonDownNode = item;

			if (item != null && !item.IsMultiSelected)
			{
				e.Handled = true;

				if (multiSelectedItems.Count > 0)
				{
					foreach (var n in multiSelectedItems)
					{
						n.IsMultiSelected = false;
					}
					multiSelectedItems.Clear();
				}

				multiSelectedItems.Add(item);
				item.IsMultiSelected = true;
                lastSelecteditem = item;
				InvokeMultiSelectedItemChanged();
			}
		}
		
        /// <summary>
        /// Base runs first. Arrow keys, Home and End are taken with any modifiers; the handlers
        /// read Shift and Ctrl themselves. Ctrl+A counts only without Shift or Alt.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
			base.OnPreviewKeyDown(e);

			if (IsFindMode)
				return;
			
			if (e.Key == Key.Up)
			{
				e.Handled = true;
				InvokeKeyUp();
				return;
			}

			if (e.Key == Key.Down)
			{
				e.Handled = true;
				InvokeKeyDown();
				return;
			}

			if (e.Key == Key.Right)
			{
				e.Handled = true;
				InvokeRight();
				return;
			}

			if (e.Key == Key.Left)
			{
				e.Handled = true;
				InvokeLeft();
				return;
			}

			if (e.Key == Key.Home)
			{
				e.Handled = true;
				InvokeHome();
				return;
			}

			if (e.Key == Key.End)
			{
				e.Handled = true;
				InvokeEnd();
				return;
			}


			bool shiftKey = ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift);
			bool ctrlKey = ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
			bool altKey = ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt);

			if (ctrlKey && !shiftKey && !altKey && e.Key == Key.A)
			{
				//Ctrl+A
				e.Handled = true;
				InvokeControlA();
			}
		}

		/// <summary>
		/// Direction of the last extending keyboard move. Pressing the opposite arrow with Shift or
		/// Ctrl shrinks the selection by removing its last element instead of moving.
		/// </summary>
		private enum MultiTreeViewSelectedState { None, Up, Down }

		private MultiTreeViewSelectedState selectedState;

		/// <summary>
		/// Clears the selection without raising the event; callers raise it after adding the new
		/// node.
		/// </summary>
		private void UnselectAll()
		{
			if (multiSelectedItems.Count == 0)
				return;

			foreach (var node in multiSelectedItems)
			{
				node.IsMultiSelected = false;
			}
			multiSelectedItems.Clear();
		}

		/// <summary>
		/// Used when arrows are pressed with nothing selected. With no lastSelecteditem, or state
		/// None, it picks the first top-level item. Up picks the previous sibling of
		/// lastSelecteditem, or its parent at index 0; Down picks the next sibling, or the parent
		/// when it is the last child. Example: child 2 of 5 under P gives child 1 for Up and child
		/// 3 for Down.
		/// </summary>
		private void SelectFirstNode(MultiTreeViewSelectedState state)
		{
		    if (Items.Count == 0) return;

		    MultiTreeViewItem firstNode;
		    if (lastSelecteditem == null || state == MultiTreeViewSelectedState.None)
		    {
		        firstNode = (MultiTreeViewItem) Items[0];
		    }
		    else
		    {
		        var parent = lastSelecteditem.Parent as MultiTreeViewItem;
		        if (state == MultiTreeViewSelectedState.Up)
		        {
		            // A top-level lastSelecteditem has no MultiTreeViewItem parent, so the first
		            // top-level item is used.
		            if (parent == null)
		                firstNode = (MultiTreeViewItem) Items[0];
		            else
		            {
		                var index = parent.Items.IndexOf(lastSelecteditem);
		                firstNode = index == 0 ? parent : (MultiTreeViewItem) parent.Items[index - 1];
		            }
		        }
		        else
		        {
		            if (parent == null)
		                firstNode = (MultiTreeViewItem) Items[0];
                    else
		            {
	                    var index = parent.Items.IndexOf(lastSelecteditem);
	                    firstNode = index >= parent.Items.Count - 1 ? parent : (MultiTreeViewItem) parent.Items[index + 1];
		            }
                }
		    }

		    multiSelectedItems.Add(firstNode);
		    firstNode.IsMultiSelected = true;
		    lastSelecteditem = firstNode;
		    InvokeMultiSelectedItemChanged();
		}

		private void InvokeKeyUp()
		{
			if (multiSelectedItems.Count == 0)
			{
				SelectFirstNode(MultiTreeViewSelectedState.Up);
                selectedState = MultiTreeViewSelectedState.Up;
				return;
			}

			if (selectedState == MultiTreeViewSelectedState.Down)
			{
				// Reversing an extension: the last node is removed, and lastSelecteditem is set to
				// that removed node.
				if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					int index = multiSelectedItems.Count - 1;
					var oldNode = multiSelectedItems[index];
					oldNode.IsMultiSelected = false;
					lastSelecteditem = oldNode;
					multiSelectedItems.RemoveAt(index);
					InvokeMultiSelectedItemChanged();
					return;
				}
			}

			// Up from the anchor goes to the previous sibling, or to that sibling's last child if
			// it is expanded; only one level is descended. From a first child it goes to the
			// parent. Example: A (expanded: a1, a2), B; Up from B selects a2. A top-level anchor
			// returns with no event.
			var node = multiSelectedItems[multiSelectedItems.Count - 1];
            MultiTreeViewItem newNode = node.Parent as MultiTreeViewItem;
            if (newNode == null)
                return;

            var curIndex = newNode.Items.IndexOf(node);
			if (curIndex > 0)
			{
                newNode = (MultiTreeViewItem)newNode.Items[curIndex - 1];
                if (newNode.IsExpanded && newNode.Items.Count > 0)
				    newNode = (MultiTreeViewItem)newNode.Items[newNode.Items.Count - 1];
			}

			// Shift or Ctrl extends the selection. A target already selected is not added again,
			// but the event is still raised.
			if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				selectedState = MultiTreeViewSelectedState.Up;
                if (!multiSelectedItems.Contains(newNode))
				{
                    newNode.IsMultiSelected = true;
                    lastSelecteditem = newNode;
                    multiSelectedItems.Add(newNode);
                    ScrollTo(newNode);
                }
			}
			else
			{
				selectedState = MultiTreeViewSelectedState.None;
				UnselectAll();
				newNode.IsMultiSelected = true;
                lastSelecteditem = newNode;
                multiSelectedItems.Add(newNode);
                ScrollTo(newNode);
            }

			InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// Translates the node's top-left corner into control coordinates. Above the top, it
		/// scrolls up by the overshoot plus 3, e.g. Y = -10 scrolls by -13. When Y + 43 exceeds
		/// ActualHeight, it scrolls down by ActualHeight - Y, e.g. height 300 and Y 280 scroll by
		/// 20.
		/// </summary>
		private void ScrollTo(MultiTreeViewItem node)
		{
			if (scrollViewer == null)
				return;

			var point = node.TranslatePoint(new Point(0, 0), this);
			if (point.Y < 0)
			{
				//UP
				scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + (point.Y - 3));
			}
			else if (point.Y + 43 > ActualHeight)
			{ 
				//DN
				double d = Math.Abs(ActualHeight - point.Y);
				scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + d);
			}
		}

		/// <summary>
		/// Down from the anchor: to the first child if it is expanded with children, else to the
		/// next sibling, else to the parent's next sibling (one level up only). If the parent is
		/// also last, or the anchor is top-level, it returns with no event.
		/// </summary>
		private void InvokeKeyDown()
		{
			if (multiSelectedItems.Count == 0)
			{
				SelectFirstNode(MultiTreeViewSelectedState.Down);
                selectedState = MultiTreeViewSelectedState.Down;
				return;
			}

			if (selectedState == MultiTreeViewSelectedState.Up)
			{
				if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)  || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					int index = multiSelectedItems.Count - 1;
					var oldNode = multiSelectedItems[index];
					oldNode.IsMultiSelected = false;
					lastSelecteditem = oldNode;
					multiSelectedItems.RemoveAt(index);
					InvokeMultiSelectedItemChanged();
					return;
				}
			}

			var node = multiSelectedItems[multiSelectedItems.Count - 1];

		    MultiTreeViewItem newNode;

            if (node.IsExpanded && node.Items.Count > 0)
            {
                node = (MultiTreeViewItem)node.Items[0];
                newNode = node;
            }
            else
            {
                var par = node.Parent as MultiTreeViewItem;
                if (par == null)
                    return;

                var index = par.Items.IndexOf(node);
                if (index == par.Items.Count - 1)
                {
                    var par2 = par.Parent as MultiTreeViewItem;
                    if (par2 == null)
                        return;

                    index = par2.Items.IndexOf(par);
                    if (index == par2.Items.Count - 1)
                        return;

                    par = (MultiTreeViewItem)par2.Items[index + 1];
                    newNode = par;
                }
                else
                {
                    node = (MultiTreeViewItem)par.Items[index + 1];
                    newNode = node;
		        }
		    }

			if (newNode != null)
			{
				if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					selectedState = MultiTreeViewSelectedState.Down;
                    if (!multiSelectedItems.Contains(newNode))
					{
                        newNode.IsMultiSelected = true;
                        lastSelecteditem = newNode;
                        multiSelectedItems.Add(newNode);
                        ScrollTo(newNode);
                    }
				}
				else
				{
					selectedState = MultiTreeViewSelectedState.None;
					UnselectAll();
					newNode.IsMultiSelected = true;
                    lastSelecteditem = newNode;
                    multiSelectedItems.Add(newNode);
                    ScrollTo(newNode);
                }
			}

			InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// Expands a collapsed anchor that has children. Otherwise it acts as Down, which enters an
		/// expanded node's first child.
		/// </summary>
		private void InvokeRight()
		{
			if (multiSelectedItems.Count == 0)
				return;

			var node = multiSelectedItems[multiSelectedItems.Count - 1];

            if (!node.IsExpanded && node.Items.Count > 0)
			{
				node.IsExpanded = true;
				return;
			}
			
			InvokeKeyDown();
		}

		/// <summary>
		/// Collapses an expanded anchor; without Shift or Ctrl it also makes that node the only
		/// selection. Otherwise it collapses and selects the expanded parent. With no such parent
		/// it acts as Up.
		/// </summary>
		private void InvokeLeft()
		{
			if (multiSelectedItems.Count == 0)
				return;

			var node = multiSelectedItems[multiSelectedItems.Count - 1];
			if (node.IsExpanded && node.Items.Count > 0)
			{
				node.IsExpanded = false;

				if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
				{
					foreach (var n in multiSelectedItems)
					{
						n.IsMultiSelected = false;
					}
					multiSelectedItems.Clear();
					node.IsMultiSelected = true;
                    multiSelectedItems.Add(node);
                    InvokeMultiSelectedItemChanged();
				}
			}
			else
			{
				var parNode = node.Parent as MultiTreeViewItem;
				if (parNode != null && parNode.IsExpanded && parNode.Items.Count > 0)
				{
					parNode.IsExpanded = false;

					if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
					{
						foreach (var n in multiSelectedItems)
						{
							n.IsMultiSelected = false;
						}
						multiSelectedItems.Clear();
						parNode.IsMultiSelected = true;
                        multiSelectedItems.Add(parNode);
                        InvokeMultiSelectedItemChanged();
					}
				}
				else
					InvokeKeyUp();
			}
		}

		/// <summary>
		/// With an empty tree it only scrolls. Shift with a selection extends from the anchor up to
		/// the top; otherwise the first top-level item becomes the only selection. The view then
		/// scrolls to the top, and the event is always raised.
		/// </summary>
		private void InvokeHome()
		{
		    if (Items.Count == 0)
		    {
		        if (scrollViewer != null)
		            scrollViewer.ScrollToHome();
		        return;
            }

			if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && multiSelectedItems.Count > 0)
			{
				selectedState = MultiTreeViewSelectedState.Up;
				SelectAllAboveSet(multiSelectedItems[multiSelectedItems.Count - 1]);
			}
			else
			{
				selectedState = MultiTreeViewSelectedState.None;

			    foreach (var node in multiSelectedItems)
			    {
			        node.IsMultiSelected = false;
			    }
			    multiSelectedItems.Clear();
			    MultiTreeViewItem node2 = (MultiTreeViewItem)Items[0];
			    node2.IsMultiSelected = true;
			    lastSelecteditem = node2;
			    multiSelectedItems.Add(node2);
			}

			if (scrollViewer != null)
				scrollViewer.ScrollToHome();

			InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// With an empty tree it returns with no event. With an empty selection it selects the last
		/// visible node and scrolls to it. Shift extends down to the end; otherwise it collapses
		/// the selection to the last visible node and scrolls to the end.
		/// </summary>
		private void InvokeEnd()
		{
		    if (Items.Count <= 0) return;

		    // With nothing selected, End selects the last visible descendant of the last
		    // top-level node.
		    if (multiSelectedItems.Count == 0)
		    {
		        foreach (var node in multiSelectedItems)
		        {
		            node.IsMultiSelected = false;
		        }
		        multiSelectedItems.Clear();

		        var node2 = (MultiTreeViewItem) Items[Items.Count - 1];
		        node2 = FindLastNode(node2);
		        node2.IsMultiSelected = true;
		        lastSelecteditem = node2;
		        multiSelectedItems.Add(node2);
		        ScrollTo(node2);
		    }
		    else
		    {
		        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
		        {
		            selectedState = MultiTreeViewSelectedState.Down;
		            SelectAllBelowSet(multiSelectedItems[multiSelectedItems.Count - 1]);
		        }
		        else
		        {
		            selectedState = MultiTreeViewSelectedState.None;

		            foreach (var node in multiSelectedItems)
		            {
		                node.IsMultiSelected = false;
		            }
		            multiSelectedItems.Clear();

		            if (Items.Count > 0)
		            {
		                var node2 = FindLastNode((MultiTreeViewItem) Items[Items.Count - 1]);
		                multiSelectedItems.Add(node2);
		                node2.IsMultiSelected = true;
                        lastSelecteditem = node2;
		            }
		        }

		        if (scrollViewer != null)
		            scrollViewer.ScrollToEnd();
            }

			InvokeMultiSelectedItemChanged();
		}

		/// <summary>
		/// Follows last children through expanded branches only. Example: expanded P whose last
		/// child Q is collapsed gives Q.
		/// </summary>
		private MultiTreeViewItem FindLastNode(MultiTreeViewItem node)
		{
			if (node.IsExpanded && node.Items.Count > 0)
				return FindLastNode((MultiTreeViewItem)node.Items[node.Items.Count - 1]);

			return node;
		}

		/// <summary>
		/// Walks visible nodes in display order. After startNode is reached, it appends each later
		/// node not yet selected; startNode itself is not added again. The walk runs to the end,
		/// and lastSelecteditem ends on the bottommost node added.
		/// </summary>
		private void SelectAllBelowSet(MultiTreeViewItem startNode)
		{
            bool findFirstNode = false;
            foreach (MultiTreeViewItem node in Items)
            {
                if (findFirstNode)
                {
                    if (!multiSelectedItems.Contains(node))
                    {
                        multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        lastSelecteditem = node;
                    }
                }
                else if (node == startNode)
                    findFirstNode = true;

                if (node.IsExpanded && node.Items.Count > 0)
                    SelectAllBelowSet(startNode, node.Items, ref findFirstNode);
            }
		}

		/// <summary>
		/// The flag is shared by ref, so finding startNode in a nested branch switches on selection
		/// for everything after it at all levels.
		/// </summary>
		private void SelectAllBelowSet(MultiTreeViewItem startNode, System.Windows.Controls.ItemCollection nodes, ref bool isFirstFind)
		{
            foreach (MultiTreeViewItem node in nodes)
            {
                if (isFirstFind)
                {
                    if (!multiSelectedItems.Contains(node))
                    {
                        multiSelectedItems.Add(node);
                        node.IsMultiSelected = true;
                        lastSelecteditem = node;
                    }
                }
                else if (node == startNode)
                    isFirstFind = true;

                if (node.IsExpanded && node.Items.Count > 0)
					SelectAllBelowSet(startNode, node.Items, ref isFirstFind);
			}
		}

		/// <summary>
		/// Every insert uses the same index, the original count, so new nodes follow the old ones
		/// in reverse display order and the topmost ends up last, as the anchor. Example: [S] with
		/// visible order A, B, S gives [S, A], then [S, B, A]; lastSelecteditem ends on B.
		/// </summary>
		private void SelectAllAboveSet(MultiTreeViewItem startNode)
		{
			//Home -> startNode
			int index = multiSelectedItems.Count;
			foreach (MultiTreeViewItem node in Items)
			{
				if (node == startNode)
					return;

				if (!multiSelectedItems.Contains(node))
				{
					multiSelectedItems.Insert(index, node);
					node.IsMultiSelected = true;
                    lastSelecteditem = node;
                }

                if (node.IsExpanded && node.Items.Count > 0)
				{
					bool res = SelectAllAboveSet(startNode, node.Items, index);
					if (res)
						return;
				}
			}
		}

		/// <summary>
		/// Returns true when startNode is reached, so the callers stop before reaching later nodes.
		/// </summary>
		private bool SelectAllAboveSet(MultiTreeViewItem startNode, System.Windows.Controls.ItemCollection nodes, int index)
		{
			foreach (MultiTreeViewItem node in nodes)
			{
				if (node == startNode)
					return true;

				if (!multiSelectedItems.Contains(node))
				{
					multiSelectedItems.Insert(index, node);
					node.IsMultiSelected = true;
                    lastSelecteditem = node;
                }

				if (node.IsExpanded && node.Items.Count > 0)
				{
					bool res = SelectAllAboveSet(startNode, node.Items, index);
					if (res)
						return true;
				}
			}

			return false;
		}

		#endregion

		#region StartMultiDragDrop
		public static readonly RoutedEvent StartMultiDragDropEvent = EventManager.RegisterRoutedEvent("StartMultiDragDrop", RoutingStrategy.Bubble, typeof(StartMultiDragDropRoutedEventHandler), typeof(MultiTreeView));

		public delegate void StartMultiDragDropRoutedEventHandler(object sender, StartMultiDragDropRoutedEventArgs e);

		public event StartMultiDragDropRoutedEventHandler StartMultiDragDrop
		{
			add
			{
				this.AddHandler(StartMultiDragDropEvent, value);
			}
			remove
			{
				this.RemoveHandler(StartMultiDragDropEvent, value);
			}
		}

		/// <summary>
		/// Pos is the mouse position in tree coordinates minus its position within the dragged
		/// node, that is, the node's origin in the tree. Example: (50, 120) in the tree and (10, 8)
		/// in the node give (40, 112). Nodes is a copy of the selection taken at drag start.
		/// </summary>
		public class StartMultiDragDropRoutedEventArgs : RoutedEventArgs
		{
			public MultiTreeViewItem DragNode;
			public Point Pos;
			public List<MultiTreeViewItem> Nodes;
			
			public StartMultiDragDropRoutedEventArgs(RoutedEvent routedEvent, MultiTreeViewItem dragNode, Point dragNodePos, Point pos, List<MultiTreeViewItem> nodes) : base(routedEvent)
			{
				DragNode = dragNode;
				Pos = pos;
				Nodes = nodes;

				Pos.X -= dragNodePos.X;
				Pos.Y -= dragNodePos.Y;
			}
		}

		/// <summary>
		/// Counts moves made with the left button held over a selected node. The drag starts on the
		/// move that brings it to 5. It resets on button down or up, on release, and when the
		/// cursor leaves the selected nodes.
		/// </summary>
		private int previewMouseMoveStep;
        protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
        {
			base.OnPreviewMouseMove(e);
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				if (multiSelectedItems.Count == 0)
				{
					previewMouseMoveStep = 0;
					return;
				}

				var pos = e.GetPosition(this);
				// Moves within 22 units of the right edge are ignored and leave the count
				// unchanged.
				if (pos.X > ActualWidth - 22)
					return;

				MultiTreeViewItem dragNode = null;
				foreach (MultiTreeViewItem n in multiSelectedItems)
				{
					var pos2 = e.GetPosition(n);
					if (pos2.X >= 0 && pos2.Y >= 0 && pos2.X < n.ActualWidth && pos2.Y < n.ActualHeight)
					{
						dragNode = n;
						this.previewMouseMoveStep++;
						break;
					}
				}

				// Off every selected node, the count resets and the pending click is dropped, so
				// button-up will not change the selection.
				if (dragNode == null)
				{
					previewMouseMoveStep = 0;
					lastNodeDown = null;
					skupUp = true;
					return;
				}

				if (previewMouseMoveStep < 5)
					return;

                var newNodes = new List<MultiTreeViewItem>(multiSelectedItems);

				StartMultiDragDropRoutedEventArgs args = new StartMultiDragDropRoutedEventArgs(StartMultiDragDropEvent, dragNode, e.GetPosition(dragNode), e.GetPosition(this), newNodes);
				
				// State is reset before raising, so the later button-up does not act as a click on
				// the pressed node.
				previewMouseMoveStep = 0;
				lastNodeDown = null;
				skupUp = true;

                this.RaiseEvent(args);

				// After the handlers return, the selection is rebuilt from the copy taken before
				// raising, replacing any change the handlers made, and the event is raised.
				foreach (var n in multiSelectedItems)
				{
					n.IsMultiSelected = false;
				}
				multiSelectedItems.Clear();

				foreach (var n in newNodes)
				{
					n.IsMultiSelected = true;
					multiSelectedItems.Add(n);
				}
				InvokeMultiSelectedItemChanged();

				return;
			}
			previewMouseMoveStep = 0;
		}
		#endregion
		
        #region ShowAttachedInfo
        /// <summary>
        /// A plain CLR event, not routed. It is raised only through InvokeShowAttachedInfo, which
        /// does nothing when there are no subscribers.
        /// </summary>
        public delegate void ShowAttachedInfoHandler(object sender, ShowAttachedInfoEventArgs e);
        public event ShowAttachedInfoHandler ShowAttachedInfo;

        internal void InvokeShowAttachedInfo(MultiTreeViewItem node, Button button)
        {
            ShowAttachedInfo?.Invoke(this, new ShowAttachedInfoEventArgs(node, button));
        }

        public class ShowAttachedInfoEventArgs : EventArgs
        {
            public MultiTreeViewItem Node;
            public Button Button;

            public ShowAttachedInfoEventArgs(MultiTreeViewItem node, Button button)
            {
                Node = node;
                Button = button;
            }
        }
        #endregion

    }
	#endregion
}
