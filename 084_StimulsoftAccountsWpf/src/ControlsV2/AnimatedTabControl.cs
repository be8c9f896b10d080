/*
 * Hosts AnimatedTabItem radio buttons as tab headers and shows one page per tab in a template
 * grid, sliding pages sideways when the selection moves. OnApplyTemplate moves each item into the
 * template's header panel and its page, or an EmptyItem placeholder, into PART_Contents at the
 * same index. Items, headerPanel.Children and PART_Contents.Children therefore stay index-aligned.
 * Checking a tab runs itemChecked, which swaps in any new Body, shows the page at once for the
 * first selection or animates it against the previous one, then records the selection and raises
 * SelectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// Items is the XAML content property, so tab items written inside the element land in Items;
    /// they only appear on screen once the template is applied.
    /// </summary>
    [DesignTimeVisible(false)]
    [ContentProperty("Items")]
    public sealed class AnimatedTabControl : Control, IStiAccountV2Control
    {
        public StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.AnimatedTabControl;

        #region Properties

        public static readonly DependencyProperty BodyBottomProperty =
            DependencyProperty.Register("BodyBottom", typeof(object), typeof(AnimatedTabControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register("ShowHeader", typeof(bool), typeof(AnimatedTabControl), new PropertyMetadata(true));

        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.Register("Body", typeof(object), typeof(AnimatedTabControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Bubbles from this control after every selection change, including the first page shown
        /// after the template is applied.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AnimatedTabControl));

        /// <summary>
        /// Page grid from the template; child i is the page of Items[i].
        /// </summary>
        private Grid PART_Contents;
        private StackPanel headerPanel;
        /// <summary>
        /// Tab whose page is currently shown; null makes the next selection appear without a slide.
        /// </summary>
        private AnimatedTabItem lastSelectedItem;
        /// <summary>
        /// Set once the template parts are found; before that SelectedIndex only stores the value
        /// for OnApplyTemplate to use.
        /// </summary>
        private bool isInit;
        private bool allowAnimation = true;

        public AnimatedTabControl()
        {
            // Created before the design-mode return so Items is never null, even in the designer.
            this.items = new ObservableCollection<AnimatedTabItem>();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        /// <summary>
        /// Lets the header take clicks only when more than one tab is Visible; Hidden and Collapsed
        /// tabs are not counted, so three tabs with one collapsed give a count of 2 and clicks are
        /// allowed.
        /// </summary>
        private void CheckIsHitTestVisibleHeaderPanel()
        {
            if (this.Items.Count <= 1)
                this.headerPanel.IsHitTestVisible = false;

            int count = 0;
            foreach (AnimatedTabItem tabItem in this.Items)
            {
                if (tabItem.Visibility == Visibility.Visible)
                    count++;
            }

            this.headerPanel.IsHitTestVisible = count > 1;
        }
        private int selectedIndex;
        /// <summary>
        /// An empty Items ignores the value, and only values above the last index are reset, to 0.
        /// With 3 items, setting 5 selects index 0.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                if (this.Items.Count == 0)
                    return;

                if (value > this.Items.Count - 1)
                    value = 0;

                this.selectedIndex = value;

                // Checking the tab raises Checked, so itemChecked updates the page and raises
                // SelectionChanged.
                if (this.isInit)
                    this.Items[value].IsChecked = true;
            }
        }

        /// <summary>
        /// Read by itemChecked at each selection; false swaps pages at once instead of sliding
        /// them.
        /// </summary>
        public bool AllowAnimation
        {
            get
            {
                return allowAnimation;
            }
            set
            {
                allowAnimation = value;
            }
        }

        /// <summary>
        /// Set-only; an item not in Items is ignored.
        /// </summary>
        public AnimatedTabItem SelectedItem
        {
            set
            {
                int index = this.Items.IndexOf(value);
                if (index == -1)
                    return;

                this.selectedIndex = index;
                // Checked reaches itemChecked only after OnApplyTemplate has subscribed it.
                this.Items[index].IsChecked = true;
            }
        }

        public object BodyBottom
        {
            get
            {
                return (object)this.GetValue(BodyBottomProperty);
            }
            set
            {
                this.SetValue(BodyBottomProperty, value);
            }
        }

        public bool ShowHeader
        {
            get
            {
                return (bool)this.GetValue(ShowHeaderProperty);
            }
            set
            {
                this.SetValue(ShowHeaderProperty, value);
            }
        }

        public object Body
        {
            get
            {
                return (object)this.GetValue(BodyProperty);
            }
            set
            {
                this.SetValue(BodyProperty, value);
            }
        }

        #endregion

        #region Collections

        private ObservableCollection<AnimatedTabItem> items;
        /// <summary>
        /// The collection is only read in OnApplyTemplate, so the header panel and page grid
        /// reflect its contents as they were at that moment.
        /// </summary>
        public ObservableCollection<AnimatedTabItem> Items
        {
            get
            {
                return this.items;
            }
        }

        #endregion

        /// <summary>When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // An element can have only one visual parent, so the old panels release the tab items
            // and pages before the new template's panels take them.
            if (this.PART_Contents != null)
                this.PART_Contents.Children.Clear();
            if (this.headerPanel != null)
                this.headerPanel.Children.Clear();

            this.PART_Contents = this.GetTemplateChild("PART_Contents") as Grid;
            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;

            // Without the page grid nothing is placed and isInit keeps its previous value.
            if (this.PART_Contents == null)
                return;

            this.isInit = true;
            // A null last item makes the first selection in this template show without a slide.
            this.lastSelectedItem = null;
            this.headerPanel.Children.Clear();
            this.PART_Contents.Children.Clear();

            for (int i = 0, l = this.Items.Count; i < l; i++)
            {
                AnimatedTabItem tabItem = this.Items[i];
                UIElement contents;
                if (tabItem.Body != null)
                {
                    contents = tabItem.Body;
                    // A tab with a Body gets its page swapped in place whenever Body changes
                    // later.
                    tabItem.BodyChanged += itemBodyChanged;
                }
                else
                {
                    // A tab without a Body gets a placeholder that mirrors a Body set later.
                    contents = new EmptyItem(tabItem);
                }

                // All pages start collapsed; itemChecked makes one visible.
                contents.Visibility = Visibility.Collapsed;

                // The tab items are radio buttons sharing one parent panel, so checking one
                // unchecks the others.
                this.headerPanel.Children.Add(tabItem);
                this.PART_Contents.Children.Add(contents);

                // Removing first keeps a second OnApplyTemplate from subscribing the handler
                // twice.
                tabItem.Checked -= itemChecked;
                tabItem.Checked += itemChecked;
            }

            CheckIsHitTestVisibleHeaderPanel();

            // Checking the stored item shows its page without a slide, because lastSelectedItem was
            // cleared above; the direct call shows it when the tab was already checked.
            if (this.Items.Count > 0)
            {
                this.Items[this.selectedIndex].IsChecked = true;
                itemChecked(this.Items[this.selectedIndex], null);
            }
        }

        /// <summary>
        /// Replaces the page of the tab whose Body changed, keeping the old page's visibility so a
        /// shown page stays shown.
        /// </summary>
        private void itemBodyChanged(object sender, EventArgs e)
        {
            AnimatedTabItem tabItem = (AnimatedTabItem)sender;
            // Header index equals page index because both lists were filled in the same loop.
            int index = this.headerPanel.Children.IndexOf(tabItem);

            UIElement contents = this.PART_Contents.Children[index];
            var visibility = contents.Visibility;

            // A Body set to null leaves an empty page in its slot.
            UIElement body = tabItem.Body ?? new ContentPresenter();
            this.PART_Contents.Children.RemoveAt(index);
            body.Visibility = visibility;
            this.PART_Contents.Children.Insert(index, body);
        }

        #region Routed event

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


        /// <summary>
        /// Runs when a tab is checked. It first makes the tab's slot hold its current Body, then
        /// either shows that page directly (no previous selection) or swaps it with the previous
        /// page, records the selection and raises SelectionChanged.
        /// </summary>
        private void itemChecked(object sender, RoutedEventArgs e)
        {
            AnimatedTabItem selectedItem = (AnimatedTabItem)sender;

            // Re-checking the tab already shown changes nothing and raises no event.
            if (this.lastSelectedItem == selectedItem)
                return;

            int index = this.Items.IndexOf(selectedItem);
            var contents = this.PART_Contents.Children[index];

            if (contents is EmptyItem emptyItem)
            {
                if (selectedItem.Body != null)
                {
                    // Clearing the placeholder's Content releases the Body before the grid takes
                    // it, since an element can have only one visual parent.
                    emptyItem.Dispose();
                    contents = selectedItem.Body;

                    this.PART_Contents.Children.RemoveAt(index);
                    this.PART_Contents.Children.Insert(index, contents);                
                }
            }
            else if (selectedItem.Body != null && contents != selectedItem.Body)
            {
                // The slot holds an element other than the tab's current Body, so the Body takes
                // the slot.
                contents = selectedItem.Body;

                this.PART_Contents.Children.RemoveAt(index);
                this.PART_Contents.Children.Insert(index, contents);
            }

            if (this.lastSelectedItem == null)
            {
                if (this.allowAnimation)
                {
                    // A page left shifted by an earlier slide is moved back to X = 0 so it shows
                    // in place.
                    TranslateTransform translateTransform = contents.RenderTransform as TranslateTransform;
                    if (translateTransform != null)
                    {
                        translateTransform.X = 0;
                    }
                    else
                    {
                        contents.RenderTransform = new TranslateTransform();
                    }
                }

                contents.Visibility = Visibility.Visible;
                this.lastSelectedItem = selectedItem;
                this.selectedIndex = this.Items.IndexOf(selectedItem);
                this.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
                return;
            }

            // Slides the new page in and the old one out over 300 ms; the direction follows the
            // tabs' order.
            if (this.allowAnimation)
            {
                TranslateTransform translateTransform = contents.RenderTransform as TranslateTransform;
                if (translateTransform == null)
                {
                    translateTransform = new TranslateTransform();
                    contents.RenderTransform = translateTransform;
                }

                int lastIndex = this.Items.IndexOf(this.lastSelectedItem);
                var lastContents = this.PART_Contents.Children[lastIndex];

                TranslateTransform lastTranslateTransform = lastContents.RenderTransform as TranslateTransform;
                if (lastTranslateTransform == null)
                {
                    lastTranslateTransform = new TranslateTransform();
                    lastContents.RenderTransform = lastTranslateTransform;
                }

                // With ActualWidth 400, moving from tab 0 to tab 2 slides the new page from 400 to
                // 0 while the old one goes from 0 to -400, both leftwards; moving back reverses
                // the signs.
                double width = this.ActualWidth;
                double from;
                double to;
                double lastFrom;
                double lastTo;

                if (index > lastIndex)
                {
                    // Setting X directly places the page off-screen before the first animation
                    // frame.
                    translateTransform.X = width;
                    lastTranslateTransform.X = 0;

                    from = width;
                    to = 0;
                    lastFrom = 0;
                    lastTo = -width;
                }
                else
                {
                    translateTransform.X = -width;
                    lastTranslateTransform.X = 0;

                    from = -width;
                    to = 0;
                    lastFrom = 0;
                    lastTo = width;
                }

                // Both pages must be visible while they slide past each other.
                contents.Visibility = Visibility.Visible;
                lastContents.Visibility = Visibility.Visible;

                // The storyboard keeps its default FillBehavior, so each page holds its final X
                // and Visibility after the 300 ms.
                Storyboard storyboard = new Storyboard();
                DoubleAnimation doubleAnimation1 = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(300))
                {
                    BeginTime = TimeSpan.Zero,                    
                };
                Storyboard.SetTarget(doubleAnimation1, contents);
                Storyboard.SetTargetProperty(doubleAnimation1, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));

                DoubleAnimation doubleAnimation2 = new DoubleAnimation(lastFrom, lastTo, TimeSpan.FromMilliseconds(300))
                {
                    BeginTime = TimeSpan.Zero,
                };
                Storyboard.SetTarget(doubleAnimation2, lastContents);
                Storyboard.SetTargetProperty(doubleAnimation2, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));

                // Collapses the previous tab's page at 300 ms, once both slides have finished.
                ObjectAnimationUsingKeyFrames objAnimation = new ObjectAnimationUsingKeyFrames
                {
                    Duration = TimeSpan.Zero,                    
                    BeginTime = TimeSpan.FromMilliseconds(300)
                };                                
                Storyboard.SetTarget(objAnimation, lastContents);
                Storyboard.SetTargetProperty(objAnimation, new PropertyPath("Visibility"));                
                objAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Collapsed, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                // Forces the new page visible from the first frame.
                ObjectAnimationUsingKeyFrames objAnimation2 = new ObjectAnimationUsingKeyFrames
                {
                    Duration = TimeSpan.Zero,
                    BeginTime = TimeSpan.Zero
                };                
                Storyboard.SetTarget(objAnimation2, contents);
                Storyboard.SetTargetProperty(objAnimation2, new PropertyPath("Visibility"));
                objAnimation2.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                storyboard.Children.Add(doubleAnimation1);
                storyboard.Children.Add(doubleAnimation2);
                storyboard.Children.Add(objAnimation);
                storyboard.Children.Add(objAnimation2);

                this.BeginStoryboard(storyboard);
            }
            else
            {
                // Without animation the pages swap visibility at once.
                int lastIndex = this.Items.IndexOf(this.lastSelectedItem);
                var lastContents = this.PART_Contents.Children[lastIndex];

                contents.Visibility = Visibility.Visible;
                lastContents.Visibility = Visibility.Collapsed;
            }              
            // Reached by both branches, after the previous page has been collapsed or scheduled to
            // collapse.
            this.lastSelectedItem = selectedItem;
            this.selectedIndex = this.Items.IndexOf(selectedItem);
            this.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }
        #endregion

        #region Internal Classes
        /// <summary>It is used for case when Item.Contents = null</summary>
        private sealed class EmptyItem : ContentPresenter
        {
            /// <summary>
            /// Tab whose Body this placeholder mirrors; null after Dispose.
            /// </summary>
            private AnimatedTabItem tabItem;

            /// <summary>
            /// Subscribes at once, so a Body set before the tab is first checked already shows in
            /// the placeholder.
            /// </summary>
            public EmptyItem(AnimatedTabItem tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += tabItemBodyChanged;
            }

            /// <summary>Очищает ресурсы</summary>
            public void Dispose()
            {
                this.tabItem.BodyChanged -= tabItemBodyChanged;
                this.Content = null;
                this.tabItem = null;
            }

            /// <summary>
            /// Copies the tab's new Body into Content, or clears it when Body becomes null.
            /// </summary>
            private void tabItemBodyChanged(object sender, EventArgs e)
            {
                this.Content = this.tabItem.Body;
            }
        }
        #endregion  
    }    
}
