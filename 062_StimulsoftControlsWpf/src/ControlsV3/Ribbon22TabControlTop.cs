/*
 * Hosts a row of top-level ribbon tab headers and shows the body of the checked tab. Once the
 * template is applied, each Ribbon22TabItemTop in Items is moved into the header panel and hooked
 * to ItemTab_Checked. That handler swaps the presenter content, slides the selection rectangle
 * under the new header, unchecks the previous tab and raises SelectionChanged. Later additions and
 * removals in Items are copied into the header panel, and removing the checked tab checks the
 * first visible one. A tab without a body gets a placeholder that takes the body once it is
 * assigned, and Items may hold only Ribbon22TabItemTop, since other controls make the methods
 * throw.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
// ReSharper disable UnusedVariable
// ReSharper disable RedundantAssignment
// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable RedundantNameQualifier
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ribbon Item
    /// </summary>
    [DesignTimeVisible(false)]
    [System.Windows.Markup.ContentProperty(nameof(Items))]
    public sealed class Ribbon22TabControlTop : Control, IStiWpfV3Control
    {
        #region Constructor
        /// <summary>
        /// Loads the theme and watches visibility, so a placeholder still waiting for a body can
        /// fill itself in when the control is shown again.
        /// </summary>
        public Ribbon22TabControlTop() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.IsVisibleChanged += This_VisibleChanged;
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22TabControlTop;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tab items in display order; only Ribbon22TabItemTop instances are accepted, and anything
        /// else throws when the items are processed. Changes to this collection are tracked only
        /// after the template has been applied.
        /// </summary>
        public ObservableCollection<Control> Items { get; set; } = new ObservableCollection<Control>();

        /// <summary>
        /// Header visibility, Visible by default; this class only stores it and never reads it.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register(
            "ShowHeader",
            typeof(Visibility),
            typeof(Ribbon22TabControlTop),
            new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Template part that shows the selected tab's body or an EmptyItem placeholder.
        /// </summary>
        private ContentPresenter PART_Presenter;
        private StackPanel headerPanel;
        /// <summary>
        /// Tab handled last by ItemTab_Checked; used to skip a repeat check of the same tab and to
        /// uncheck it when another tab is checked.
        /// </summary>
        private Ribbon22TabItemTop lastSelectedItem;
        /// <summary>
        /// Selection marker under the checked header; optional, and all rectangle work is skipped
        /// when the template lacks it.
        /// </summary>
        private System.Windows.Shapes.Rectangle rectSelectedItem;
        /// <summary>
        /// Selected position in Items; kept even before the template exists so OnApplyTemplate can
        /// check that tab.
        /// </summary>
        private int selectedIndex = 0;

        /// <summary>
        /// Bubbling event raised after each change of checked tab, once the body and selectedIndex
        /// have been updated.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Ribbon22TabControlTop));
        #endregion

        #region Methods
        /// <summary>
        /// Checks the first tab whose Visibility is Visible and stops; hidden or collapsed tabs are
        /// skipped, and nothing is checked if no tab is visible. A non-tab item met before a
        /// visible tab throws.
        /// </summary>
        private void SelectDefaultItem()
        {
            foreach (var item in Items)
            {
                if (item is Ribbon22TabItemTop ribbonTabItem)
                {
                    if (ribbonTabItem.Visibility == Visibility.Visible)
                    {
                        ribbonTabItem.IsChecked = true;
                        return;
                    }
                }
                else
                    throw new Exception("type is not found!");
            }
        }

        /// <summary>
        /// Returns the tab at position elIndex, or null when the index is negative or past the end.
        /// Because every item must be a tab, num always equals i, and a non-tab item before the
        /// target throws.
        /// </summary>
        private Ribbon22TabItemTop GetItemByIndex(int elIndex)
        {
            int num = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                num++;
                if (Items[i] is Ribbon22TabItemTop item)
                {
                    if (num == elIndex)
                        return item;
                }
                else
                    throw new Exception("Type is not supported!");
            }
            return null;
        }

        /// <summary>
        /// Returns the position of el in Items, or -1 when it is not there. index counts only tabs,
        /// but since any other item throws, it matches the plain list position.
        /// </summary>
        private int GetIndexByItem(Ribbon22TabItemTop el)
        {
            int i = -1;
            int num = Items.Count;
            int index = 0;
            while (i < num - 1)
            {
                ++i;
                if (Items[i] is Ribbon22TabItemTop item)
                {
                    if (item == el)
                        return index;

                    index++;
                }
                else
                    throw new Exception("Type is not supported!");
            }
            return -1;
        }

        /// <summary>
        /// Moves the selection rectangle under newItem. x starts at the header panel's left margin
        /// and adds the width of each preceding item, and the rectangle is inset 10 px on each
        /// side. Example: margin 5, a first tab 80 wide and a selected second tab 100 wide give x =
        /// 85, a rectangle at 95 and a width of 80.
        /// </summary>
        private void UpdateSelectionRectWin11Mode(Ribbon22TabItemTop newItem)
        {
            if (rectSelectedItem is null || headerPanel is null)
                return;

            double x = headerPanel.Margin.Left;
            foreach (var el in Items)
            {
                if (el == newItem)
                {
                    double width = el.ActualWidth - 20;

                    // A header 20 px wide or less, for example one not yet measured, leaves the
                    // rectangle where it is; TabItem_SizeChanged calls back here once the width
                    // changes.
                    if (width <= 0)
                        return;

                    // While the rectangle is fully transparent it is placed and shown at once;
                    // after that, moves are animated.
                    if (rectSelectedItem.Opacity == 0)
                    {
                        rectSelectedItem.Width = width;
                        rectSelectedItem.RenderTransform = new TranslateTransform(x + 10, 0);
                        rectSelectedItem.Opacity = 1;
                    }
                    else
                    {
                        // Position and width animate together over 150 ms; the RenderTransform.X
                        // path needs the TranslateTransform assigned in OnApplyTemplate or above.
                        var posAnimation = new System.Windows.Media.Animation.DoubleAnimation
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = x + 10
                        };

                        Storyboard.SetTarget(posAnimation, rectSelectedItem);
                        Storyboard.SetTargetProperty(posAnimation, new PropertyPath("RenderTransform.X"));

                        var widthAnimation = new System.Windows.Media.Animation.DoubleAnimation
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = width
                        };

                        Storyboard.SetTarget(widthAnimation, rectSelectedItem);
                        Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));

                        System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
                        storyboard.Children.Add(widthAnimation);
                        storyboard.Children.Add(posAnimation);
                        storyboard.Begin();
                    }
                    return;
                }
                // Every item before newItem widens the offset by its full width, so this relies on
                // Items and the header panel being in the same order.
                x += el.ActualWidth;
            }
        }
        #endregion

        #region Events methods
        /// <summary>
        /// Re-aligns the rectangle whenever any tab header resizes, since a resize earlier in the
        /// row shifts the checked tab's offset.
        /// </summary>
        private void TabItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (lastSelectedItem is not null)
                UpdateSelectionRectWin11Mode(lastSelectedItem);
        }

        /// <summary>
        /// When the control becomes visible and a placeholder is shown, it is asked to take its
        /// tab's body; ChangeContent does nothing while the body is still null.
        /// </summary>
        private void This_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue && PART_Presenter is not null)
            {
                if (PART_Presenter.Content is EmptyItem item)
                    item.ChangeContent();
            }
        }

        /// <summary>
        /// Runs when a tab header is checked, and re-checking the current tab is ignored. The old
        /// placeholder is detached before Dispose so it stops listening to its tab. Then the new
        /// body or a new placeholder is shown, the previous tab is unchecked, and the index and
        /// event are updated.
        /// </summary>
        private void ItemTab_Checked(object sender, RoutedEventArgs e)
        {
            var item = (Ribbon22TabItemTop)sender;
            if (lastSelectedItem == item)
                return;

            UpdateSelectionRectWin11Mode(item);

            //To clean the container before we put the new one
            if (PART_Presenter.Content is EmptyItem emptyItem)
            {
                PART_Presenter.Content = null;
                emptyItem.Dispose();
            }

            // A tab without a body gets an EmptyItem, which shows the body once it is set.
            PART_Presenter.Content = item.Body ?? new EmptyItem(item);

            if (lastSelectedItem is not null)
                lastSelectedItem.IsChecked = false;

            lastSelectedItem = item;
            // IndexOf counts every item, which matches GetItemByIndex because all items are tabs.
            selectedIndex = Items.IndexOf(item);
            RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }
        #endregion

        #region Events
        /// <summary>
        /// Rebuilds the control from a new template. The old presenter and header panel are emptied
        /// first so the tabs can be added to the new panel. lastSelectedItem is reset so the
        /// re-check below is not skipped as a repeat.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (PART_Presenter is not null)
                PART_Presenter.Content = null;

            if (headerPanel is not null)
                headerPanel.Children.Clear();

            lastSelectedItem = null;

            this.PART_Presenter = GetTemplateChild("PART_Presenter") as ContentPresenter;
            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;
            this.rectSelectedItem = this.GetTemplateChild("PART_RectSelectedItem") as System.Windows.Shapes.Rectangle;
            // The rectangle gets its own TranslateTransform so the RenderTransform.X animation has
            // a target.
            if (this.rectSelectedItem is not null)
                this.rectSelectedItem.RenderTransform = new TranslateTransform();

            if (PART_Presenter is not null)
            {
                headerPanel.Children.Clear();
                PART_Presenter.Content = null;

                foreach (var el in Items)
                {
                    if (el is Ribbon22TabItemTop ribbonTabItem)
                    {
                        ribbonTabItem.IsChecked = false;
                        headerPanel.Children.Add(ribbonTabItem);
                        // Removing before adding keeps one subscription per tab when the template
                        // is applied more than once.
                        ribbonTabItem.Checked -= ItemTab_Checked;
                        ribbonTabItem.Checked += ItemTab_Checked;
                        ribbonTabItem.SizeChanged -= TabItem_SizeChanged;
                        ribbonTabItem.SizeChanged += TabItem_SizeChanged;
                    }
                    else
                        throw new Exception($"Type '{el.GetType()}' is not supported!");
                }

                if (Items.Count > 0)
                {
                    // An index of -1 falls back to the first tab.
                    if (selectedIndex == -1)
                        selectedIndex = 0;

                    var item = GetItemByIndex(selectedIndex);
                    if (item is not null)
                    {
                        // Setting false and then true guarantees a transition, so Checked fires
                        // and ItemTab_Checked shows the body; an index with no tab leaves nothing
                        // checked.
                        item.IsChecked = false;
                        item.IsChecked = true;
                    }
                }

                // Collection tracking starts only here; items added before the template exists are
                // handled by the loop above instead.
                Items.CollectionChanged -= Items_CollectionChanged;
                Items.CollectionChanged += Items_CollectionChanged;
            }
        }

        public event RoutedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        /// <summary>
        /// Setting stores the index even while Items is empty or the index is out of range, and
        /// checks the matching tab when one exists. ItemTab_Checked then stores the same index
        /// again and raises SelectionChanged.
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                selectedIndex = value;

                if (Items.Count == 0)
                    return;

                var item = GetItemByIndex(value);
                if (item is not null)
                    item.IsChecked = true;
            }
            get
            {
                return selectedIndex;
            }
        }

        /// <summary>
        /// Write-only, and a tab not found in Items is ignored. Otherwise its index is stored and
        /// it is checked, which runs ItemTab_Checked.
        /// </summary>
        public Ribbon22TabItemTop SelectedItem
        {
            set
            {
                var index = this.GetIndexByItem(value);

                if (index != -1)
                {
                    selectedIndex = index;
                    value.IsChecked = true;
                }
            }
        }

        public Visibility ShowHeader
        {
            get { return (Visibility)GetValue(ShowHeaderProperty); }
            set { SetValue(ShowHeaderProperty, value); }
        }

        /// <summary>
        /// Copies changes in Items into the header panel. Only Add and Remove are handled, and
        /// other actions leave the panel as it is.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        int numTabItems = 0;
                        int numEls = e.NewItems.Count;
                        // New items are copied to an array first and then inserted one by one at
                        // NewStartingIndex plus their offset, so the header order follows Items.
                        // Example: two tabs added at index 3 go to panel slots 3 and 4.
                        Control[] tabItems = new Control[numEls];
                        foreach (var el in e.NewItems)
                        {
                            tabItems[numTabItems] = (Control)el;
                            numTabItems++;
                        }
                        numTabItems = 0;
                        while (numTabItems < numEls)
                        {
                            Control el = tabItems[numTabItems];
                            if (el is Ribbon22TabItemTop ribbonTabItem)
                            {
                                headerPanel.Children.Insert(e.NewStartingIndex + numTabItems, ribbonTabItem);
                                ribbonTabItem.Checked -= ItemTab_Checked;
                                ribbonTabItem.Checked += ItemTab_Checked;

                                // The SizeChanged hook is added only when a selection rectangle
                                // exists, since its handler only moves the rectangle.
                                if (rectSelectedItem is not null)
                                    ribbonTabItem.SizeChanged += TabItem_SizeChanged;
                            }
                            else
                                throw new Exception($"Type '{el.GetType()}' is not supported!");

                            numTabItems++;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        int numTabItems = 0;
                        int numEls = e.OldItems.Count;
                        Control[] tabItems = new Control[numEls];
                        foreach (var el in e.OldItems)
                        {
                            tabItems[numTabItems] = (Control)el;
                            numTabItems++;
                        }
                        bool isCheckFound = false;
                        numTabItems = 0;
                        while (numTabItems < numEls)
                        {
                            Control el = tabItems[numTabItems];
                            if (el is Ribbon22TabItemTop ribbonTabItem)
                            {
                                ribbonTabItem.Checked -= ItemTab_Checked;
                                headerPanel.Children.Remove(ribbonTabItem);
                                if (ribbonTabItem.IsChecked == true)
                                    isCheckFound = true;
                                numTabItems++;
                            }
                            else
                                throw new Exception($"Type '{el.GetType()}' is not supported!");
                        }
                        // If any removed tab was the checked one, the first visible remaining tab
                        // is checked after all removals.
                        if (isCheckFound)
                            SelectDefaultItem();
                    }
                    break;
            }
        }
        #endregion

        #region EmptyItem Class
        private sealed class EmptyItem : ContentPresenter
        {
            Ribbon22TabItemTop tabItem;
            private bool isChanged;

            public EmptyItem(Ribbon22TabItemTop tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += TabItem_BodyChanged;
            }

            public void Dispose()
            {
                tabItem.BodyChanged -= TabItem_BodyChanged;
                Content = null;
                tabItem = null;
            }

            public void ChangeContent()
            {
                // isChanged makes the switch happen only once; a null body leaves the placeholder
                // empty and still subscribed.
                if (isChanged || tabItem.Body is null)
                    return;
                isChanged = true;

                Content = tabItem.Body;
                tabItem.BodyChanged -= TabItem_BodyChanged;
            }

            private void TabItem_BodyChanged(object sender, EventArgs e)
            {
                ChangeContent();
            }
        }
        #endregion
    }
}
