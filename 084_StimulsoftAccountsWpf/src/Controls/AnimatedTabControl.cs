/*
 * Hosts a set of AnimatedTabItem radio buttons as a header row and shows one page at a time,
 * sliding between pages when the checked tab changes. When the template is applied, each item goes
 * into the header panel and its page goes into PART_Contents at the same index. A page is a
 * placeholder when the item has no Body yet. This lets one index address Items, header buttons and
 * pages alike. Checking an item runs itemChecked, which swaps in the current Body, shows or
 * animates the page, records the selection and raises SelectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    [ContentProperty(nameof(Items))]
    public sealed class AnimatedTabControl : Control
    {
        #region class EmptyItem
        private sealed class EmptyItem : ContentPresenter
        {
            private AnimatedTabItem tabItem;

            public EmptyItem(AnimatedTabItem tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += this.tabItemBodyChanged;
            }

            /// <summary>
            /// Clearing Content detaches the Body from this presenter. That must happen before
            /// itemChecked inserts the Body into the grid, because a WPF element can have only one
            /// visual parent.
            /// </summary>
            public void Dispose()
            {
                this.tabItem.BodyChanged -= this.tabItemBodyChanged;
                this.Content = null;
                this.tabItem = null;
            }

            private void tabItemBodyChanged(object sender, EventArgs e)
            {
                this.Content = this.tabItem.Body;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// BodyBottom, ShowHeader (true by default) and Body are only stored here; this class's own
        /// code never reads them.
        /// </summary>
        public static readonly DependencyProperty BodyBottomProperty = DependencyProperty.Register(
            nameof(BodyBottom), typeof(object), typeof(AnimatedTabControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register(
            nameof(ShowHeader), typeof(bool), typeof(AnimatedTabControl), new PropertyMetadata(true));

        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
            nameof(Body), typeof(object), typeof(AnimatedTabControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Bubbling event raised at the end of itemChecked whenever another item becomes the shown
        /// one.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AnimatedTabControl));

        /// <summary>
        /// Grid with one page per item, at the same index as the item in Items and in headerPanel.
        /// </summary>
        private Grid PART_Contents = null;
        private StackPanel headerPanel = null;
        /// <summary>
        /// Item whose page is currently shown; null means nothing is shown yet, so the next checked
        /// item appears without a slide.
        /// </summary>
        private AnimatedTabItem lastSelectedItem;
        /// <summary>
        /// Set once a template with PART_Contents is applied; before that, SelectedIndex only
        /// stores the index for OnApplyTemplate to use.
        /// </summary>
        private bool isInit;
        private int selectedIndex;
        private ObservableCollection<AnimatedTabItem> items;
        private bool allowAnimation = true;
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
                // An empty collection keeps the old index, and an index past the end falls back to
                // the first tab: with 3 items, 5 becomes 0.
                if (this.Items.Count == 0)
                    return;

                if (value > this.Items.Count - 1)
                    value = 0;

                this.selectedIndex = value;

                // Checking the item runs itemChecked, which shows the page and stores the index
                // again.
                if (this.isInit)
                    this.Items[value].IsChecked = true;
            }
        }

        public bool AllowAnimation
        {
            get
            {
                return this.allowAnimation;
            }
            set
            {
                this.allowAnimation = value;
            }
        }

        /// <summary>
        /// Write-only; an item not in Items is ignored. Before the template is applied no Checked
        /// handler is attached yet, so OnApplyTemplate later shows the page.
        /// </summary>
        public AnimatedTabItem SelectedItem
        {
            set
            {
                int index = this.Items.IndexOf(value);

                if (index == -1)
                    return;

                this.selectedIndex = index;
                this.Items[index].IsChecked = true;
            }
        }
        #endregion

        #region Methods
        public AnimatedTabControl()
        {
            this.items = new ObservableCollection<AnimatedTabItem>();
        }

        /// <summary>
        /// The header takes clicks only when more than one item is Visible: with 3 items, one of
        /// them Collapsed, the count is 2, so clicks pass.
        /// </summary>
        private void CheckIsHitTestVisibleHeaderPanel()
        {
            if (this.Items.Count <= 1)
                this.headerPanel.IsHitTestVisible = false;
            
            int istVisible = 0;
            foreach (AnimatedTabItem item in this.Items)
            {
                if (item.Visibility == Visibility.Visible)
                    istVisible++;
            }

            this.headerPanel.IsHitTestVisible = istVisible > 1;
        }
        #endregion

        #region Handlers
        public object BodyBottom
        {
            get
            {
                return this.GetValue(BodyBottomProperty);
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
                return (bool) this.GetValue(ShowHeaderProperty);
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
                return this.GetValue(BodyProperty);
            }
            set
            {
                this.SetValue(BodyProperty, value);
            }
        }

        public ObservableCollection<AnimatedTabItem> Items
        {
            get
            {
                return this.items;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Items and pages are removed from the old template's panels first so they can be
            // added to the new ones, since an element can have only one parent.
            if (this.PART_Contents != null)
                this.PART_Contents.Children.Clear();
            if (this.headerPanel != null)
                this.headerPanel.Children.Clear();

            this.PART_Contents = this.GetTemplateChild("PART_Contents") as Grid;
            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;

            if (this.PART_Contents == null)
                return;

            this.isInit = true;
            this.lastSelectedItem = null;

            this.headerPanel.Children.Clear();
            this.PART_Contents.Children.Clear();

            for (int index = 0; index < this.Items.Count; index++)
            {
                AnimatedTabItem item = this.Items[index];
                UIElement uiElement;
                // An item without a Body gets an EmptyItem placeholder instead; only items that
                // had a Body here are wired to itemBodyChanged.
                if (item.Body != null)
                {
                    uiElement = item.Body;
                    item.BodyChanged += this.itemBodyChanged;
                }
                else
                {
                    uiElement = new EmptyItem(item);
                }
                // Every page starts collapsed; the selected one is shown by the itemChecked call
                // below.
                uiElement.Visibility = Visibility.Collapsed;

                this.headerPanel.Children.Add(item);
                this.PART_Contents.Children.Add(uiElement);
                // Removing before adding keeps a single Checked handler per item when the template
                // is applied more than once.
                item.Checked -= this.itemChecked;
                item.Checked += this.itemChecked;
            }
            this.CheckIsHitTestVisibleHeaderPanel();
            // lastSelectedItem was cleared above, so this page appears without sliding; the direct
            // call shows it when the tab was already checked and raises no Checked.
            if (this.Items.Count > 0)
            {
                this.Items[this.selectedIndex].IsChecked = true;
                this.itemChecked(this.Items[this.selectedIndex], null);
            }
        }

        /// <summary>
        /// Replaces the page slot of an item whose Body changed, keeping that slot's visibility so
        /// a shown page stays shown. The header panel index matches the page index because both
        /// were filled in the same order.
        /// </summary>
        private void itemBodyChanged(object sender, EventArgs e)
        {
            AnimatedTabItem item = (AnimatedTabItem)sender;
            int index = this.headerPanel.Children.IndexOf(item);
            UIElement currentUIElement = this.PART_Contents.Children[index];
            Visibility visibility = currentUIElement.Visibility;

            // A Body set to null leaves an empty page in its slot.
            UIElement body = item.Body ?? new ContentPresenter();
            this.PART_Contents.Children.RemoveAt(index);
            body.Visibility = visibility;
            this.PART_Contents.Children.Insert(index, body);
        }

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
        /// Brings the checked item's current Body into its slot and shows it, either at once or
        /// with a 300 ms slide away from the previously shown page. It then stores the index and
        /// raises SelectionChanged. Checking the already shown item returns early without the
        /// event.
        /// </summary>
        private void itemChecked(object sender, RoutedEventArgs e)
        {
            AnimatedTabItem item = (AnimatedTabItem)sender;
            if (this.lastSelectedItem == item)
                return;

            int index = this.Items.IndexOf(item);

            UIElement uiElement = this.PART_Contents.Children[index];

            // A placeholder is replaced by the Body once one exists; Dispose runs first so the
            // Body leaves the placeholder before insertion.
            EmptyItem emptyItem = uiElement as EmptyItem;
            if (emptyItem != null && item.Body != null)
            {
                emptyItem.Dispose();
                uiElement = item.Body;

                this.PART_Contents.Children.RemoveAt(index);
                this.PART_Contents.Children.Insert(index, uiElement);
            }
            else if (item.Body != null && uiElement != item.Body)
            {
                // The slot holds an element other than the current Body, so the Body takes its
                // place.
                uiElement = item.Body;

                this.PART_Contents.Children.RemoveAt(index);
                this.PART_Contents.Children.Insert(index, uiElement);
            }

            // First display after the template was applied: no slide, and any offset left from an
            // earlier slide is reset to 0.
            if (this.lastSelectedItem == null)
            {
                if (this.allowAnimation)
                {
                    TranslateTransform transform = uiElement.RenderTransform as TranslateTransform;
                    if (transform != null)
                    {
                        transform.X = 0;
                    }
                    else
                    {
                        uiElement.RenderTransform = new TranslateTransform();
                    }
                }
                uiElement.Visibility = Visibility.Visible;
                this.lastSelectedItem = item;
            }
            else
            {
                // The animation path "(RenderTransform).(TranslateTransform.X)" needs a
                // TranslateTransform on both pages, so one is created where missing.
                if (this.allowAnimation)
                {
                    TranslateTransform transformCurrent = uiElement.RenderTransform as TranslateTransform;
                    if (transformCurrent == null)
                    {
                        transformCurrent = new TranslateTransform();
                        uiElement.RenderTransform = transformCurrent;
                    }

                    int index2 = this.Items.IndexOf(this.lastSelectedItem);
                    UIElement lastUIElement = this.PART_Contents.Children[index2];
                    TranslateTransform transformLast = lastUIElement.RenderTransform as TranslateTransform;
                    if (transformLast == null)
                    {
                        transformLast = new TranslateTransform();
                        lastUIElement.RenderTransform = transformLast;
                    }

                    double width = this.ActualWidth;
                    double fromCurrent, fromLast;
                    double toCurrent, toLast;
                    // A higher index slides the new page in from the right and the old one out to
                    // the left; a lower index does the reverse. With width 400, going from tab 0
                    // to tab 2 moves the new page from X 400 to 0 and the old page from 0 to -400.
                    if (index > index2)
                    {
                        transformCurrent.X = width;
                        transformLast.X = 0;
                        fromCurrent = width;
                        fromLast = 0;
                        toCurrent = 0;
                        toLast = -width;
                    }
                    else
                    {
                        transformCurrent.X = -width;
                        transformLast.X = 0;
                        fromCurrent = -width;
                        fromLast = 0;
                        toCurrent = 0;
                        toLast = width;
                    }

                    // Both pages stay visible during the slide; the old one is collapsed by the
                    // key frame that begins at 300 ms, when the slide ends.
                    uiElement.Visibility = Visibility.Visible;
                    lastUIElement.Visibility = Visibility.Visible;

                    Storyboard storyboard = new Storyboard();

                    DoubleAnimation firstAnimation = new DoubleAnimation(fromCurrent, toCurrent, TimeSpan.FromMilliseconds(300));
                    firstAnimation.BeginTime = TimeSpan.Zero;
                    Storyboard.SetTarget(firstAnimation, uiElement);
                    Storyboard.SetTargetProperty(firstAnimation, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));

                    DoubleAnimation secondAnimation = new DoubleAnimation(fromLast, toLast, TimeSpan.FromMilliseconds(300));
                    secondAnimation.BeginTime = TimeSpan.Zero;
                    Storyboard.SetTarget(secondAnimation, lastUIElement);
                    Storyboard.SetTargetProperty(secondAnimation, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));


                    ObjectAnimationUsingKeyFrames objectAnimation = new ObjectAnimationUsingKeyFrames();
                    objectAnimation.Duration = TimeSpan.Zero;
                    objectAnimation.BeginTime = TimeSpan.FromMilliseconds(300);
                    Storyboard.SetTarget(objectAnimation, lastUIElement);
                    Storyboard.SetTargetProperty(objectAnimation, new PropertyPath("Visibility"));
                    objectAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Collapsed, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                    ObjectAnimationUsingKeyFrames visibilityAnimation = new ObjectAnimationUsingKeyFrames();
                    visibilityAnimation.Duration = TimeSpan.Zero;
                    visibilityAnimation.BeginTime = TimeSpan.Zero;
                    Storyboard.SetTarget(visibilityAnimation, uiElement);
                    Storyboard.SetTargetProperty(visibilityAnimation, new PropertyPath("Visibility"));
                    visibilityAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                    storyboard.Children.Add(firstAnimation);
                    storyboard.Children.Add(secondAnimation);
                    storyboard.Children.Add(objectAnimation);
                    storyboard.Children.Add(visibilityAnimation);

                    this.BeginStoryboard(storyboard);
                }
                else
                {
                    // Without animation the two pages simply swap visibility.
                    int index2 = this.Items.IndexOf(this.lastSelectedItem);
                    UIElement lastUIElement = this.PART_Contents.Children[index2];
                    uiElement.Visibility = Visibility.Visible;
                    lastUIElement.Visibility = Visibility.Collapsed;
                }
                this.lastSelectedItem = item;
            }


            // The field is set directly, so the setter's range check and IsChecked assignment are
            // not repeated.
            this.selectedIndex = this.Items.IndexOf(item);

            this.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }
        #endregion
    }
}
