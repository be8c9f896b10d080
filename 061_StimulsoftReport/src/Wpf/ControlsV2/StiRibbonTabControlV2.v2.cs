/*
 * Hosts ribbon tabs: a header panel of tab items and tab groups, plus a content presenter that
 * shows the body of the one checked tab. Items holds top-level tabs and groups. OnApplyTemplate
 * moves them into the header panel, hooks their Checked events and checks the stored index, and
 * later Add and Remove changes to Items are mirrored through Items_CollectionChanged.
 * ItemTab_Checked is the single place that swaps the body, unchecks the previous tab, updates the
 * index and raises SelectionChanged. Indexes count tabs flat across groups, and in Win11 mode a
 * rectangle slides under the selected top-level tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonTabControlV2 : Control, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(Visibility), typeof(StiRibbonTabControlV2), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Bubbling routed event raised at the end of ItemTab_Checked, after the body and the index
        /// have been updated.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiRibbonTabControlV2));

        /// <summary>
        /// First five characters of a new GUID, set as GroupName on every tab of this instance so
        /// they share one group name that differs from other instances.
        /// </summary>
        private readonly string guid;
        private ContentPresenter PART_Presenter;
        /// <summary>
        /// Header panel taken from the template. Tabs and groups from Items become its children and
        /// are added and removed alongside Items.
        /// </summary>
        internal StackPanel headerPanel;
        /// <summary>
        /// The tab ItemTab_Checked last accepted. Resetting it to null makes the next Checked event
        /// for any tab be processed rather than skipped as a repeat.
        /// </summary>
        private StiRibbonTabItemV2 lastSelectedItem;
        /// <summary>
        /// Set at the end of a template application that found the presenter. Until then, group add
        /// and remove callbacks return at once.
        /// </summary>
        private bool isInit;

        /// <summary>
        /// Optional template part drawn as the Win11 selection underline. When it is absent, size
        /// tracking and the underline animation are skipped.
        /// </summary>
        private Rectangle rectSelectedItemWin11Mode;

        /// <summary>
        /// Flat index of the selected tab, counting top-level tabs and each tab inside a group in
        /// order. OnApplyTemplate treats -1 as 0.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Top-level entries. Only StiRibbonTabItemV2 and StiRibbonTabItemGroupV2 are accepted; any
        /// other type throws when the list is processed.
        /// </summary>
        private ObservableCollection<Control> items;

        #region class EmptyItem
        /// <summary>
        /// Класс чтобы очищать неиспользуемую память при переключении между вкладками.
        /// </summary>
        private sealed class EmptyItem : ContentPresenter
        {
            /// <summary>
            /// Tab whose body was null when it was selected; this placeholder stands in the
            /// presenter until the body arrives.
            /// </summary>
            private StiRibbonTabItemV2 tabItem;
            /// <summary>
            /// Guards ChangeContent so the body is assigned at most once.
            /// </summary>
            private bool isChanged;

            /// <summary>
            /// Subscribes to BodyChanged so the placeholder swaps in the body once the tab provides
            /// it. ChangeContent or Dispose removes the subscription.
            /// </summary>
            public EmptyItem(StiRibbonTabItemV2 tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += this.TabItem_BodyChanged;
            }
            /// <summary>
            /// Called from ItemTab_Checked when another tab is chosen. It drops the subscription
            /// and both references so this placeholder no longer holds the tab.
            /// </summary>
            public void Dispose()
            {
                this.tabItem.BodyChanged -= this.TabItem_BodyChanged;
                this.Content = null;
                this.tabItem = null;
            }
            /// <summary>
            /// Runs on BodyChanged or when the tab control becomes visible. It shows the tab's body
            /// in place of the placeholder and stops listening.
            /// </summary>
            public void ChangeContent()
            {
                if (this.isChanged)
                    return;

                this.isChanged = true;
                this.Content = this.tabItem.Body;
                this.tabItem.BodyChanged -= this.TabItem_BodyChanged;
            }


            #region Методы: события
            private void TabItem_BodyChanged(object sender, EventArgs e)
            {
                this.ChangeContent();
            }
            #endregion
        }
        #endregion
        #endregion

        #region Properties
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        /// <summary>
        /// The setter stores the flat index and checks the matching tab, which fires
        /// ItemTab_Checked. With no items yet, only the index is stored for OnApplyTemplate to use.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                this.selectedIndex = value;

                if (this.items.Count == 0)
                    return;

                var item = this.GetItemByIndex(value);
                item.IsChecked = true;
            }
        }
        /// <summary>
        /// Write-only. A tab not found in Items is ignored; otherwise the index is stored and the
        /// tab is checked, which runs ItemTab_Checked.
        /// </summary>
        public StiRibbonTabItemV2 SelectedItem
        {
            set
            {
                var index = this.GetIndexByItem(value);

                if (index != -1)
                {
                    this.selectedIndex = index;
                    value.IsChecked = true;
                }
            }
        }
        public ObservableCollection<Control> Items => this.items;
        public Visibility ShowHeader
        {
            get
            {
                return (Visibility)GetValue(ShowHeaderProperty);
            }
            set
            {
                SetValue(ShowHeaderProperty, value);
            }
        }
        #endregion

        #region Events
        public event RoutedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(StiRibbonTabControlV2.SelectionChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(StiRibbonTabControlV2.SelectionChangedEvent, value);
            }
        }
        #endregion

        #region IStiWpfV2Control

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabControlV2;
        }
        #endregion

        #region Constructor

        public StiRibbonTabControlV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);

            this.BorderThickness = StiControlsV2Win11Helper.Thickness0001;

            this.guid = Guid.NewGuid().ToString().Substring(0, 5);
            this.items = new ObservableCollection<Control>();

            // Lets a placeholder shown while the control was hidden receive its tab's body once
            // the control appears.
            this.IsVisibleChanged += this.This_VisibleChanged;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Меняет внешний вид контрола по умолчанию.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Cleare old resources
            if (this.PART_Presenter != null)
                this.PART_Presenter.Content = null;
            // Tabs are removed from the old header panel before the new one is taken, because a
            // WPF element can't be the child of two panels and the later Add would throw.
            if (this.headerPanel != null)
                this.headerPanel.Children.Clear();
            // Cleared so the Checked event for the restored selection is not skipped as a repeat.
            this.lastSelectedItem = null;

            this.PART_Presenter = this.GetTemplateChild("PART_Presenter") as ContentPresenter;
            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;
            this.rectSelectedItemWin11Mode = this.GetTemplateChild("PART_RectSelectedItemWin11Mode") as System.Windows.Shapes.Rectangle;
            // A fresh TranslateTransform gives the RenderTransform.X path of the selection
            // animation a target to animate.
            if (this.rectSelectedItemWin11Mode != null)
                this.rectSelectedItemWin11Mode.RenderTransform = new TranslateTransform();

            // All the item wiring below depends on the presenter part. Without it the items stay
            // detached and isInit stays false.
            if (this.PART_Presenter != null)
            {
                this.headerPanel.Children.Clear();
                this.PART_Presenter.Content = null;

                foreach (Control el in Items)
                {
                    if (el is StiRibbonTabItemV2 tabItem)
                    {
                        // Unchecked first so the selection restored at the end raises Checked
                        // again.
                        tabItem.IsChecked = false;
                        tabItem.GroupName = this.guid;
                        this.headerPanel.Children.Add(tabItem);
                        // Unsubscribing before subscribing keeps a single handler across repeated
                        // template application.
                        tabItem.Checked -= ItemTab_Checked;
                        tabItem.Checked += ItemTab_Checked;
                        continue;
                    }

                    if (el is StiRibbonTabItemGroupV2 gr)
                    {
                        // Passes this control and the shared group name to the group.
                        gr.SetParent(this, this.guid);
                        this.headerPanel.Children.Add(gr);
                        for (int i = 0, n = gr.Items.Count; i < n; i++)
                        {
                            var tab = gr.Items[i];
                            tab.GroupName = this.guid;
                            tab.Checked -= this.ItemTab_Checked;
                            tab.Checked += this.ItemTab_Checked;

                            // When a tab is resized, the underline is re-placed under the selected
                            // tab, since its position depends on the widths before it.
                            if (this.rectSelectedItemWin11Mode != null)
                                tab.SizeChanged += this.TabItem_SizeChanged;
                        }
                        continue;
                    }

                    // An item of any other type aborts template application.
                    throw new Exception($"Type '{el.GetType()}' is not supported!");
                }

                if (this.Items.Count > 0)
                {
                    // An index of -1 falls back to the first tab.
                    if (this.selectedIndex == -1)
                        this.selectedIndex = 0;

                    var item = this.GetItemByIndex(this.selectedIndex);

                    if (item != null)
                    {
                        // Unchecking and then rechecking ensures a Checked event even if the tab
                        // was already checked, so the body and underline get set up.
                        item.IsChecked = false;
                        item.IsChecked = true;
                    }
                }

                // From here on, live changes to Items go through Items_CollectionChanged, again
                // with a single subscription.
                this.Items.CollectionChanged -= this.Items_CollectionChanged;
                this.Items.CollectionChanged += this.Items_CollectionChanged;

                // ApplyParent gives every top-level tab and group a reference back to this
                // control.
                this.ApplyParent();

                this.isInit = true;
            }
        }
        private void ApplyParent()
        {
            foreach (var obj in this.items)
            {
                if (obj is StiRibbonTabItemV2 ti)
                    ti.SetParentTabControl(this);

                else if (obj is StiRibbonTabItemGroupV2 tg)
                    tg.SetParentTabControl(this);
            }
        }

        /// <summary>
        /// Asks the selected tab to recompute its overflow. Does nothing when the index is -1 or
        /// matches no tab.
        /// </summary>
        public void RefreshControlsOverflowSize()
        {
            if (this.selectedIndex == -1)
                return;

            var item = this.GetItemByIndex(this.selectedIndex);
            if (item != null)
                item.RefreshControlsOverflowSize();
        }


        /// <summary>
        /// Called for a tab added to a group after initialization: it joins the shared group name
        /// and its Checked event is hooked.
        /// </summary>
        internal void AddTabItemToGroup(StiRibbonTabItemGroupV2 group, StiRibbonTabItemV2 item, int startingIndex)
        {
            if (!this.isInit)
                return;

            item.GroupName = this.guid;

            item.Checked -= this.ItemTab_Checked;
            item.Checked += this.ItemTab_Checked;
        }
        /// <summary>
        /// Called for a tab removed from a group. If it was the checked tab, a visible tab is
        /// selected first and then the removed tab is unchecked.
        /// </summary>
        internal void RemoveTabItemFromGroup(StiRibbonTabItemGroupV2 group, StiRibbonTabItemV2 item, int startingIndex)
        {
            if (!this.isInit)
                return;

            item.Checked -= this.ItemTab_Checked;

            if (item.IsChecked == true)
            {
                // With lastSelectedItem null, the handler accepts the new tab and does not uncheck
                // the removed one itself; the next line does that.
                this.lastSelectedItem = null;
                this.SelectDefaultItem();
                item.IsChecked = false;
            }
        }

        // Ищет первый не скрытый объект и ставит его активным.
        private void SelectDefaultItem()
        {
            // A group that is not Visible is skipped as a whole. If no visible tab exists, nothing
            // gets checked.
            foreach (Control el in this.items)
            {
                if (el is StiRibbonTabItemV2 tabItem)
                {
                    if (tabItem.Visibility == Visibility.Visible)
                    {
                        tabItem.IsChecked = true;
                        return;
                    }
                    continue;
                }

                if (el is StiRibbonTabItemGroupV2 gr)
                {
                    if (gr.Visibility != Visibility.Visible)
                        continue;

                    for (int i = 0, n = gr.Items.Count; i < n; i++)
                    {
                        var tabGroup = gr.Items[i];
                        if (tabGroup.Visibility == Visibility.Visible)
                        {
                            tabGroup.IsChecked = true;
                            return;
                        }
                    }
                    continue;
                }

                // An entry of any other type throws.
                throw new Exception("type is not found!");
            }
        }

        /// <summary>
        /// Walks Items with a flat counter: a top-level tab takes one slot and a group takes one
        /// slot per child. Example: [A, group{B, C}, D] maps 0→A, 1→B, 2→C, 3→D. An index past the
        /// end returns null.
        /// </summary>
        private StiRibbonTabItemV2 GetItemByIndex(int elIndex)
        {
            var index = -1;

            for (int indexMain = 0, n = items.Count; indexMain < n; indexMain++)
            {
                index++;
                var mainEl = this.items[indexMain];

                if (mainEl is StiRibbonTabItemV2 tabItem)
                {
                    if (index == elIndex)
                        return tabItem;
                }
                else if (mainEl is StiRibbonTabItemGroupV2 gr)
                {
                    // Undoes the outer increment so the group itself takes no slot.
                    index--;
                    for (int i = 0; i < gr.Items.Count; i++)
                    {
                        index++;
                        var temp = gr.Items[i];

                        // A null child still uses a slot but is never returned.
                        if (temp != null)
                        {
                            if (index == elIndex)
                                return temp;
                        }
                    }
                }
                else
                {
                    throw new Exception("Type is not supported!");
                }
            }

            return null;
        }

        /// <summary>
        /// Inverse of GetItemByIndex using the same counting. Returns -1 when the tab is neither in
        /// Items nor in any group.
        /// </summary>
        private int GetIndexByItem(StiRibbonTabItemV2 el)
        {
            var index = 0;

            for (int indexMain = 0, n = this.items.Count; indexMain < n; indexMain++)
            {
                var mainEl = this.items[indexMain];

                if (mainEl is StiRibbonTabItemV2 tabItem)
                {
                    if (tabItem == el)
                        return index;
                    index++;
                }
                else if (mainEl is StiRibbonTabItemGroupV2 gr)
                {
                    for (int i = 0, n1 = gr.Items.Count; i < n1; i++)
                    {
                        var item = gr.Items[i];
                        if (item == el)
                            return index;
                        index++;
                    }
                }
                else
                {
                    throw new Exception("Type is not supported!");
                }
            }

            return -1;
        }

        #region Win11 Selection
        /// <summary>
        /// Moves the underline below newItem, inset 10 on each side. Example: panel left margin 4,
        /// one preceding item 80 wide, target 100 wide: X = 4 + 80 + 10 = 94 and width = 100 − 20 =
        /// 80.
        /// </summary>
        private void UpdateSelectionRectWin11Mode(StiRibbonTabItemV2 newItem)
        {
            if (this.rectSelectedItemWin11Mode == null || this.headerPanel == null)
                return;

            var left = this.headerPanel.Margin.Left;

            // Only top-level entries are walked, so a tab inside a group is never matched and the
            // underline stays where it is.
            foreach (var el in this.items)
            {
                if (el == newItem)
                {
                    var width = el.ActualWidth - 20;
                    // A tab 20 wide or less, for example before layout, leaves the underline
                    // unchanged.
                    if (width <= 0)
                        return;

                    // Opacity 0 marks the first placement: the underline jumps straight into
                    // position and is shown. Later moves animate position and width over 150 ms.
                    if (this.rectSelectedItemWin11Mode.Opacity == 0)
                    {
                        this.rectSelectedItemWin11Mode.Width = width;
                        this.rectSelectedItemWin11Mode.RenderTransform = new TranslateTransform(left + 10, 0);
                        this.rectSelectedItemWin11Mode.Opacity = 1;
                    }
                    else
                    {
                        var animationL = new System.Windows.Media.Animation.DoubleAnimation()
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = left + 10,
                        };
                        Storyboard.SetTarget(animationL, this.rectSelectedItemWin11Mode);
                        Storyboard.SetTargetProperty(animationL, new PropertyPath("RenderTransform.X"));

                        var animationW = new System.Windows.Media.Animation.DoubleAnimation()
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = width,
                        };
                        Storyboard.SetTarget(animationW, this.rectSelectedItemWin11Mode);
                        Storyboard.SetTargetProperty(animationW, new PropertyPath("Width"));

                        var storyboard = new Storyboard();
                        storyboard.Children.Add(animationW);
                        storyboard.Children.Add(animationL);

                        storyboard.Begin();
                    }
                    return;
                }

                // Each preceding entry's width moves the left edge along.
                left += el.ActualWidth;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Any tracked tab resize re-places the underline for the currently selected tab.
        /// </summary>
        private void TabItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var tabItem = (StiRibbonTabItemV2)sender;

            if (this.lastSelectedItem != null)
                this.UpdateSelectionRectWin11Mode(this.lastSelectedItem);
        }

        /// <summary>
        /// On becoming visible, a placeholder still in the presenter is replaced by its tab's body.
        /// </summary>
        private void This_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                if (this.PART_Presenter != null && this.PART_Presenter.Content is EmptyItem emptyItem)
                    emptyItem.ChangeContent();
            }
        }

        /// <summary>
        /// Вызывается, когда элемент в slot получает IsChecked = true.
        /// </summary>
        private void ItemTab_Checked(object sender, RoutedEventArgs e)
        {
            var item = (StiRibbonTabItemV2)sender;

            // A repeated Checked event for the already selected tab is ignored, so nothing is
            // rebuilt.
            if (this.lastSelectedItem == item)
                return;

            this.UpdateSelectionRectWin11Mode(item);

            //Clear memory
            var emptyItem = this.PART_Presenter.Content as EmptyItem;
            // A previous placeholder is detached from the presenter and disposed so it drops its
            // BodyChanged subscription. The new tab's body is then shown, or a new placeholder
            // when that body is null.
            if (emptyItem != null)
            {
                this.PART_Presenter.Content = null;
                emptyItem.Dispose();
            }
            //Clear memory

            this.PART_Presenter.Content = item.Body ?? new EmptyItem(item);

            // Unchecks the previously selected tab so a single tab stays checked.
            if (this.lastSelectedItem != null)
                this.lastSelectedItem.IsChecked = false;

            this.lastSelectedItem = item;
            // The stored index counts tabs across groups.
            this.selectedIndex = this.GetIndexByItem(item);

            this.RaiseEvent(new RoutedEventArgs(StiRibbonTabControlV2.SelectionChangedEvent));
        }

        /// <summary>
        /// Mirrors Add and Remove on Items into the header panel and the Checked subscriptions.
        /// Other actions such as Replace, Move or Reset are not handled here.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        int ind1 = 0, ind1Max = e.NewItems.Count;
                        var items1 = new Control[ind1Max];
                        foreach (Control item in e.NewItems)
                        {
                            items1[ind1] = item;
                            ind1++;
                        }

                        ind1 = 0;
                        while (ind1 < ind1Max)
                        {
                            var el = items1[ind1];

                            if (el is StiRibbonTabItemV2 tabItem)
                            {
                                // Sets the parent directly, since ApplyParent runs only during
                                // OnApplyTemplate.
                                tabItem.SetParentTabControl(this);
                                tabItem.GroupName = this.guid;
                                // Appended to the end of the header panel, whatever position the
                                // item took in Items.
                                this.headerPanel.Children.Add(tabItem);
                                tabItem.Checked -= ItemTab_Checked;
                                tabItem.Checked += ItemTab_Checked;

                                if (this.rectSelectedItemWin11Mode != null)
                                    tabItem.SizeChanged += this.TabItem_SizeChanged;

                                ind1++;
                                continue;
                            }

                            if (el is StiRibbonTabItemGroupV2 gr)
                            {
                                gr.SetParent(this, this.guid);

                                this.headerPanel.Children.Add(gr);
                                for (int i = 0, n = gr.Items.Count; i < n; i++)
                                {
                                    var tab = gr.Items[i];
                                    tab.GroupName = this.guid;
                                    tab.Checked -= this.ItemTab_Checked;
                                    tab.Checked += this.ItemTab_Checked;

                                    if (this.rectSelectedItemWin11Mode != null)
                                        tab.SizeChanged += this.TabItem_SizeChanged;
                                }

                                ind1++;
                                continue;
                            }

                            throw new Exception($"Type '{el.GetType()}' is not supported!");
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        int ind1 = 0, ind1Max = e.OldItems.Count;
                        var items1 = new Control[ind1Max];
                        foreach (Control item in e.OldItems)
                        {
                            items1[ind1] = item;
                            ind1++;
                        }

                        // Set when a removed tab, or any tab of a removed group, was checked. A
                        // replacement is then chosen once, after all removals.
                        bool select = false;

                        ind1 = 0;
                        while (ind1 < ind1Max)
                        {
                            var el = items1[ind1];

                            if (el is StiRibbonTabItemV2 tabItem)
                            {
                                tabItem.Checked -= ItemTab_Checked;
                                this.headerPanel.Children.Remove(tabItem);

                                if (tabItem.IsChecked == true)
                                    select = true;

                                ind1++;
                                continue;
                            }

                            if (el is StiRibbonTabItemGroupV2 gr)
                            {
                                for (int i = 0, n = gr.Items.Count; i < n; i++)
                                {
                                    var tab = gr.Items[i];
                                    tab.Checked -= this.ItemTab_Checked;

                                    if (tab.IsChecked == true)
                                        select = true;
                                }

                                this.headerPanel.Children.Remove(gr);

                                ind1++;
                                continue;
                            }

                            throw new Exception($"Type '{el.GetType()}' is not supported!");
                        }

                        // SelectDefaultItem checks the first visible remaining tab, if any.
                        if (select)
                            this.SelectDefaultItem();

                        break;
                    }
            }
        }
        #endregion
        #endregion
    }
}
