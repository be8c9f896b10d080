/*
 * A designer list box of drill-down parameters that the user reorders with Shift+arrow keys or by
 * dragging, and edits with Delete. A drag wraps the selected parameter in a private type, so only
 * a drag started here can be accepted. Dragging over an item selects it as the drop target, and
 * OnDrop moves the dragged parameter to that item's position.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiDrillDownParametersListBox : StiListBoxInternal
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each parameter is shown in a StiDrillDownParametersListBoxItem tied to this list.
            return new StiDrillDownParametersListBoxItem(this);
        }

        /// <summary>
        /// Wrapper type for drag data; since it is private, data from other sources cannot match it
        /// in OnDragEnter or OnDrop.
        /// </summary>
        private class StiDraggableItem
        {
            public StiDrillDownParameter Parameter { get; set; }

            public StiDraggableItem(StiDrillDownParameter parameter)
            {
                Parameter = parameter;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            if ((e.Key == Key.Up) && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) > 0)
            {
                e.Handled = true;
                MoveItemUp();
            }

            if ((e.Key == Key.Down) && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) > 0)
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        private bool isDragging;

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            isDragging = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed && AllowDragItems && SelectedItem is StiDrillDownParameter && !isDragging)
            {
                isDragging = true;
                // Drops are enabled only for the length of the blocking DoDragDrop call, so the
                // list takes only drops from its own drag.
                AllowDrop = true;
                DragDrop.DoDragDrop(this, new StiDraggableItem(SelectedItem as StiDrillDownParameter), DragDropEffects.Move);
                AllowDrop = false;
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var item = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var dataColumn = item?.Parameter;

            if (dataColumn != null)
            {
                e.Effects = DragDropEffects.Move;
                return;
            }

            e.Effects = DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // The original source is a visual inside the item container, and its parent is checked
            // for being that container; when it is, its parameter becomes the selection and so the
            // drop target.
            var target = VisualTreeHelper.GetParent(e.OriginalSource as DependencyObject) as StiDrillDownParametersListBoxItem;
            if (target != null)
            {
                SelectedItem = target.DataContext as StiDrillDownParameter;
            }
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            isDragging = false;

            var item = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var dataColumn = item?.Parameter;

            if (dataColumn != null)
            {
                var itemTarget = this.SelectedItem as StiDrillDownParameter;

                if (dataColumn != itemTarget)
                {
                    BeginInit();

                    // The target index is read before removal, and the dragged parameter is
                    // reinserted there.
                    int index = itemTarget != null ? Items.IndexOf(itemTarget) : -1;
                    Items.Remove(dataColumn);

                    if (index != -1)
                    {
                        Items.Insert(index, dataColumn);
                    }

                    SelectedItem = dataColumn;

                    EndInit();
                }
            }
        }

        public override void DeleteItem(StiListBoxItemInternal item)
        {
            if (!(item.DataContext is StiDrillDownParameter itemData))
                return;

            BeginInit();

            int ind = Items.IndexOf(itemData);

            Items.Remove(itemData);

            // If the removed item was last, the new last item is selected; otherwise the selection
            // goes to the first item.
            if (Items.Count > 0)
            {
                if (ind >= Items.Count)
                {
                    SelectedIndex = Items.Count - 1;
                }
                else
                {
                    SelectedIndex = 0;
                }
            }

            EndInit();
        }

        public void DeleteItem()
        {
            if (SelectedItem is StiDrillDownParameter)
            {
                BeginInit();

                // The index is saved before removal so the item that moves into that slot gets
                // selected. Example: with three items, deleting index 2 leaves two and selects
                // index 1, and deleting index 0 selects the former item 1.
                int index = SelectedIndex;

                Items.Remove(SelectedItem);

                if (Items.Count > 0)
                {
                    if (index >= Items.Count)
                    {
                        SelectedIndex = Items.Count - 1;
                    }
                    else
                    {
                        SelectedIndex = index;
                    }
                }

                EndInit();
            }
        }

        public void MoveItemUp()
        {
            if (SelectedItem is StiDrillDownParameter)
            {
                try
                {
                    BeginInit();

                    int index = Items.IndexOf(SelectedItem);

                    // An item at index 0 stays put; otherwise it is removed, reinserted one place
                    // up and selected again.
                    if (index > 0)
                    {
                        object obj = SelectedItem;

                        Items.Remove(obj);
                        Items.Insert(index - 1, obj);

                        SelectedItem = obj;
                    }

                    EndInit();
                }
                catch
                {
                }
            }
        }

        public void MoveItemDown()
        {
            if (SelectedItem is StiDrillDownParameter)
            {
                try
                {
                    BeginInit();

                    int index = Items.IndexOf(SelectedItem);

                    // The last item stays put; otherwise it is removed, reinserted one place down
                    // and reselected.
                    if (index < Items.Count - 1)
                    {
                        object obj = SelectedItem;

                        Items.Remove(obj);
                        Items.Insert(index + 1, obj);

                        SelectedItem = obj;
                    }

                    EndInit();
                }
                catch
                {
                }
            }
        }

        #region Properties
        /// <summary>
        /// Turning it off stops OnMouseMove from starting drags; keyboard reordering is unaffected.
        /// </summary>
        public bool AllowDragItems { get; set; } = true;
        #endregion
    }
}
