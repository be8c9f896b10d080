/*
 * Templated panel with a strip of radio-button headers and a content area. OnApplyTemplate moves
 * every StiDockingPanelItem in Items into the template's bottomHeaderPanel and then listens to
 * Items.CollectionChanged, which keeps headers, Checked handlers and selectedIndex in step with
 * adds, removals and resets. Checking a header runs Item_Checked: it shows that item's
 * ItemContainer in PART_Presenter, reopens column2 if it was collapsed, records the selection and
 * raises the bubbling SelectionChanged event. column2 is zero wide when Items is empty and
 * otherwise uses the remembered lastColumnWidth.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    [ContentProperty("Items")]
    public sealed class StiDockingPanel : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDockingPanel;
        }
        #endregion

        #region Fields
        private ContentPresenter PART_Presenter;
        private ColumnDefinition column2;
        private StackPanel bottomHeaderPanel;
        /// <summary>
        /// Lets Item_Checked ignore a second Checked from the item already shown. It is cleared
        /// only by a Reset.
        /// </summary>
        private StiDockingPanelItem lastSelectedItem;
        /// <summary>
        /// Starts at 0. A value of -1 means no selection, set by a Reset or by assigning
        /// SelectedItem a value that is not in Items.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Width given back to column2 whenever items exist or a collapsed column is reopened.
        /// FirstColumnWidth reads and writes it.
        /// </summary>
        private double lastColumnWidth = 400;
        #endregion

        #region Properties
        /// <summary>
        /// The getter returns the remembered width, not column2's current ActualWidth. The setter
        /// applies the width at once only after the template is applied, and it is ignored (width
        /// 0) while Items is empty.
        /// </summary>
        public double FirstColumnWidth
        {
            get
            {
                return this.lastColumnWidth;
            }
            set
            {
                this.lastColumnWidth = value;

                if (this.column2 != null)
                {
                    this.column2.Width = this.Items.Count == 0 ? new GridLength(0) : new GridLength(value);
                }
            }
        }

        /// <summary>
        /// The index must be inside Items. Checking the item raises Checked, so Item_Checked
        /// updates the presenter and sets selectedIndex again from IndexOf.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                this.selectedIndex = value;
                this.Items[value].IsChecked = true;
            }
        }

        /// <summary>
        /// A value that is not in Items, including null, sets selectedIndex to -1 and unchecks
        /// every item.
        /// </summary>
        public StiDockingPanelItem SelectedItem
        {
            get
            {
                if (this.selectedIndex == -1) return null;

                return this.Items[this.selectedIndex];
            }
            set
            {
                int index = this.Items.IndexOf(value);

                if (index != -1)
                {
                    this.selectedIndex = index;
                    this.Items[index].IsChecked = true;
                }
                else
                {
                    this.selectedIndex = index;
                    foreach (StiDockingPanelItem item in this.Items)
                    {
                        item.IsChecked = false;
                    } 
                }
            }
        }

        public bool ShowLock
        {
            get
            {
                return (bool)GetValue(ShowLockProperty);
            }
            set
            {
                SetValue(ShowLockProperty, value);
            }
        }
        public static readonly DependencyProperty ShowLockProperty = DependencyProperty.Register(
           "ShowLock",
           typeof(bool),
           typeof(StiDockingPanel));

        /// <summary>
        /// Set only by Item_Checked, and only to true.
        /// </summary>
        public bool ShowPresenter
        {
            get
            {
                return (bool)GetValue(ShowPresenterProperty);
            }
            private set
            {
                SetValue(ShowPresenterProperty, value);
            }
        }
        public static readonly DependencyProperty ShowPresenterProperty = DependencyProperty.Register(
           "ShowPresenter",
           typeof(bool),
           typeof(StiDockingPanel));

        public object Content
        {
            get
            {
                return this.GetValue(ContentProperty);
            }
            set
            {
                this.SetValue(ContentProperty, value);
            }
        }
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content",
            typeof(object),
            typeof(StiDockingPanel));

        private ObservableCollection<StiDockingPanelItem> items;
        /// <summary>
        /// The XAML content property, so child elements declared in markup are added here. The
        /// collection is created in the constructor and never replaced.
        /// </summary>
        public ObservableCollection<StiDockingPanelItem> Items
        {
            get
            {
                return this.items;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Re-templating detaches the old presenter's content and old headers first, so they can be
        /// parented again in the new template. The old column width is carried over too.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            object cachedContent = null;
            if (this.PART_Presenter != null)
            {
                cachedContent = this.PART_Presenter.Content;
                this.PART_Presenter.Content = null;
            }

            if (this.bottomHeaderPanel != null)
            {
                this.bottomHeaderPanel.Children.Clear();
            }

            double? columnWidth = null;
            if (this.column2 != null)
            {
                // Taken from the old template so a width the user dragged survives the template
                // change.
                columnWidth = this.column2.ActualWidth;
            }

            this.PART_Presenter = this.GetTemplateChild("PART_Presenter") as ContentPresenter;
            this.bottomHeaderPanel = this.GetTemplateChild("bottomHeaderPanel") as StackPanel;
            this.column2 = this.GetTemplateChild("column2") as ColumnDefinition;

            // From here on, bottomHeaderPanel is assumed to exist whenever PART_Presenter does.
            if (this.PART_Presenter != null)
            {
                this.bottomHeaderPanel.Children.Clear();
                this.PART_Presenter.Content = null;
                
                int index = 0;
                int itemsCount = this.Items.Count;
                for (; index < itemsCount; index++)
                {
                    StiDockingPanelItem item = this.Items[index];
                    item.SetDockingPanel(this);
                    item.Visibility = Visibility.Visible;

                    this.bottomHeaderPanel.Children.Add(item);
                    // Removing before adding prevents a double subscription when the template is
                    // applied more than once.
                    item.Checked -= new RoutedEventHandler(this.Item_Checked);
                    item.Checked += new RoutedEventHandler(this.Item_Checked);
                }

                // If the remembered item is already checked, or equals lastSelectedItem,
                // Item_Checked does not refill the presenter. That is why cachedContent is put
                // back just below.
                if (this.Items.Count > 0 && this.selectedIndex != -1)
                {
                    this.Items[this.selectedIndex].IsChecked = true;
                }
                if (cachedContent != null)
                {
                    this.PART_Presenter.Content = cachedContent;
                }

                // Example: an old ActualWidth of 250 becomes Width 250 with MinWidth 300, so the
                // column renders at least 300 wide.
                if (columnWidth != null && this.column2 != null)
                {
                    this.column2.Width = new GridLength(columnWidth.GetValueOrDefault());
                    this.column2.MinWidth = 300;
                }

                // Subscribed only once a template exists. Items added before that are picked up by
                // the loop above.
                this.Items.CollectionChanged -= new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
                this.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
            }

        }

        /// <summary>
        /// If no visible item is checked, checks the first visible one, which goes on through
        /// Item_Checked. For [hidden, visible, visible] with nothing checked, index 1 is checked.
        /// An empty or all-hidden list changes nothing.
        /// </summary>
        private void SelectPossibleElement()
        {
            int count = this.items.Count;
            if (count == 0)
                return;

            bool found = false;
            for (int index = 0; index < count; index++)
            {
                StiDockingPanelItem item = items[index];
                if (item.Visibility == Visibility.Visible)
                {
                    if (item.IsChecked.GetValueOrDefault())
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                for (int index = 0; index < count; index++)
                {
                    StiDockingPanelItem item = items[index];
                    if (item.Visibility == Visibility.Visible)
                    {
                        item.IsChecked = true;
                        break;
                    }
                }
            }
        }
        #endregion

        #region OnCommandActivate
        /// <summary>
        /// Raised with plain RoutedEventArgs, so handlers read SelectedItem or SelectedIndex to
        /// learn the new selection.
        /// </summary>
        public event RoutedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(SelectionChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(SelectionChangedEvent, value);
            }
        }
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiDockingPanel));
        #endregion

        #region Handlers
        /// <summary>
        /// Requires an applied template, since it writes to PART_Presenter. A width of 0 means the
        /// column was collapsed, for example after Items became empty. It reopens at
        /// lastColumnWidth with a 300 minimum.
        /// </summary>
        private void Item_Checked(object sender, RoutedEventArgs e)
        {
            StiDockingPanelItem item = (StiDockingPanelItem)sender;
            if (this.lastSelectedItem == item)
                return;

            item.ItemContainer.DockingPanel = this;
            this.PART_Presenter.Content = item.ItemContainer;

            if (this.column2 != null)
            {
                if (this.column2.Width.Value == 0)
                {
                    this.column2.Width = new GridLength(this.lastColumnWidth);
                    this.column2.MinWidth = 300;
                }
            }

            this.ShowPresenter = true;
            this.lastSelectedItem = item;
            // Recomputed from IndexOf, so header clicks keep selectedIndex correct as well as code
            // that sets selection.
            this.selectedIndex = this.Items.IndexOf(item);
            base.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // NewItems is copied into an array first. A non-item entry throws only
                        // when reached, so the items before it in the same batch stay attached.
                        int i = 0;
                        int count = e.NewItems.Count;
                        object[] objs = new object[count];
                        foreach (object obj in e.NewItems)
                        {
                            objs[i] = obj;
                            i++;
                        }
                        i = 0;
                        while (i < count)
                        {
                            var item = objs[i] as StiDockingPanelItem;
                            if (item != null)
                            {
                                item.SetDockingPanel(this);
                                item.Visibility = Visibility.Visible;

                                this.bottomHeaderPanel.Children.Add(item);
                                item.Checked -= new RoutedEventHandler(this.Item_Checked);
                                item.Checked += new RoutedEventHandler(this.Item_Checked);

                                if (item.Visibility == Visibility.Visible)
                                {
                                    if (item.IsChecked.GetValueOrDefault())
                                    {
                                        // An item that was already checked when added raised
                                        // Checked before this handler was attached, so it is shown
                                        // directly.
                                        this.Item_Checked(item, null);
                                    }
                                }
                                i++;
                                continue;
                            }

                            throw new Exception(string.Format("Type '{0}' is not supported!", objs[i].GetType()));
                        }
                        this.SelectPossibleElement();
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        int i = 0;
                        int count = e.OldItems.Count;
                        object[] objs = new object[count];
                        foreach (object obj in e.OldItems)
                        {
                            objs[i] = obj;
                            i++;
                        }
                        i = 0;
                        while (i < count)
                        {
                            var item = objs[i] as StiDockingPanelItem;
                            if (item != null)
                            {
                                item.SetDockingPanel(null);
                                item.Checked -= new RoutedEventHandler(this.Item_Checked);
                                this.bottomHeaderPanel.Children.Remove(item);
                                i++;
                                continue;
                            }
                            throw new Exception($"Type '{objs[i].GetType()}' is not supported!");
                        }
                        // Keeps the index on the same item when entries before it go away.
                        // Example: selectedIndex 3 and one item removed at index 1 gives 2. If the
                        // selected item itself is removed, SelectPossibleElement picks a visible
                        // checked item or the first visible one.
                        if (e.OldStartingIndex != -1 && this.selectedIndex > e.OldStartingIndex)
                            this.selectedIndex -= count;
                        this.SelectPossibleElement();
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        // Detaches every header that is still shown, since the old items are not reported.
                        foreach (object child in this.bottomHeaderPanel.Children)
                        {
                            var item = child as StiDockingPanelItem;
                            if (item != null)
                            {
                                item.SetDockingPanel(null);
                                item.Checked -= new RoutedEventHandler(this.Item_Checked);
                            }
                        }
                        this.bottomHeaderPanel.Children.Clear();
                        // Nothing is selected after a Reset. SelectPossibleElement is not needed,
                        // because a Reset from Clear leaves Items empty.
                        this.selectedIndex = -1;
                        this.lastSelectedItem = null;
                        break;
                    }
            }
            // Replace and Move are not handled by the switch, so only this width update runs for
            // them. When the panel is empty, MinWidth is dropped to 0 so the column can collapse
            // fully. Otherwise the earlier 300 minimum would keep it open.
            if (this.column2 != null)
            {
                if (this.Items.Count == 0)
                    this.column2.MinWidth = 0;
                this.column2.Width = this.Items.Count == 0 ? new GridLength(0) : new GridLength(this.lastColumnWidth);
            }
        }
        #endregion

        /// <summary>
        /// Items exists from construction, so XAML and code can fill it before the template is
        /// applied.
        /// </summary>
        public StiDockingPanel()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.items = new ObservableCollection<StiDockingPanelItem>();
        }
    }
}
