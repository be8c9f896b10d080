/*
 * Supplies themed WPF list boxes and list box items, each of which reports a fixed identifier
 * through GetV3ID and calls StiWpfV3ThemeHelper.LoadControlTheme in its constructor, some then
 * taking a named Style from the returned dictionary. The list boxes override
 * GetContainerForItemOverride so that data items are wrapped in the matching item class. Items
 * look up named buttons in their templates in OnApplyTemplate and turn clicks into plain events,
 * which a parent list may re-raise or act on. StiListBox adds drag reordering: InitDragDrop must
 * first be called for each item, then a press, a move past a small threshold, DragOver and Drop
 * move the item within Items.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    #region StiCategoryListBoxItem
    /// <summary>
    /// A ComboBoxItem-based item whose only behavior is loading its theme in the constructor and
    /// reporting its identifier.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiCategoryListBoxItem : ComboBoxItem, IStiWpfV3Control
    {
        #region Methods
        /// <summary>
        /// Implements IStiWpfV3Control by returning a constant identifier, the same pattern every
        /// control here follows.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiCategoryListBoxItem;
        }
        #endregion

        #region Constructor
        public StiCategoryListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiChartermapListBox
    /// <summary>
    /// Represents ListBox control.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiChartermapListBox : ListBox, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiChartermapListBox;
        }
        #endregion

        #region Methods
        /// <summary>
        /// ItemsControl calls this only for items that are not already their own container, so
        /// plain data items end up inside StiChartermapListBoxItem instances.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiChartermapListBoxItem();
        }
        #endregion

        #region Constructor
        public StiChartermapListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiChartermapListBoxItem
    /// <summary>
    /// Represents ListBoxItem control.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiChartermapListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiChartermapListBoxItem;
        }
        #endregion

        #region Constructor
        public StiChartermapListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // These are local values set after the theme is loaded, so they take precedence over
            // any style setters for the same properties. Content is centered inside the item,
            // while the item itself is anchored top-left instead of stretching across the panel.
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }
        #endregion
    }
    #endregion

    #region StiDashboardDataListBox
    [DesignTimeVisible(false)]
    public sealed class StiDashboardDataListBox : ListBox, IStiWpfV3Control
    {
        #region Properties
        /// <summary>
        /// Nothing in this class reads or writes this flag; it exists for outside code and for
        /// bindings or triggers in the template.
        /// </summary>
        public bool IsDragActive
        {
            get
            {
                return (bool)GetValue(IsDragActiveProperty);
            }
            set
            {
                SetValue(IsDragActiveProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsDragActiveProperty = DependencyProperty.Register("IsDragActive", typeof(bool),
            typeof(StiDashboardDataListBox), new FrameworkPropertyMetadata(false));
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDashboardDataListBox;
        }
        #endregion

        #region Constructor
        public StiDashboardDataListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiDashboardDataListBoxItem
    [DesignTimeVisible(false)]
    public sealed class StiDashboardDataListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// Raised with this item as sender when the template's PART_DeleteButton is clicked.
        /// </summary>
        public event EventHandler DeleteClick;
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDashboardDataListBoxItem;
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no Button named PART_DeleteButton, no handler is attached and
            // DeleteClick never fires. Each template application hooks the button found in that
            // template.
            var deleteButton = GetTemplateChild("PART_DeleteButton") as Button;
            if (deleteButton != null)
                deleteButton.Click += OnDeleteClick;
        }

        void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Button.Click bubbles, so marking it handled keeps ancestors from reacting to the
            // same click before the item-level event is raised.
            e.Handled = true;
            DeleteClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Constructor
        public StiDashboardDataListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiDynamicColumnListBox
    [DesignTimeVisible(false)]
    public class StiDynamicColumnListBox : ListBox, IStiWpfV3Control
    {
        #region Properties
        #region SeparatorSize
        public double SeparatorSize
        {
            get
            {
                return (double)this.GetValue(SeparatorSizeProperty);
            }
            set
            {
                this.SetValue(SeparatorSizeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 1.0; the class never reads it, so it only affects the visuals through the
        /// style.
        /// </summary>
        public static readonly DependencyProperty SeparatorSizeProperty =
            DependencyProperty.Register("SeparatorSize", typeof(double), typeof(StiDynamicColumnListBox), new PropertyMetadata(1d));
        #endregion

        #region IsDragOverFromDictionary
        public bool IsDragOverFromDictionary
        {
            get
            {
                return (bool)this.GetValue(IsDragOverFromDictionaryProperty);
            }
            set
            {
                this.SetValue(IsDragOverFromDictionaryProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so it defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsDragOverFromDictionaryProperty =
            DependencyProperty.Register("IsDragOverFromDictionary", typeof(bool), typeof(StiDynamicColumnListBox));
        #endregion

        #region DragDropText
        public string DragDropText
        {
            get
            {
                return (string)this.GetValue(DragDropTextProperty);
            }
            set
            {
                this.SetValue(DragDropTextProperty, value);
            }
        }

        /// <summary>
        /// No default metadata, so the text starts out null.
        /// </summary>
        public static readonly DependencyProperty DragDropTextProperty =
            DependencyProperty.Register("DragDropText", typeof(string), typeof(StiDynamicColumnListBox));
        #endregion

        #region DragDropTextVisibility
        public Visibility DragDropTextVisibility
        {
            get
            {
                return (Visibility)this.GetValue(DragDropTextVisibilityProperty);
            }
            set
            {
                this.SetValue(DragDropTextVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Without metadata the default is Visibility.Visible, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty DragDropTextVisibilityProperty =
            DependencyProperty.Register("DragDropTextVisibility", typeof(Visibility), typeof(StiDynamicColumnListBox));
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Generated containers are StiDynamicListBoxItem, which expose the close button event.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiDynamicListBoxItem();
        }
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Virtual so that derived list boxes can report their own identifier.
        /// </summary>
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDynamicColumnListBox;
        }
        #endregion

        #region Constructor
        public StiDynamicColumnListBox()
        {
            // The style is fetched by key from the dictionary the helper returns; if the key is
            // absent, the as cast yields null and the control falls back to its default style.
            var dictionary = StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Style = dictionary["StiDynamicColumnListBoxStyle"] as Style;
            // Enables drag events on this control; handling them is left to code outside this
            // class.
            this.AllowDrop = true;
        }
        #endregion
    }
    #endregion

    #region StiDynamicListBoxItem
    [DesignTimeVisible(false)]
    public class StiDynamicListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// Raised with this item as sender when the template's PART_ButtonClose receives a mouse
        /// press.
        /// </summary>
        public event EventHandler ButtonCloseClick;
        #endregion

        #region Properties
        #region Text
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiDynamicListBoxItem));
        #endregion

        #region ImageClose
        public BitmapImage ImageClose
        {
            get
            {
                return (BitmapImage)this.GetValue(ImageCloseProperty);
            }
            set
            {
                this.SetValue(ImageCloseProperty, value);
            }
        }

        public static readonly DependencyProperty ImageCloseProperty =
            DependencyProperty.Register("ImageClose", typeof(BitmapImage), typeof(StiDynamicListBoxItem));
        #endregion

        #region Icon
        public BitmapImage Icon
        {
            get
            {
                return (BitmapImage)this.GetValue(IconProperty);
            }
            set
            {
                this.SetValue(IconProperty, value);
            }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(StiDynamicListBoxItem));
        #endregion

        #region IconWhite
        public BitmapImage IconWhite
        {
            get
            {
                return (BitmapImage)this.GetValue(IconWhiteProperty);
            }
            set
            {
                this.SetValue(IconWhiteProperty, value);
            }
        }

        public static readonly DependencyProperty IconWhiteProperty =
            DependencyProperty.Register("IconWhite", typeof(BitmapImage), typeof(StiDynamicListBoxItem));
        #endregion

        #region AllowImage
        public bool AllowImage
        {
            get
            {
                return (bool)this.GetValue(AllowImageProperty);
            }
            set
            {
                this.SetValue(AllowImageProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, unlike the other properties here, which use their type defaults.
        /// </summary>
        public static readonly DependencyProperty AllowImageProperty =
            DependencyProperty.Register("AllowImage", typeof(bool), typeof(StiDynamicListBoxItem), new PropertyMetadata(true));
        #endregion
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing or non-Button PART_ButtonClose means ButtonCloseClick is never raised.
            var buttonClose = GetTemplateChild("PART_ButtonClose") as Button;
            if (buttonClose != null)
            {
                // PreviewMouseDown fires on the press itself, for any mouse button, during the
                // tunneling phase, rather than waiting for a completed Click.
                buttonClose.PreviewMouseDown += ButtonClose_PreviewMouseDown;
            }
        }

        private void ButtonClose_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The event args are not marked handled, so the button and the item still process the
            // same press normally.
            this.ButtonCloseClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDynamicListBoxItem;
        }
        #endregion

        #region Constructor
        public StiDynamicListBoxItem()
        {
            var dictionary = StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Style = dictionary["StiDynamicListBoxItemStyle"] as Style;
        }
        #endregion
    }
    #endregion

    #region StiListBox
    /// <summary>
    /// Represents ListBox control.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiListBox : ListBox, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// Raised by InvokeItemDeleteClick with the deleted item as sender, not the list box.
        /// </summary>
        public event EventHandler ItemDeleteClick;
        internal void InvokeItemDeleteClick(ListBoxItem item)
        {
            ItemDeleteClick?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        #region Fields
        /// <summary>
        /// The item under the pointer during a drag, chosen by DragOver and consumed by Drop; null
        /// when no target has been found yet.
        /// </summary>
        private StiListBoxItemWithDelete dropTo = null;
        /// <summary>
        /// True when the pointer is in the upper half of dropTo, meaning insert before it; false
        /// means insert after it.
        /// </summary>
        private bool dropTop;
        /// <summary>
        /// The pressed item; non-null from the mouse press until UnInitDragDrop runs.
        /// </summary>
        private StiListBoxItemWithDelete dragItem = null;
        /// <summary>
        /// Press position relative to dragItem, compared against later moves to detect the start of
        /// a drag.
        /// </summary>
        private Point startPos = new Point(0, 0);
        /// <summary>
        /// Last pointer position seen in DragOver, used to skip repeated events at the same spot;
        /// it is not reset between drags.
        /// </summary>
        private Point lastDropPos = new Point(0, 0);
        /// <summary>
        /// Draws the insertion marker while a drag runs; created in RunDragDrop and removed when
        /// the drag ends.
        /// </summary>
        Controls.Wpf.Adorners.StiListBoxSimpleAdorner adorner;
        #endregion

        #region Properties
        /// <summary>
        /// Read each time a container is generated, so changing it only affects containers created
        /// afterwards.
        /// </summary>
        public StiListBoxItemMode ItemMode { get; set; } = StiListBoxItemMode.Default;

        /// <summary>
        /// Null until the template is applied, or when PART_ScrollViewer is absent or of another
        /// type; DragOver reads its VerticalOffset.
        /// </summary>
        public StiScrollViewer ScrollViewer { get; private set; }

        /// <summary>
        /// True only while DragDrop.DoDragDrop is running in RunDragDrop, so the template can react
        /// to an active drag.
        /// </summary>
        public static readonly DependencyProperty IsDragDropActiveProperty =
            DependencyProperty.Register("IsDragDropActive", typeof(bool), typeof(StiListBox));

        public bool IsDragDropActive
        {
            get
            {
                return (bool)this.GetValue(IsDragDropActiveProperty);
            }
            set
            {
                this.SetValue(IsDragDropActiveProperty, value);
            }
        }
        #endregion

        #region Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            // WithSeparator and Transparent get their own item classes; every other mode falls
            // through to a plain StiListBoxItem.
            switch (this.ItemMode)
            {
                case StiListBoxItemMode.WithSeparator:
                    return new StiListBoxItemWithSeparator();
                case StiListBoxItemMode.Transparent:
                    return new StiListBoxItemTransparent();
            }
            return new StiListBoxItem();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ScrollViewer = GetTemplateChild("PART_ScrollViewer") as StiScrollViewer;
        }

        /// <summary>
        /// Must be called for each item that should be draggable; it subscribes to the event the
        /// item raises from OnMouseLeftButtonDown.
        /// </summary>
        public void InitDragDrop(StiListBoxItemWithDelete item)
        {
            item.RootMouseLeftButtonDown += this.Item_MouseLeftButtonDown;
        }

        /// <summary>
        /// Detaches the three handlers added on press and clears both dragItem and dropTo; does
        /// nothing when no press is pending. Runs on button release, on mouse leave and after a
        /// drag finishes.
        /// </summary>
        private void UnInitDragDrop()
        {
            if (this.dragItem != null)
            {
                this.dragItem.MouseLeftButtonUp -= this.DragItem_MouseLeftButtonUp;
                this.dragItem.PreviewMouseMove -= this.DragItem_MouseMove;
                this.dragItem.MouseLeave -= this.DragItem_MouseLeave;
                this.dragItem = null;
                this.dropTo = null;
            }
        }

        /// <summary>
        /// DoDragDrop blocks until the drop or cancel, and DragOver and Drop fire during that call.
        /// Everything before it prepares the drag and everything after it tears it down.
        /// </summary>
        void RunDragDrop()
        {
            this.adorner = new Controls.Wpf.Adorners.StiListBoxSimpleAdorner(this);
            var layer = AdornerLayer.GetAdornerLayer(this);
            // The adorner is added before the drag starts so DragOver can move the marker from the
            // first event.
            layer.Add(this.adorner);
            this.AllowDrop = true;
            // Clears any target left over from an earlier drag, so Drop cannot act on a stale
            // item.
            this.dropTo = null;
            this.dropTop = false;
            // The press handlers are removed before the drag so further mouse moves on the item
            // cannot call RunDragDrop again while it is running.
            this.dragItem.MouseLeftButtonUp -= this.DragItem_MouseLeftButtonUp;
            this.dragItem.PreviewMouseMove -= this.DragItem_MouseMove;
            this.dragItem.MouseLeave -= this.DragItem_MouseLeave;
            this.IsDragDropActive = true;
            this.DragOver += ListBoxConditions_DragOver;
            this.Drop += ListBoxConditions_Drop;
            // The list box is both source and data; Drop reads dragItem and dropTo from fields and
            // ignores the data object.
            DragDrop.DoDragDrop(this, this, DragDropEffects.Move);
            this.IsDragDropActive = false;
            // Drop acceptance is switched off again so the list only takes drops while its own
            // reorder drag is running.
            this.AllowDrop = false;
            this.DragOver -= ListBoxConditions_DragOver;
            this.Drop -= ListBoxConditions_Drop;
            if (this.adorner != null)
            {
                var layerRemove = AdornerLayer.GetAdornerLayer(this);
                layerRemove?.Remove(this.adorner);
                this.adorner = null;
            }
            // The item's handlers are already gone, so removing them again does nothing; this call
            // mainly clears dragItem and dropTo.
            UnInitDragDrop();
        }

        private void Item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With fewer than two items there is nothing to reorder, so the press is not tracked.
            if (this.Items.Count < 2)
                return;

            // The sender is the item that raised RootMouseLeftButtonDown, which is always a
            // StiListBoxItemWithDelete.
            this.dragItem = (StiListBoxItemWithDelete)sender;
            this.startPos = e.GetPosition(this.dragItem);
            this.dragItem.MouseLeftButtonUp += this.DragItem_MouseLeftButtonUp;
            this.dragItem.PreviewMouseMove += this.DragItem_MouseMove;
            this.dragItem.MouseLeave += this.DragItem_MouseLeave;
        }

        /// <summary>
        /// Leaving the item before the threshold is crossed cancels the pending drag.
        /// </summary>
        private void DragItem_MouseLeave(object sender, MouseEventArgs e)
        {
            UnInitDragDrop();
        }

        private void DragItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragItem == null)
                return;

            var posCurrent = e.GetPosition(this.dragItem);
            // A drag starts once the pointer moves more than 4 units on either axis. Example:
            // press at (10,10), move to (13,15): the Y change is 5, so the drag begins; at (14,14)
            // both changes are 4, so nothing happens.
            if (Math.Abs(posCurrent.X - this.startPos.X) > 4 || Math.Abs(posCurrent.Y - this.startPos.Y) > 4)
                RunDragDrop();
        }

        private void DragItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UnInitDragDrop();
        }

        private void ListBoxConditions_DragOver(object sender, DragEventArgs e)
        {
            // The effect is set before the early return so that repeated events at the same spot
            // still report Move.
            e.Effects = DragDropEffects.Move;
            var pos = e.GetPosition(this);
            if (pos == this.lastDropPos)
                return;

            this.lastDropPos = pos;

            // offset is the top of the current item in list box coordinates; it starts at minus
            // the scroll offset and grows by each preceding item's height.
            double offset = -this.ScrollViewer.VerticalOffset;
            for (int index = 0; index < this.Items.Count; index++)
            {
                // Items must hold StiListBoxItemWithDelete instances directly; any other item type
                // makes this cast throw.
                var item = (StiListBoxItemWithDelete)this.Items[index];
                var pos1 = e.GetPosition(item);
                // The hit test uses the pointer position in the item's own coordinates. Items with
                // zero height never match and add nothing to offset.
                if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(pos1))
                {
                    // Selection follows the pointer, so the hovered target is highlighted as the
                    // drag moves.
                    item.IsSelected = true;

                    // Example: no scrolling, items 20 high, pointer at y=15 inside the third item.
                    // offset is 40 and 15 > 10, so the drop goes after that item and the marker
                    // sits at 40 + 20 - 2 = 58.
                    if (pos1.Y > item.ActualHeight / 2)
                    {
                        this.dropTo = item;
                        this.dropTop = false;
                        this.adorner.SetOffsets(offset + item.ActualHeight - 2);
                    }
                    else
                    {
                        this.dropTo = item;
                        this.dropTop = true;
                        this.adorner.SetOffsets(offset - 2);
                    }
                    // If the pointer is over no item, for example below the last one, dropTo keeps
                    // its previous value.
                    return;
                }
                offset += item.ActualHeight;
            }
        }

        private void ListBoxConditions_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;
            // Drops with no target, no pressed item, or onto the dragged item itself leave the
            // order unchanged.
            if (this.dropTo == null || this.dragItem == null || this.dropTo == this.dragItem)
                return;

            // The item is removed first, so the index of dropTo is read from the shortened list.
            // Example: A,B,C,D with A dropped on the lower half of C gives index 1 + 1 = 2 and the
            // result B,C,A,D. D dropped on the upper half of B gives index 1 and the result
            // A,D,B,C.
            this.Items.Remove(this.dragItem);
            int dropIndex = this.Items.IndexOf(this.dropTo);
            if (!this.dropTop)
                dropIndex++;

            // Changing Items directly requires the list not to be bound through ItemsSource; WPF
            // rejects changes to Items while ItemsSource is in use.
            this.Items.Insert(dropIndex, this.dragItem);
            this.dragItem.IsSelected = true;
            this.dragItem.BringIntoView();
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBox;
        }
        #endregion

        #region Constructor
        public StiListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiListBoxInternal
    /// <summary>
    /// Represents ListBox control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBoxInternal : ListBox, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// Raised by InvokeItemDeleteClick with the item as sender; nothing in this class calls
        /// that method.
        /// </summary>
        public event EventHandler ItemDeleteClick;
        internal void InvokeItemDeleteClick(ListBoxItem item)
        {
            ItemDeleteClick?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        #region Properties
        public StiListBoxItemMode ItemMode { get; set; } = StiListBoxItemMode.Default;

        public StiScrollViewer ScrollViewer { get; private set; }

        public static readonly DependencyProperty IsDragDropActiveProperty =
            DependencyProperty.Register("IsDragDropActive", typeof(bool), typeof(StiListBoxInternal));

        public bool IsDragDropActive
        {
            get
            {
                return (bool)this.GetValue(IsDragDropActiveProperty);
            }
            set
            {
                this.SetValue(IsDragDropActiveProperty, value);
            }
        }
        #endregion

        #region Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Default mode gets a plain item; every other mode, including Transparent, gets the
            // separator item.
            if (this.ItemMode == StiListBoxItemMode.Default)
                return new StiListBoxItem();

            return new StiListBoxItemWithSeparator();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ScrollViewer = GetTemplateChild("PART_ScrollViewer") as StiScrollViewer;
        }

        /// <summary>
        /// Called by StiListBoxItemInternal when its delete button is clicked; it does nothing
        /// here, so derived list boxes must override it to actually remove items.
        /// </summary>
        public virtual void DeleteItem(StiListBoxItemInternal item)
        {

        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxInternal;
        }
        #endregion

        #region Constructor
        public StiListBoxInternal()
        {
            var dictionary = StiWpfV3ThemeHelper.LoadControlTheme(this);
            // Takes the named style from the theme dictionary; if the key is absent, the control
            // falls back to its default style.
            this.Style = dictionary["StiListBoxInternalStyle"] as Style;
        }
        #endregion
    }
    #endregion

    #region StiListBoxItem
    /// <summary>
    /// Represents ListBoxItem control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxItem;
        }
        #endregion

        #region Constructor
        public StiListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion

    #region StiListBoxItemInternal
    /// <summary>
    /// Represents ListBoxItem control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBoxItemInternal : ListBoxItem, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// The owning list passed to the constructor; null when the parameterless constructor is
        /// used, in which case delete clicks do nothing.
        /// </summary>
        StiListBoxInternal listBox;
        #endregion

        #region Properties
        /// <summary>
        /// Typed as object so the template can show any content as the delete icon; the constructor
        /// fills it with an image.
        /// </summary>
        public static readonly DependencyProperty DeleteIconProperty =
            DependencyProperty.Register("DeleteIcon", typeof(object), typeof(StiListBoxItemInternal));

        public object DeleteIcon
        {
            get
            {
                return this.GetValue(DeleteIconProperty);
            }
            set
            {
                this.SetValue(DeleteIconProperty, value);
            }
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without a Button named PART_ButtonDelete in the template, the item cannot request
            // its own deletion.
            var deleteButton = GetTemplateChild("PART_ButtonDelete") as Button;
            if (deleteButton != null)
                deleteButton.Click += this.DeleteButton_Click;
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled so the bubbling click does not also reach the list or other
            // ancestors.
            e.Handled = true;
            this.listBox?.DeleteItem(this);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxItemInternal;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless form for XAML and generated containers; it chains with a null owner.
        /// </summary>
        public StiListBoxItemInternal() : this(null) { }

        public StiListBoxItemInternal(StiListBoxInternal listBox)
        {
            var dictionary = StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Style = dictionary["StiListBoxItemInternalStyle"] as Style;
            this.listBox = listBox;
            // Set as a local value after the style, so the style cannot replace this icon, though
            // code can.
            this.SetValue(DeleteIconProperty, Images.StiControlsWpfImages.ToImage(Images.StiControlsWpfImages.SystemParts.Remove()));
        }
        #endregion
    }
    #endregion

    #region StiListBoxItemWithDelete
    [DesignTimeVisible(false)]
    public sealed class StiListBoxItemWithDelete : StiListBoxItem
    {
        #region Events
        /// <summary>
        /// Raised after the owning StiListBox has been told about the deletion.
        /// </summary>
        public event EventHandler DeleteClick;

        /// <summary>
        /// Re-raised from OnMouseLeftButtonDown; StiListBox.InitDragDrop subscribes to it to track
        /// presses for dragging.
        /// </summary>
        public event MouseButtonEventHandler RootMouseLeftButtonDown;
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to true; nothing here reads it, so it only affects the template.
        /// </summary>
        public static readonly DependencyProperty ShowDeleteButtonProperty =
            DependencyProperty.Register("ShowDeleteButton", typeof(bool), typeof(StiListBoxItemWithDelete), new PropertyMetadata(true));

        public bool ShowDeleteButton
        {
            get
            {
                return (bool)this.GetValue(ShowDeleteButtonProperty);
            }
            set
            {
                this.SetValue(ShowDeleteButtonProperty, value);
            }
        }
        #endregion

        #region Methods
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxItemWithDelete;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template lacks a Button named PART_ButtonDelete, neither delete event is
            // raised.
            var deleteButton = GetTemplateChild("PART_ButtonDelete") as Button;
            if (deleteButton != null)
                deleteButton.Click += this.ButtonDelete_Click;
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // Stops the bubbling click so it does not also reach ancestors.
            e.Handled = true;
            (this.Parent as StiListBox)?.InvokeItemDeleteClick(this);
            // The list-level notification is sent only when the logical Parent is a StiListBox;
            // the item's own DeleteClick fires in every case.
            this.DeleteClick?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Raised after the base handler selects the item. Because it is raised from the
            // override rather than from a MouseLeftButtonDown subscription, it still fires even
            // though the base class marks the event handled.
            this.RootMouseLeftButtonDown?.Invoke(this, e);
        }
        #endregion
    }
    #endregion

    #region StiListBoxItemWithSeparator
    /// <summary>
    /// Differs from StiListBoxItem only by its identifier, which lets the theme style it
    /// differently; StiListBox and StiListBoxInternal create it in separator mode.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiListBoxItemWithSeparator : StiListBoxItem
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiListBoxItemWithSeparator;
        }
        #endregion
    }
    #endregion

    #region StiRelationListBoxItem
    [DesignTimeVisible(false)]
    public sealed class StiRelationListBoxItem : StiListBoxItem
    {
        #region Properties
        /// <summary>
        /// Extra text the template can show beside the item's content; the class never reads it.
        /// </summary>
        public static readonly DependencyProperty TextNumberProperty = DependencyProperty.Register("TextNumber", typeof(string), typeof(StiRelationListBoxItem));

        public string TextNumber
        {
            get
            {
                return (string)GetValue(TextNumberProperty);
            }
            set
            {
                SetValue(TextNumberProperty, value);
            }
        }
        #endregion

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRelationListBoxItem;
        }
    }
    #endregion    
    
    #region StiReportStoreListBox
    [DesignTimeVisible(false)]
    public sealed class StiReportStoreListBox : ListBox, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// Raised with the item as sender whenever one of the containers this list generated raises
        /// its PinClick.
        /// </summary>
        public event EventHandler ItemPinClick;

        public event EventHandler ItemUnpinClick;
        #endregion

        #region Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Only containers created here get these subscriptions; items that are already their
            // own containers are not forwarded.
            var item = new StiReportStoreListBoxItem();
            item.PinClick += Item_PinClick;
            item.UnpinClick += Item_UnpinClick;
            return item;
        }

        void Item_PinClick(object sender, EventArgs e)
        {
            var item = sender as StiReportStoreListBoxItem;
            // The sender is always a StiReportStoreListBoxItem, since only such items are
            // subscribed to this handler.
            this.ItemPinClick?.Invoke(item, EventArgs.Empty);
        }

        void Item_UnpinClick(object sender, EventArgs e)
        {
            var item = sender as StiReportStoreListBoxItem;
            // Same forwarding as for pinning: the item, not the list, becomes the sender.
            this.ItemUnpinClick?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiReportStoreListBox;
        }
        #endregion

        #region Constructor
        public StiReportStoreListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion
}
