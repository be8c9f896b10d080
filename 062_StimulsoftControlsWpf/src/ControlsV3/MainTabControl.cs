using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The designer's page tabs: a strip of wrapping headers and one ContentPresenter that shows the checked
    /// item's Body.
    /// </summary>
    [DesignTimeVisible(false)]
    [ContentProperty("Items")]
    public sealed class MainTabControl : Control, IStiWpfV3Control
    {
        #region Fields
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
                "SelectionChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(MainTabControl));

        private ContentPresenter PART_Contents;
        private WrapPanel headerPanel;

        private ObservableCollection<MainTabItem> items;
        #endregion

        #region Constructors
        public MainTabControl()
        {
            items = new ObservableCollection<MainTabItem>();

            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MainTabControl;
        }
        #endregion

        #region Properties
        public MainTabItem SelectedItem { get; private set; }

        /// <summary>
        /// Setting -1 or an index past the end is ignored; a valid index checks the item, and
        /// itemChecked raises SelectionChanged.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (SelectedItem == null)
                    return -1;

                return items.IndexOf(SelectedItem);
            }
            set
            {
                if (value == -1)
                    return;

                if (items.Count > value)
                {
                    items[value].IsChecked = true;
                    SelectedItem = items[value];
                }
            }
        }

        public ObservableCollection<MainTabItem> Items
        {
            get => items;
        }
        #endregion

        #region Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (PART_Contents != null)
                PART_Contents.Content = null;

            if (headerPanel != null)
                headerPanel.Children.Clear();

            PART_Contents = GetTemplateChild("PART_Contents") as ContentPresenter;
            headerPanel = GetTemplateChild("headerPanel") as WrapPanel;

            if (PART_Contents == null)
                return;

            headerPanel.Children.Clear();
            PART_Contents.Content = null;

            for (int i = 0, m = Items.Count; i < m; i++)
            {
                var item = Items[i];
                headerPanel.Children.Add(item);
                // The back reference lets an item reach its control; it is cleared when the item
                // is removed.
                item.parentTabControl = this;
                item.Checked -= itemChecked;
                item.Checked += itemChecked;

                // The last checked item in order wins as the initial selection.
                if (item.IsChecked == true)
                {
                    SelectedItem = item;
                    PART_Contents.Content = item.Body;
                }
            }

            // Collection changes are tracked only after the template exists, because the handlers
            // use headerPanel.
            items.CollectionChanged -= OnItemsCollectionChanged;
            items.CollectionChanged += OnItemsCollectionChanged;
        }
        #endregion

        #region EventHandlers
        public event RoutedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    foreach (MainTabItem item in e.NewItems)
                    {
                        item.parentTabControl = this;
                        item.Checked -= itemChecked;
                        item.Checked += itemChecked;

                        var index = items.IndexOf(item);

                        // Keeps header order equal to Items order when inserting in the middle.
                        if (index != items.Count - 1)
                            headerPanel.Children.Insert(index, item);
                        else
                            headerPanel.Children.Add(item);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:

                    var activeItemIndex = -1;

                    foreach (MainTabItem item in e.OldItems)
                    {
                        // The header index must be read before removal; it becomes the position of
                        // the next tab to select.
                        if (item == SelectedItem)
                            activeItemIndex = headerPanel.Children.IndexOf(item);

                        headerPanel.Children.Remove(item);
                        item.parentTabControl = null;
                        item.Checked -= itemChecked;
                    }

                    if (activeItemIndex == -1)
                        break;

                    if (items.Count == 0)
                    {
                        SelectedItem = null;
                        PART_Contents.Content = null;
                        RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
                    }
                    else if (items.Count == 1)
                    {
                        items[0].IsChecked = true;
                    }
                    else
                    {
                        // The tab that moved into the removed slot is selected; if the last tab
                        // was removed, the new last one is. With four tabs, removing the selected
                        // index 3 selects 2.
                        if (activeItemIndex < items.Count)
                        {
                            items[activeItemIndex].IsChecked = true;
                        }
                        else
                        {
                            items[activeItemIndex - 1].IsChecked = true;
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:

                    // Reset unhooks every header, since NotifyCollectionChangedEventArgs carries
                    // no old items for it.
                    foreach (MainTabItem item in headerPanel.Children)
                    {
                        item.parentTabControl = null;
                        item.Checked -= itemChecked;
                    }

                    headerPanel.Children.Clear();
                    PART_Contents.Content = null;

                    if (SelectedItem != null)
                    {
                        SelectedItem = null;
                        RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
                    }

                    break;
                case NotifyCollectionChangedAction.Replace:

                    var replacedSelected = e.OldItems.Contains(SelectedItem);

                    foreach (MainTabItem item in e.OldItems)
                    {
                        headerPanel.Children.Remove(item);
                        item.parentTabControl = null;
                        item.Checked -= itemChecked;
                    }

                    foreach (MainTabItem item in e.NewItems)
                    {
                        item.parentTabControl = this;
                        item.Checked -= itemChecked;
                        item.Checked += itemChecked;
                        headerPanel.Children.Insert(items.IndexOf(item), item);
                    }

                    if (replacedSelected)
                    {
                        var newItem = (MainTabItem)e.NewItems[0];
                        newItem.IsChecked = true;
                        itemChecked(newItem, null);
                    }

                    break;
                case NotifyCollectionChangedAction.Move:

                    foreach (MainTabItem item in e.NewItems)
                    {
                        headerPanel.Children.Remove(item);
                        headerPanel.Children.Insert(items.IndexOf(item), item);
                    }

                    break;

            }
        }

        private void itemChecked(object sender, RoutedEventArgs e)
        {
            var item = (MainTabItem)sender;
            if (SelectedItem == item)
                return;

            // Clearing first detaches the old body before the new one is set.
            PART_Contents.Content = null;

            PART_Contents.Content = item.Body;
            SelectedItem = item;
            RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }
        #endregion
    }
}
