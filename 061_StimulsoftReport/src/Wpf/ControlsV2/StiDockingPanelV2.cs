/*
 * Hosts a set of StiDockingPanelItemV2 tabs in one of two modes chosen by IsPin. Pinned, the item
 * tabs show in bottomHeaderPanel and the checked item's ItemContainer fills PART_Presenter inside
 * column2. Unpinned, the items are hidden, their LeftTabItem tabs show in leftHeaderPanel and
 * column2 collapses to zero. Selection passes through an item's Checked event into Item_Checked,
 * which fills the presenter, reopens the column and raises SelectionChanged. OnApplyTemplate must
 * run before mode changes and collection changes take effect, since it sets isInit and subscribes
 * to Items. The fields selectedIndex, lastSelectedItem and lastColumnWidth carry selection and
 * width across mode switches and template reapplies.
 */
using System;
using Stimulsoft.Base;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows.Markup;
using Stimulsoft.Base.Drawing;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    [ContentProperty("Items")]
    public sealed class StiDockingPanelV2 : Control, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty ShowLockProperty = DependencyProperty.Register("ShowLock", typeof(bool), typeof(StiDockingPanelV2));
        /// <summary>
        /// ShowPresenter, ShowLeftPanel and ShowBottomPanel have private setters: the panel
        /// computes them for its template, while ShowLock is set from outside.
        /// </summary>
        public static readonly DependencyProperty ShowPresenterProperty = DependencyProperty.Register("ShowPresenter", typeof(bool), typeof(StiDockingPanelV2));

        public static readonly DependencyProperty ShowLeftPanelProperty = DependencyProperty.Register("ShowLeftPanel", typeof(bool), typeof(StiDockingPanelV2));
        public static readonly DependencyProperty ShowBottomPanelProperty = DependencyProperty.Register("ShowBottomPanel", typeof(bool), typeof(StiDockingPanelV2));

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

        public bool ShowLeftPanel
        {
            get
            {
                return (bool)GetValue(ShowLeftPanelProperty);
            }
            private set
            {
                SetValue(ShowLeftPanelProperty, value);
            }
        }

        public bool ShowBottomPanel
        {
            get
            {
                return (bool)GetValue(ShowBottomPanelProperty);
            }
            private set
            {
                SetValue(ShowBottomPanelProperty, value);
            }
        }

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(StiDockingPanelV2));

        public object Content
        {
            get
            {
                return GetValue(ContentProperty);
            }
            set
            {
                SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, so a new panel starts pinned.
        /// </summary>
        public static readonly DependencyProperty IsPinProperty = DependencyProperty.Register("IsPin", 
            typeof(bool), typeof(StiDockingPanelV2), new PropertyMetadata(true, OnIsPinProperty));

        public bool IsPin
        {
            get
            {
                return (bool)GetValue(IsPinProperty);
            }
            set
            {
                SetValue(IsPinProperty, value);
            }
        }

        private ContentPresenter PART_Presenter;
        /// <summary>
        /// The width the presenter column reopens to. It is refreshed from column2 each time the
        /// panel unpins, so a width the user dragged is kept.
        /// </summary>
        private double lastColumnWidth = 400;
        private ColumnDefinition column2;
        private StackPanel leftHeaderPanel;
        private StackPanel bottomHeaderPanel;

        /// <summary>
        /// Makes Item_Checked ignore a repeated check of the item already shown. It is cleared when
        /// unpinning, on Reset and when that item is removed.
        /// </summary>
        private StiDockingPanelItemV2 lastSelectedItem;
        #endregion

        #region Methods
        public StiDockingPanelV2()
        {
            // In the designer this returns before Items is created, so Items is null there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);

            this.items = new ObservableCollection<StiDockingPanelItemV2>();

            this.BorderThickness = StiControlsV2Win11Helper.Thickness1111;
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDockingPanelV2;
        }

        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;

        /// <summary>
        /// Holds the width of the column that contains the presenter
        /// </summary>
        public double FirstColumnWidth
        {
            get
            {
                return lastColumnWidth;
            }
            // The value is stored even before the template exists. With no items the column is
            // forced to 0 while the value is kept for later; with items the column takes the width
            // at once.
            set
            {
                lastColumnWidth = value;

                if (column2 != null)
                {
                    column2.Width = Items.Count == 0 ? new GridLength(0) : new GridLength(value);
                }
            }
        }

        /// <summary>
        /// Index into Items of the current selection, where -1 means none. It starts at 0 before
        /// any item exists, so it is only meaningful once Items has entries.
        /// </summary>
        private int selectedIndex = 0;

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            // The value must be a valid index. Pinned, checking the bottom tab raises
            // Item_Checked, which fills the presenter and raises SelectionChanged; unpinned, only
            // the left tab is checked and the presenter is not touched here.
            set
            {
                selectedIndex = value;
                if (this.IsPin)
                {
                    (Items[value] as ToggleButton).IsChecked = true;
                }
                else
                {
                    Items[value].LeftTabItem.IsChecked = true;
                }
            }
        }

        public StiDockingPanelItemV2 SelectedItem
        {
            get
            {
                return selectedIndex == -1 ? null : Items[selectedIndex];
            }
            // An item not in Items sets the index to -1 and unchecks every bottom tab; an item in
            // Items is selected the same way SelectedIndex does it.
            set
            {
                int index = Items.IndexOf(value);
                if (index != -1)
                {
                    selectedIndex = index;
                    if (this.IsPin)
                    {
                        (Items[index] as ToggleButton).IsChecked = true;
                    }
                    else
                    {
                        Items[index].LeftTabItem.IsChecked = true;
                    }
                }
                else
                {
                    selectedIndex = index;
                    foreach (StiDockingPanelItemV2 item in Items)
                    {
                        (item as ToggleButton).IsChecked = false;
                    }
                }
            }
        }

        public event RoutedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiDockingPanelV2));

        /// <summary>
        /// Runs for each bottom tab that becomes checked. A collapsed column (width 0) reopens at
        /// lastColumnWidth with a 300 minimum, so a remembered width below 300 shows as 300.
        /// </summary>
        void Item_Checked(object sender, RoutedEventArgs e)
        {
            var item = (StiDockingPanelItemV2)sender;
            if (lastSelectedItem == item) return;

            item.ItemContainer.DockingPanel = this;
            PART_Presenter.Content = item.ItemContainer;

            if (column2 != null)
            {
                if (column2.Width.Value == 0.0)
                {
                    column2.Width = new GridLength(lastColumnWidth);
                    column2.MinWidth = 300;
                }
            }
            ShowPresenter = true;

            lastSelectedItem = item;
            // Recomputed with IndexOf so that selectedIndex follows the item even when the check
            // came from a click on the tab.
            selectedIndex = Items.IndexOf(item);

            RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }

        /// <summary>
        /// Closes every left tab's popup first, so none stays open across the switch. Unpinning
        /// unchecks each bottom tab, empties the presenter and saves the column width before
        /// collapsing it; a column dragged to 520, for example, is stored as 520 and reopens at
        /// 520. On re-pinning, SelectPossibleElement checks the first visible item if none is
        /// checked, and Item_Checked then refills the presenter. While unpinned, every item is
        /// hidden, so that call changes nothing.
        /// </summary>
        void OnIsPinChanged()
        {
            for (int i = 0, l = this.items.Count; i < l; i++)
            {
                var item = this.items[i];
                item.LeftTabItem.ClosePopup();

                if (this.IsPin)
                {
                    item.Visibility = Visibility.Visible;
                    item.LeftTabItem.Visibility = Visibility.Hidden;
                }
                else
                {
                    item.Visibility = Visibility.Hidden;
                    item.LeftTabItem.Visibility = Visibility.Visible;

                    item.IsChecked = false;
                }
            }

            if (!IsPin)
            {
                // Carries the current selection over to the left tab. This fails if selectedIndex
                // is -1 or out of range, so the step is skipped then.
                if (selectedIndex >= 0 && selectedIndex < Items.Count)
                    Items[selectedIndex].LeftTabItem.IsChecked = true;

                PART_Presenter.Content = null;
                lastSelectedItem = null;

                if (column2 != null)
                {
                    if (column2.Width.Value != 0.0)
                    {
                        lastColumnWidth = column2.Width.Value;
                        column2.Width = new GridLength(0);
                        column2.MinWidth = 0;
                    }
                }
                ShowPresenter = false;

                RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
            }

            CheckPanelsState();
            SelectPossibleElement();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The old presenter content and header children are detached from the previous
            // template's elements before the new parts are looked up. A WPF element can have only
            // one parent, so they must be free to move into the new template.
            object content = null;

            if (PART_Presenter != null)
            {
                content = PART_Presenter.Content;
                PART_Presenter.Content = null;
            }

            if (leftHeaderPanel != null)
            {
                leftHeaderPanel.Children.Clear();
            }

            if (bottomHeaderPanel != null)
            {
                bottomHeaderPanel.Children.Clear();
            }

            // ActualWidth of the old column, or null on the first apply; it is restored to the new
            // column below.
            double? w = null;
            if (column2 != null) w = column2.ActualWidth;

            PART_Presenter = base.GetTemplateChild("PART_Presenter") as ContentPresenter;
            leftHeaderPanel = base.GetTemplateChild("leftHeaderPanel") as StackPanel;
            bottomHeaderPanel = base.GetTemplateChild("bottomHeaderPanel") as StackPanel;
            column2 = base.GetTemplateChild("column2") as ColumnDefinition;

            if (PART_Presenter != null)
            {
                // From here on, IsPin changes run OnIsPinChanged; before this point the loop below
                // applies the current mode instead.
                isInit = true;

                if (leftHeaderPanel != null)
                {
                    leftHeaderPanel.Children.Clear();
                }
                bottomHeaderPanel.Children.Clear();

                PART_Presenter.Content = null;

                int count = Items.Count;
                for (int index = 0; index < count; index++)
                {
                    var item = Items[index];
                    item.SetDockingPanel(this);

                    if (IsPin)
                    {
                        item.Visibility = Visibility.Visible;
                        item.LeftTabItem.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        item.Visibility = Visibility.Hidden;
                        item.LeftTabItem.Visibility = Visibility.Visible;
                    }

                    bottomHeaderPanel.Children.Add(item);
                    if (leftHeaderPanel != null)
                    {
                        leftHeaderPanel.Children.Add(item.LeftTabItem);
                    }
                    // Removing the handler before adding it keeps one Checked handler per item,
                    // however many times the template is applied.
                    item.Checked -= Item_Checked;
                    item.Checked += Item_Checked;
                }

                // When pinned, checking the selected tab fires Item_Checked, which fills the
                // presenter; when unpinned, only its left tab is checked. The captured content
                // then overrides it.
                if (Items.Count > 0 && selectedIndex != -1)
                {
                    if (IsPin)
                    {
                        (Items[selectedIndex] as ToggleButton).IsChecked = true;
                    }
                    else
                    {
                        Items[selectedIndex].LeftTabItem.IsChecked = true;
                    }
                }

                CheckPanelsState();

                if (content != null) PART_Presenter.Content = content;

                // On a reapply the old width returns with a 300 minimum. On the first apply a
                // pinned panel keeps the template's column width, while an unpinned one collapses
                // the column and hides the presenter.
                if (w != null)
                {
                    if (column2 != null)
                    {
                        column2.Width = new GridLength(w.GetValueOrDefault());
                        column2.MinWidth = 300;
                    }
                }
                else if (!IsPin)
                {
                    if (column2 != null)
                    {
                        column2.Width = new GridLength(0);
                        column2.MinWidth = 0;
                    }

                    ShowPresenter = false;
                }
                // Subscribing only here means that items added before the template are picked up
                // by the loop above instead.
                Items.CollectionChanged -= Items_CollectionChanged;
                Items.CollectionChanged += Items_CollectionChanged;
            }
        }

        /// <summary>
        /// Keeps the header panels in step with Items. Add, Remove and Reset are handled; Replace
        /// and Move leave the panels as they are. Any non-item element throws.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedAction action = e.Action;
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    int i = 0;
                    // The new items are copied into an array first, then each one is wired the
                    // same way as in OnApplyTemplate.
                    int anum = e.NewItems.Count;
                    var anewArray = new object[anum];
                    foreach (var o in e.NewItems)
                    {
                        anewArray[i] = o;
                        i++;
                    }
                    i = 0;
                    while (i < anum)
                    {
                        var item = anewArray[i] as StiDockingPanelItemV2;
                        if (item != null)
                        {
                            item.SetDockingPanel(this);

                            if (IsPin)
                            {
                                item.Visibility = Visibility.Visible;
                                item.LeftTabItem.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                item.Visibility = Visibility.Hidden;
                                item.LeftTabItem.Visibility = Visibility.Visible;
                            }

                            bottomHeaderPanel.Children.Add(item);
                            if (leftHeaderPanel != null)
                            {
                                leftHeaderPanel.Children.Add(item.LeftTabItem);
                            }
                            item.Checked -= Item_Checked;
                            item.Checked += Item_Checked;
                            
                            // An item that is already checked when it is added raises no new
                            // Checked event, so Item_Checked is called directly for it when it is
                            // visible.
                            if (item.Visibility == Visibility.Visible && item.IsChecked == true)
                            {
                                Item_Checked(item, null);
                            }

                            i++;
                        }
                        else
                            throw new Exception($"Type '{anewArray[i].GetType()}' is not supported!");
                    }

                    SelectPossibleElement();
                    CheckPanelsState();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    i = 0;
                    var anum2 = e.OldItems.Count;
                    var anewArray2 = new object[anum2];
                    foreach (var o in e.OldItems)
                    {
                        anewArray2[i] = o;
                        i++;
                    }
                    i = 0;
                    while (i < anum2)
                    {
                        var item = anewArray2[i] as StiDockingPanelItemV2;
                        if (item != null)
                        {
                            item.SetDockingPanel(null);
                            item.Checked -= Item_Checked;
                            // selectedIndex is adjusted after the loop.
                            if (lastSelectedItem == item) lastSelectedItem = null;
                            bottomHeaderPanel.Children.Remove(item);
                            if (leftHeaderPanel != null)
                            {
                                leftHeaderPanel.Children.Remove(item.LeftTabItem);
                            }
                            i++;
                        }
                        else
                            throw new Exception($"Type '{anewArray2[i].GetType()}' is not supported!");
                    }

                    // Example: with 3 items and selectedIndex 2, removing index 0 shifts it to 1.
                    // Removing index 2 leaves 2, which is then clamped to Count - 1 = 1. Removing
                    // the only item gives 0 - 1 = -1, meaning no selection.
                    if (e.OldStartingIndex >= 0 && e.OldStartingIndex < selectedIndex) selectedIndex--;
                    if (selectedIndex >= Items.Count) selectedIndex = Items.Count - 1;

                    // If no remaining visible item is checked, SelectPossibleElement checks the
                    // first visible one, and the cleared lastSelectedItem lets Item_Checked refill
                    // the presenter.
                    SelectPossibleElement();
                    CheckPanelsState();
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // The old items are not reported, so every header still shown is detached.
                    foreach (var child in bottomHeaderPanel.Children)
                    {
                        if (child is StiDockingPanelItemV2 item)
                        {
                            item.SetDockingPanel(null);
                            item.Checked -= Item_Checked;
                        }
                    }
                    bottomHeaderPanel.Children.Clear();
                    leftHeaderPanel?.Children.Clear();
                    // The selection is cleared because no item remains to point at.
                    selectedIndex = -1;
                    lastSelectedItem = null;
                    CheckPanelsState();
                    break;
            }

            // The column is collapsed whenever Items is empty or the panel is unpinned, and reopened
            // at the remembered width otherwise. This runs even for actions the switch does not handle.
            if (column2 != null)
            {
                if (Items.Count == 0)
                    column2.MinWidth = 0;
                column2.Width = Items.Count == 0 || !IsPin ? new GridLength(0) : new GridLength(lastColumnWidth);
            }
        }

        /// <summary>
        /// Sets ShowBottomPanel when any bottom tab is visible and ShowLeftPanel when any left tab
        /// is visible, so the template can hide an empty header strip. When pinned with items, this
        /// gives true for the bottom and false for the left; with no items or no leftHeaderPanel
        /// the matching flag is false.
        /// </summary>
        private void CheckPanelsState()
        {
            bool showPresenter = false;
            for (int index = 0, l = this.bottomHeaderPanel.Children.Count; index < l; index++)
            {
                var item = bottomHeaderPanel.Children[index] as StiDockingPanelItemV2;
                if (item.Visibility == Visibility.Visible)
                {
                    showPresenter = true;
                    break;
                }
            }

            ShowBottomPanel = showPresenter;

            bool showPresenter2 = false;
            if (leftHeaderPanel != null)
            {
                for (int index = 0, l = this.leftHeaderPanel.Children.Count; index < l; index++)
                {
                    var item = leftHeaderPanel.Children[index] as StiDockingPanelLeftItemV2;
                    if (item.Visibility == Visibility.Visible)
                    {
                        showPresenter2 = true;
                        break;
                    }
                }
            }
            ShowLeftPanel = showPresenter2;
        }

        /// <summary>
        /// Keeps a pinned panel from showing no selection: if no visible item is checked, the first
        /// visible one is checked, which calls Item_Checked. It returns at once for an empty
        /// collection, and while unpinned every item is hidden, so nothing is checked.
        /// </summary>
        private void SelectPossibleElement()
        {
            var l = items.Count;
            if (l == 0)
                return;

            var find = false;
            for (var i = 0; i < l; i++)
            {
                var item = items[i];
                if (item.Visibility == Visibility.Visible && item.IsChecked == true)
                {
                    find = true;
                    break;
                }
            }

            if (!find)
            {
                for (var i = 0; i < l; i++)
                {
                    var item = items[i];
                    if (item.Visibility == Visibility.Visible)
                    {
                        item.IsChecked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// IsPinChanged fires on every change, even before the template is applied; the mode switch
        /// itself waits for isInit.
        /// </summary>
        private static void OnIsPinProperty(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var panel = (StiDockingPanelV2)sender;
            if (panel != null) panel.IsPinChanged?.Invoke(sender, EventArgs.Empty);

            if (!panel.isInit) return;
            panel.OnIsPinChanged();
        }

        public event EventHandler IsPinChanged;

        #endregion

        #region Fields
        private bool isInit = false;

        private ObservableCollection<StiDockingPanelItemV2> items;
        public ObservableCollection<StiDockingPanelItemV2> Items => this.items;

        #endregion
    }
}
