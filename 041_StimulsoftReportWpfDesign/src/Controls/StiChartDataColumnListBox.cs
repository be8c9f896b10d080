/*
 * A designer list box holding chart data-column items that the user reorders, deletes and fills by
 * drag and drop, reporting each change through events for the owner to apply. Items arrive through
 * AddItem or InsertItem, which wire the close-button handler and link each item back to this list.
 * Mouse handlers record a press point, start a drag once the pointer leaves the dead zone, and
 * move the selection to the item under the pointer while dragging. OnDrop either hands a drop from
 * the dictionary to the owner or relocates a dragged item.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Helpers;
using StiDragDropColumnHelper = Stimulsoft.Report.WpfDesign.Helpers.StiDragDropColumnHelper;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiChartDataColumnListBox : StiDynamicColumnListBox
    {
        #region Delegates

        /// <summary>
        /// Shape of DragEventArgs.GetPosition, so GetItemAt can ask for the pointer position
        /// relative to each item in turn.
        /// </summary>
        public delegate Point GetPositionDelegate(IInputElement relativeTo);

        #endregion

        #region Fields

        /// <summary>
        /// Position of the last mouse press relative to this control; the drag dead zone is centred
        /// on it.
        /// </summary>
        private Point dragOrigin;

        /// <summary>
        /// Set when a drag starts and cleared on mouse up, drop or drag leave; it stops mouse moves
        /// from starting another DoDragDrop while one is running.
        /// </summary>
        private bool isDragging;

        #endregion

        #region Properties

        /// <summary>
        /// Copied onto every item added or inserted, so changing it affects only items added
        /// afterwards.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowImage { get; set; } = true;

        /// <summary>
        /// When false, a drop replaces the whole content with the single dropped item instead of
        /// inserting it at the target position.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowMultipleElements { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiWpfDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCurrentlySelected { get; internal set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiChartItem SelectedChartItem
        {
            // Yields null for no selection (-1), for an out-of-range index, or when the entry is
            // not a StiChartItem.
            get
            {
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count)
                    return null;

                return Items[SelectedIndex] as StiChartItem;
            }
            set
            {
                // IndexOf returns -1 for an item not in this list, so assigning a foreign item
                // clears the selection, as does null.
                SelectedIndex = value != null ? Items.IndexOf(value) : -1;
            }
        }

        private int currentSelectedIndex = -1;

        #endregion

        public void Localize()
        {
            // Hint text shown while the list is empty; OnItemsChanged toggles its visibility.
            DragDropText = Loc.Get("Dashboard", "DragDropDataFromDictionary");
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            this.currentSelectedIndex = this.SelectedIndex;

            StiChartItem item = SelectedChartItem;

            // Owners are notified only when the new selection is a chart item, not when the
            // selection is cleared.
            if (item != null)
            {
                ElementsSelectedChanged?.Invoke(this, e);
            }

            ApplyCurrentlySelected();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Each handled key is marked Handled so the base ListBox does not also move the
            // selection; Delete removes the selected item, and Shift+Up or Shift+Down moves it one
            // place.
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteItem();
            }

            if ((e.Key == Key.Up) && ((Keyboard.Modifiers & ModifierKeys.Shift) > 0))
            {
                e.Handled = true;
                MoveItemUp();
            }

            if ((e.Key == Key.Down) && ((Keyboard.Modifiers & ModifierKeys.Shift) > 0))
            {
                e.Handled = true;
                MoveItemDown();
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            ApplyCurrentlySelected();
        }

        private void ApplyCurrentlySelected()
        {
            // Only ever sets the flag to true; both selection changes and focus route here.
            IsCurrentlySelected = true;
        }

        private void Item_ButtonCloseClick(object sender, System.EventArgs e)
        {
            StiChartItem item = (StiChartItem)sender;

            // The replacement selection must be found before removal, because NextItem and
            // PrevItem look the item up in this list and return null once it is gone; the next
            // neighbour is preferred over the previous one.
            BeginInit();
            StiChartItem itemSelect = null;
            if (SelectedChartItem == item)
            {
                if (item.NextItem != null)
                {
                    itemSelect = item.NextItem;
                }
                else if (item.PrevItem != null)
                {
                    itemSelect = item.PrevItem;
                }
            }

            SelectedChartItem = itemSelect;

            Items.Remove(item);
            EndInit();

            // The deletion event carries the removed item's data column name so the owner can drop
            // the matching column.
            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(item?.Meter?.DataColumn));
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Taken in the preview pass so the origin is set before the base list box handles the
            // press.
            dragOrigin = e.GetPosition(this);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            Focus();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Clears the drag flags in case a drag ended without a drop on this control.
            IsDragOverFromDictionary = false;
            isDragging = false;
        }

        private bool IsOutsideDragZone(Point location)
        {
            int w = System.Windows.Forms.SystemInformation.DragSize.Width;
            int h = System.Windows.Forms.SystemInformation.DragSize.Height;

            // Rectangle of the system drag size centred on the press point, using integer halves.
            // With a 4x4 drag size and origin (100,50) it spans 98..102 by 48..52; a move to
            // (102,50) stays inside, and a move to (103,50) starts the drag.
            var dragRect = new Rect(dragOrigin.X - w / 2, dragOrigin.Y - h / 2, w, h);
            return !dragRect.Contains(location);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (AllowDragItems && !isDragging && (e.LeftButton == MouseButtonState.Pressed) && IsOutsideDragZone(e.GetPosition(this)))
            {
                if (SelectedItem != null)
                {
                    isDragging = true;

                    // Passes the selected item itself as the drag data, which OnDragEnter and
                    // OnDrop read back by the StiChartItem type; DoDragDrop returns only when the
                    // drag ends.
                    DragDrop.DoDragDrop(this, SelectedItem, DragDropEffects.Move);
                }
            }
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            if (Designer == null)
                return;

            isDragging = false;
            IsDragOverFromDictionary = false;

            // A drop that came from the dictionary panel is not applied here; the owner handles it
            // through ElementsDragDrop.
            bool isFromDictionaryControl = StiWpfDesignerDragDrop.DragDropSender != null && StiWpfDesignerDragDrop.DragDropSender is IStiWpfDictionaryControl;

            if (isFromDictionaryControl && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer))
            {
                ElementsDragDrop?.Invoke(this, System.EventArgs.Empty);
                return;
            }

            var item = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;

            if (item != null)
            {
                // The target is whatever item OnDragOver last selected under the pointer.
                var itemTarget = SelectedChartItem;

                if (item != itemTarget)
                {
                    BeginInit();

                    // Target position is taken before any removal below.
                    int index = itemTarget != null ? Items.IndexOf(itemTarget) : -1;

                    var list = item.List;
                    // Without Ctrl the item is taken out of its source list (a move); with Ctrl it
                    // stays there and a clone is added (a copy).
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                    {
                        list.Items.Remove(item);
                    }
                    // A fresh item is added so the new entry has its own container and
                    // close-button wiring in this list.
                    var itemNew = item.CloneItem();

                    if (this.AllowMultipleElements && index != -1)
                    {
                        InsertItem(index, itemNew);
                    }
                    else
                    {
                        Items.Clear();
                        AddItem(itemNew);
                    }

                    // Only items coming from another list are announced through
                    // ElementsConverting, with the new item as the sender.
                    if (list != this)
                    {
                        ElementsConverting?.Invoke(itemNew, e);
                    }

                    SelectedChartItem = itemNew;
                    EndInit();

                    ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (Designer == null)
                return;

            // Dictionary drags are recognised by data of the dictionary control type together with
            // the helper's check of what the designer is dragging.
            object obj1 = e.Data.GetData(typeof(IStiWpfDictionaryControl));
            
            if (obj1 != null && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer))
            {
                e.Effects = DragDropEffects.Move;
                ElementsDragEnter?.Invoke(this, System.EventArgs.Empty);
                IsDragOverFromDictionary = true;
                return;
            }

            var item = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;

            // An item from another list gets the same treatment as a dictionary drag, including
            // ElementsDragEnter; an item from this list is accepted silently as a reorder.
            if (item != null && item.List != this)
            {
                e.Effects = DragDropEffects.Move;
                ElementsDragEnter?.Invoke(this, System.EventArgs.Empty);
                IsDragOverFromDictionary = true;
                return;
            }

            var item2 = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;

            if (item2 != null)
            {
                e.Effects = DragDropEffects.Move;
                return;
            }

            // Any other data is refused.
            e.Effects = DragDropEffects.None;
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);

            isDragging = false;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            var item = GetItemAt(e.GetPosition);

            // Moving the selection with the pointer gives OnDrop its insertion target; over empty
            // space this becomes null.
            SelectedChartItem = item;  
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            DragDropTextVisibility = (Items.Count == 0).ToVisibility();
        }

        public void DeleteItem()
        {
            if (SelectedChartItem == null)
                return;

            BeginInit();
            var dataColumnFullName = SelectedChartItem?.Meter?.DataColumn;

            StiChartItem itemSelect = null;
            // The neighbour to select is found before removal, for the same reason as in
            // Item_ButtonCloseClick.
            if (SelectedChartItem.NextItem != null)
            {
                itemSelect = SelectedChartItem.NextItem;
            }
            else if (SelectedChartItem.PrevItem != null)
            {
                itemSelect = SelectedChartItem.PrevItem;
            }

            Items.Remove(SelectedChartItem);

            SelectedChartItem = itemSelect;
            EndInit();

            // The column name is read before removal, so the deletion event can still report it.
            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(dataColumnFullName));
        }

        public void Clear()
        {
            // Does nothing while no item is selected, whatever the list holds.
            if (SelectedChartItem == null)
                return;

            BeginInit();
            Items.Clear();
            EndInit();

            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateClearingAllArgs());
        }

        public void MoveItemUp()
        {
            try
            {
                BeginInit();

                // Example: a selected item at index 2 is removed and reinserted at 1; at index 0,
                // or with no selection (-1), nothing moves.
                int index = Items.IndexOf(SelectedChartItem);

                if (index > 0)
                {
                    StiChartItem obj = SelectedChartItem;

                    Items.Remove(obj);
                    InsertItem(index - 1, obj);

                    // Removal drops the selection, so the moved item is selected again.
                    SelectedChartItem = obj;
                }

                EndInit();

                // Raised whether or not an item moved.
                ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());
            }
            catch
            {
            }
        }

        public void MoveItemDown()
        {
            try
            {
                BeginInit();

                int index = Items.IndexOf(SelectedChartItem);

                // The upper bound keeps the last item in place; for example, with three items only
                // indexes 0 and 1 can move down.
                if (index >= 0 && index < Items.Count - 1)
                {
                    StiChartItem obj = SelectedChartItem;

                    Items.Remove(obj);
                    InsertItem(index + 1, obj);

                    SelectedChartItem = obj;
                }

                EndInit();

                ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());
            }
            catch
            {
            }
        }

        public StiChartItem GetItemAt(GetPositionDelegate getPosition)
        {
            foreach (StiChartItem item in this.Items)
            {
                // Positions are relative to each item's top-left, and only a band 32 units high
                // across the item's width counts. A pointer at (10,20) relative to an item hits
                // it, while (10,40) does not; the first item hit wins.
                var pos = getPosition(item);
                var priceRect = new System.Windows.Rect(0, 0, item.ActualWidth, 32);
                var isPriceRect = priceRect.Contains(pos);

                if (isPriceRect)
                    return item;
            }

            return null;
        }

        public List<StiChartItem> ToItems()
        {
            // Throws if any entry is not a StiChartItem.
            return Items.Cast<StiChartItem>().ToList();
        }

        public void SetSelectedItem(string text, Stimulsoft.Report.Dictionary.StiDataColumn dataColumn)
        {
            if (SelectedChartItem == null)
                return;

            SelectedChartItem.Text = text;
            // Stores the column as "DataSourceName.ColumnName"; for example, source Orders and
            // column Price give "Orders.Price".
            SelectedChartItem.Meter.DataColumn = dataColumn.DataSource.Name + "." + dataColumn.Name;
        }

        public StiChartItem FirstItem()
        {
            return Items.Cast<StiChartItem>().FirstOrDefault();
        }

        public StiChartItem LastItem()
        {
            return Items.Cast<StiChartItem>().LastOrDefault();
        }

        public void InsertItem(int index, StiChartItem item)
        {
            item.AllowImage = AllowImage;
            item.List = this;
            // Removing before adding leaves exactly one subscription, even for an item that was
            // already wired once.
            item.ButtonCloseClick -= Item_ButtonCloseClick;
            item.ButtonCloseClick += Item_ButtonCloseClick;

            Items.Insert(index, item);
        }

        public void AddItems(IEnumerable<StiDataColumnMeter> meters, StiMeterItemImage image = StiMeterItemImage.Default)
        {
            if (meters == null)
                return;

            foreach (StiDataColumnMeter meter in meters)
            {
                AddItem(meter, image);
            }
        }

        public StiChartItem AddItem(StiDataColumnMeter meter, StiMeterItemImage? image = null)
        {
            if (meter == null)
                return null;

            // The meter's data column string doubles as the visible text.
            var item = new StiChartItem(meter.DataColumn, meter, image)
            {
                AllowImage = AllowImage
            };

            AddItem(item);

            return item;
        }

        public bool ItemsEqualTo(StiDataColumnMeter meter)
        {
            return ItemsEqualTo(new List<StiDataColumnMeter> { meter });
        }

        public bool ItemsEqualTo(IEnumerable<StiDataColumnMeter> meters)
        {
            // Order-sensitive reference comparison against the meters of the items; a count
            // mismatch fails at once.
            var itemsInfo = meters.ToList();
            if (itemsInfo == null || itemsInfo.Count != Items.Count)
                return false;

            for (int i = 0; i < Items.Count; i++)
            {
                if ((Items[i] as StiChartItem).Meter != itemsInfo[i])
                    return false;
            }

            return true;
        }

        public void AddItem(StiChartItem item)
        {
            item.AllowImage = AllowImage;
            item.List = this;
            item.ButtonCloseClick += Item_ButtonCloseClick;

            Items.Add(item);
        }

        public void SelectFirstItem()
        {
            SelectedChartItem = FirstItem();
        }

        #region Events
        public event System.EventHandler ElementsConverting;

        public event StiElementChangedEventHandler ElementsChanged;

        public event System.EventHandler ElementsDragEnter;

        public event System.EventHandler ElementsDragDrop;

        public event System.EventHandler ElementsSelectedChanged;
        #endregion

        #region Constructors
        public StiChartDataColumnListBox()
        {
            // Drops are accepted at all times, both from the dictionary and from other lists.
            AllowDrop = true;
        }
        #endregion
    }
}
