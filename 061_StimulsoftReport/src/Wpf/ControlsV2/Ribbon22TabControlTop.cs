/*
 * Builds a ribbon tab strip in which each entry of Items must be a Ribbon22TabItemTop.
 * OnApplyTemplate copies Items into the template's header panel and hooks each item's Checked and
 * SizeChanged events. From then on, Items_CollectionChanged keeps the panel in step with Items.
 * When a tab becomes checked, ItemTab_Checked shows that tab's Body in PART_Presenter, unchecks
 * the previous tab and raises SelectionChanged. If Body is still null, it shows an EmptyItem
 * placeholder instead, which fills itself in once Body is set. UpdateSelectionRectWin11Mode moves
 * an optional underline rectangle under the selected header, animating the move after the first
 * placement.
 */
#region Using
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    [System.Windows.Markup.ContentProperty(nameof(Items))]
    public sealed class Ribbon22TabControlTop : Control, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Shows the selected tab's Body or an EmptyItem placeholder. It stays null until a
        /// template provides PART_Presenter.
        /// </summary>
        private ContentPresenter PART_Presenter;
        /// <summary>
        /// Holds the tab headers in the same order as Items, so a position in Items is also a
        /// position in the panel.
        /// </summary>
        private StackPanel headerPanel;
        /// <summary>
        /// Holds the tab whose Checked event was handled last. It lets a repeated Checked on the
        /// same tab be ignored and lets the previous tab be unchecked. OnApplyTemplate resets it to
        /// null.
        /// </summary>
        private Ribbon22TabItemTop lastSelectedItem;
        /// <summary>
        /// This template part is optional. When it is missing, no underline is drawn, and tabs
        /// added later get no SizeChanged handler.
        /// </summary>
        private Rectangle rectSelectedItem;
        /// <summary>
        /// Holds a position in Items. It starts at 0 and is applied to a tab only once items and a
        /// template exist.
        /// </summary>
        private int selectedIndex;

        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(Visibility), typeof(Ribbon22TabControlTop), new FrameworkPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Bubbles from this control after the presenter has switched to the newly checked tab.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Ribbon22TabControlTop));

        /// <summary>
        /// Only Ribbon22TabItemTop entries are accepted; any other Control makes the handlers
        /// throw. Changes are mirrored into the header panel only after OnApplyTemplate has
        /// subscribed to CollectionChanged.
        /// </summary>
        public ObservableCollection<Control> Items { get; set; } = new ObservableCollection<Control>();
        #endregion

        #region Methods
        public Ribbon22TabControlTop()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // Only the bottom edge of the border gets a thickness, assuming Thickness0001 means
            // left, top, right, bottom = 0, 0, 0, 1.
            this.BorderThickness = StiControlsV2Win11Helper.Thickness0001;
            // Becoming visible gives a waiting EmptyItem placeholder another chance to pick up its
            // tab's Body.
            this.IsVisibleChanged += This_VisibleChanged;
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22TabControlTop;
        }
        #endregion

        #region Properties
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                // The value is stored before the empty check. An index set before any items exist
                // is therefore still used when OnApplyTemplate selects a tab.
                this.selectedIndex = value;
                if (Items.Count == 0) return;
                // GetItemByIndex returns null when the value is outside 0 to Items.Count - 1.
                var item = GetItemByIndex(value);
                item.IsChecked = true;
            }
        }

        public Ribbon22TabItemTop SelectedItem
        {
            set
            {
                // The result is -1 when the tab is not in Items; in that case the setter changes
                // nothing.
                int index = GetIndexByItem(value);
                if (index != -1)
                {
                    this.selectedIndex = index;
                    // If the tab is already checked, no Checked event follows, so the presenter
                    // keeps its current content.
                    value.IsChecked = true;
                }
            }
        }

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
                AddHandler(SelectionChangedEvent, value);
            }
            remove
            {
                RemoveHandler(SelectionChangedEvent, value);
            }
        }
        #endregion

        #region Handlers
        private void This_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This only acts when the control turns visible while the presenter still holds a
            // placeholder. ChangeContent does nothing if Body is still null.
            if ((bool)e.NewValue && PART_Presenter != null && PART_Presenter.Content is EmptyItem)
            {
                var emptyItem = (EmptyItem)PART_Presenter.Content;
                emptyItem.ChangeContent();
            }
        }

        private void ItemTab_Checked(object sender, RoutedEventArgs e)
        {
            var item = (Ribbon22TabItemTop)sender;
            // A Checked event for the tab that is already current is ignored. This avoids
            // rebuilding the presenter and re-raising SelectionChanged.
            if (lastSelectedItem == item)
                return;

            // The underline moves before the content swap. If the header has no measured width
            // yet, TabItem_SizeChanged retries later.
            UpdateSelectionRectWin11Mode(item);

            //clear empty
            var emptyItem = PART_Presenter.Content as EmptyItem;
            // The old placeholder is detached and disposed, so it drops its BodyChanged
            // subscription on its tab.
            if (emptyItem != null)
            {
                PART_Presenter.Content = null;
                emptyItem.Dispose();
            }

            // A tab without a Body gets a placeholder that swaps in the Body as soon as the tab
            // raises BodyChanged.
            this.PART_Presenter.Content = item.Body ?? new EmptyItem(item);
            
            // The previous tab is unchecked explicitly. Its Checked handler is not involved,
            // because only Checked is subscribed.
            if (lastSelectedItem != null)
                lastSelectedItem.IsChecked = false;
            
            lastSelectedItem = item;

            // IndexOf gives -1 if the tab was checked while not in Items.
            this.selectedIndex = this.Items.IndexOf(item);

            this.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    int count = 0;
                    // The new items are copied to an array before the header panel is touched.
                    int lenght = e.NewItems.Count;
                    var buffer = new Control[lenght];

                    foreach (Control item in e.NewItems)
                    {
                        buffer[count] = item;
                        count++;
                    }

                    count = 0;
                    while (count < lenght)
                    {
                        var item = buffer[count];
                        switch (item)
                        {
                            case Ribbon22TabItemTop ribbonTabItem:

                                // Each new tab goes to the matching panel position. For example,
                                // NewStartingIndex 2 with two new tabs puts them at panel
                                // positions 2 and 3.
                                this.headerPanel.Children.Insert(e.NewStartingIndex + count, ribbonTabItem);
                                // The handler is removed before it is added, so a tab that is
                                // added again never gets a second handler.
                                ribbonTabItem.Checked -= ItemTab_Checked;
                                ribbonTabItem.Checked += ItemTab_Checked;

                                // The resize hook is added only when an underline rectangle
                                // exists, because the hook only serves to reposition it.
                                if (this.rectSelectedItem != null)
                                    ribbonTabItem.SizeChanged += TabItem_SizeChanged;

                                count++;
                                break;

                            default:
                                // Tabs earlier in the same batch stay inserted when a later entry
                                // throws.
                                throw new Exception($"Type '{item.GetType()}' is not supported!");
                        }
                    }
                }
                break;

                // Only Add and Remove update the header panel; other collection actions leave it
                // as it is.
                case NotifyCollectionChangedAction.Remove:
                {
                    int count = 0;
                    int lenght = e.OldItems.Count;
                    var buffer = new Control[lenght];

                    foreach (Control item in e.OldItems)
                    {
                        buffer[count] = item;
                        count++;
                    }


                    bool isSelectedItemChanged = false;

                    count = 0;
                    while (count < lenght)
                    {
                        var item = buffer[count];
                        switch (item)
                        {
                            case Ribbon22TabItemTop ribbonTabItem:
                                ribbonTabItem.Checked -= ItemTab_Checked;
                                this.headerPanel.Children.Remove(ribbonTabItem);
                                // Removing the checked tab means a replacement must be chosen once
                                // all removals are done.
                                if (ribbonTabItem.IsChecked == true) isSelectedItemChanged = true;
                                count++;
                                break;
                            default:
                                throw new Exception($"Type '{item.GetType()}' is not supported!");
                        }
                    }

                    if (isSelectedItemChanged)
                        SelectDefaultItem();
                }
                break;
            }
        }

        private void TabItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A header resize changes the offsets of the tabs after it, so the underline is
            // recomputed for the current tab.
            if (lastSelectedItem != null)
                UpdateSelectionRectWin11Mode(lastSelectedItem);
        }
        #endregion

        #region Methods.override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Forgetting the previous selection lets the forced re-check further down pass the
            // guard in ItemTab_Checked.
            this.lastSelectedItem = null;
            
            // The content and headers are detached from the old template's parts first, because an
            // element can be the child of only one parent.
            if (this.PART_Presenter != null)
                this.PART_Presenter.Content = null;

            if (this.headerPanel != null)
                this.headerPanel.Children.Clear();


            this.PART_Presenter = this.GetTemplateChild("PART_Presenter") as ContentPresenter;
            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;

            this.rectSelectedItem = this.GetTemplateChild("PART_RectSelectedItem") as Rectangle;
            // A fresh TranslateTransform gives the RenderTransform.X animation path a target. It
            // also makes the underline's first placement start from zero offset.
            if(this.rectSelectedItem != null)
                this.rectSelectedItem.RenderTransform = new TranslateTransform();

            // Without a presenter, the tabs are not copied into the panel and CollectionChanged is
            // not hooked.
            if (this.PART_Presenter != null)
            {
                // This assumes headerPanel was found whenever PART_Presenter was; otherwise the
                // call throws.
                this.headerPanel.Children.Clear();
                this.PART_Presenter.Content = null;

                for (int count = 0; count < Items.Count; count++)
                {
                    var item = Items[count];
                    switch (item)
                    {
                        case Ribbon22TabItemTop ribbonTabItem:
                            // Every tab is reset to unchecked so that exactly one is checked again
                            // below.
                            ribbonTabItem.IsChecked = false;

                            this.headerPanel.Children.Add(ribbonTabItem);
                            ribbonTabItem.Checked -= ItemTab_Checked;
                            ribbonTabItem.Checked += ItemTab_Checked;

                            ribbonTabItem.SizeChanged -= TabItem_SizeChanged;
                            ribbonTabItem.SizeChanged += TabItem_SizeChanged;
                            break;

                        default:
                            throw new Exception($"Type '{item.GetType()}' is not supported!");
                    }
                }

                if (Items.Count > 0)
                {
                    // -1 is treated as the first tab.
                    if (this.selectedIndex == -1) this.selectedIndex = 0;
                    var selectedItem = GetItemByIndex(this.selectedIndex);
                    if (selectedItem != null)
                    {
                        // Setting false and then true makes Checked fire even if the tab was still
                        // checked from before. That rebuilds the presenter and the underline for
                        // the new template.
                        selectedItem.IsChecked = false;
                        selectedItem.IsChecked = true;
                    }
                }

                // Unsubscribing before subscribing keeps repeated template applications from
                // handling each change twice.
                this.Items.CollectionChanged -= Items_CollectionChanged;
                this.Items.CollectionChanged += Items_CollectionChanged;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks the first visible tab in Items, or the first visible item inside a visible
        /// StiRibbonTabItemGroupV2. A group with no visible item, or an entry of another type,
        /// throws. If Items is empty or every tab is hidden, nothing is checked.
        /// </summary>
        private void SelectDefaultItem()
        {
            for (int count = 0; count < Items.Count; count++)
            {
                var item = Items[count];
                switch (item)
                {
                    case Ribbon22TabItemTop ribbon22TabItemTop:
                        if (ribbon22TabItemTop.Visibility == Visibility.Visible)
                        {
                            ribbon22TabItemTop.IsChecked = true;
                            return;
                        }
                        break;
                    case StiRibbonTabItemGroupV2 ribbonTabItemGroupV2:
                        if (ribbonTabItemGroupV2.Visibility != Visibility.Visible)
                            continue;

                        for (int count2 = 0; count2 < ribbonTabItemGroupV2.Items.Count; count2++)
                        {
                            var item2 = ribbonTabItemGroupV2.Items[count2];
                            if (item2.Visibility == Visibility.Visible)
                            {
                                item2.IsChecked = true;
                                return;
                            }
                        }
                        throw new Exception("type is not found!");

                    default:
                        throw new Exception("type is not found!");
                }
            }
        }

        /// <summary>
        /// Returns the tab at position elIndex in Items. Both counters advance together, so they
        /// always equal the current position. For example, with Items [A, B, C], index 1 returns B
        /// and index 3 returns null. Any entry that is not a tab throws as soon as it is reached.
        /// </summary>
        private Ribbon22TabItemTop GetItemByIndex(int elIndex)
        {
            int count1 = -1;
            int count2 = -1;
            while (count2 < Items.Count - 1)
            {
                count2++;
                count1++;
                var item = Items[count2];
                switch (item)
                {
                    case Ribbon22TabItemTop ribbonTabItem:
                        if (count1 == elIndex)
                            return ribbonTabItem;
                        break;
                    default:
                        throw new Exception("Type is not supported!");
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the position of el in Items, or -1 when el is absent. Any non-tab entry reached
        /// before el throws.
        /// </summary>
        private int GetIndexByItem(Ribbon22TabItemTop el)
        {
            int count = -1;
            while (count < Items.Count - 1)
            {
                count++;
                var item = Items[count];

                switch (item)
                {
                    case Ribbon22TabItemTop ribbonTabItem:
                        if (ribbonTabItem == el)
                            return this.Items.IndexOf(ribbonTabItem);
                        break;

                    default:
                        throw new Exception("Type is not supported!");
                }
            }
            return -1;
        }

        /// <summary>
        /// Computes the underline position by adding the widths of the tabs before the selected one
        /// to the header panel's left margin. The underline is inset by 10 at each end. For
        /// example, with margin 4 and tab widths 60 and 80, selecting the second tab gives X = 4 +
        /// 60 + 10 = 74 and width 80 - 20 = 60.
        /// </summary>
        private void UpdateSelectionRectWin11Mode(Ribbon22TabItemTop newItem)
        {
            if (rectSelectedItem == null || headerPanel == null) return;
            double leftOffset = ((FrameworkElement)headerPanel).Margin.Left;

            foreach (Control item in this.Items)
            {
                if (item == newItem)
                {
                    double width = item.ActualWidth - 20;
                    // A tab that is not yet measured, or is 20 or narrower, leaves the underline
                    // unchanged. SizeChanged triggers another attempt.
                    if (width <= 0) return;

                    // While the underline is still hidden at opacity 0, it is placed and shown
                    // without animation. Every later move animates.
                    if (rectSelectedItem.Opacity == 0)
                    {
                        rectSelectedItem.Width = width;
                        rectSelectedItem.RenderTransform = new TranslateTransform(leftOffset + 10, 0);
                        rectSelectedItem.Opacity = 1;
                    }
                    else
                    {
                        // The X offset and the width both animate over 150 ms from their current
                        // values. A new Storyboard is started on each call.
                        var transformAnimation = new DoubleAnimation
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = leftOffset + 10
                        };
                        Storyboard.SetTarget(transformAnimation, rectSelectedItem);
                        Storyboard.SetTargetProperty(transformAnimation, new PropertyPath("RenderTransform.X"));

                        var widthAnimation = new DoubleAnimation
                        {
                            BeginTime = TimeSpan.Zero,
                            Duration = TimeSpan.FromMilliseconds(150),
                            To = width
                        };
                        Storyboard.SetTarget(widthAnimation, rectSelectedItem);
                        Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));

                        var sb = new Storyboard();
                        sb.Children.Add(widthAnimation);
                        sb.Children.Add(transformAnimation);

                        sb.Begin();
                    }
                    return;
                }

                else leftOffset += item.ActualWidth;
            }
        }
        #endregion

        #region Sub Classes
        /// <summary>
        /// Stands in the presenter for a tab whose Body is null and listens for that tab's
        /// BodyChanged event. It shows the Body once, on the first change that brings a non-null
        /// value. It stays in place until the next tab switch disposes it.
        /// </summary>
        private sealed class EmptyItem : ContentPresenter
        {
            private Ribbon22TabItemTop tabItem;
            /// <summary>
            /// Set once the Body has been taken over, so later BodyChanged or visibility calls do
            /// nothing.
            /// </summary>
            private bool isChanged;

            public EmptyItem(Ribbon22TabItemTop tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += TabItem_BodyChanged;
            }

            /// <summary>
            /// Detaches from the tab and clears the content. The placeholder must not be used
            /// afterwards, because tabItem is null.
            /// </summary>
            public void Dispose()
            {
                tabItem.BodyChanged -= TabItem_BodyChanged;
                this.Content = null;
                tabItem = null;
            }

            /// <summary>
            /// Does nothing while the tab's Body is still null, so the placeholder keeps listening.
            /// </summary>
            public void ChangeContent()
            {
                if (isChanged || tabItem.Body == null)
                    return;

                isChanged = true;
                this.Content = tabItem.Body;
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
