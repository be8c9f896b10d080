/*
 * Hosts a set of AnimatedTabItem radio buttons as a header strip and keeps their Body elements
 * stacked in one template Grid, showing only the body of the checked item. OnApplyTemplate fills
 * the header StackPanel and the contents Grid in Items order, so a header's index, its body's
 * index and its Items index all match, and every later lookup relies on that alignment. Checking
 * an item routes through OnItemChecked, which swaps placeholders for real bodies, slides the new
 * body in and the old one out over 300 ms when AllowAnimation is set, updates selectedIndex and
 * raises SelectionChanged. Body changes on items reach the grid through BodyChanged, either via
 * OnItemBodyChanged or via an EmptyItem placeholder.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    [ContentProperty("Items")]
    public sealed class AnimatedTabControl : Control, IStiWpfV2Control
    {
		#region Fields
		public static readonly DependencyProperty BodyBottomProperty
			= DependencyProperty.Register(
				"BodyBottom",
				typeof(object),
				typeof(AnimatedTabControl),
				new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register(
                "ShowHeader",
                typeof(bool),
                typeof(AnimatedTabControl),
                new PropertyMetadata(true));

		public static readonly DependencyProperty BodyProperty
			= DependencyProperty.Register(
				"Body",
				typeof(object),
				typeof(AnimatedTabControl),
				new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty AdditionalHeaderContentProperty
			= DependencyProperty.Register(
				"AdditionalHeaderContent",
				typeof(object),
				typeof(AnimatedTabControl));

		/// <summary>
		/// Bubbling event raised at the end of each OnItemChecked call that gets past its same-item
		/// check; it carries no item, so handlers read SelectedIndex to learn the new selection.
		/// </summary>
		public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
                "SelectionChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(AnimatedTabControl));

        /// <summary>
        /// Read at each selection: false makes a switch instant by toggling Visibility, true runs
        /// the slide storyboard.
        /// </summary>
        public bool AllowAnimation { get; set; } = true;

        /// <summary>
        /// Template parts found in OnApplyTemplate; their children stay index-aligned with Items as
        /// it was when the template was applied.
        /// </summary>
        private Grid PART_Contents;
		private StackPanel headerPanel;

		/// <summary>
		/// The item whose body is currently shown; null until the first selection under a template,
		/// which makes OnItemChecked show that body without sliding.
		/// </summary>
		private AnimatedTabItem lastSelectedItem;
		#endregion

		#region Constructors

		public AnimatedTabControl()
		{
            Items = new ObservableCollection<AnimatedTabItem>();

            if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
		}
        #endregion

        #region Methods

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.AnimatedTabControl;
        }
        #endregion

        #region Properties
        public ObservableCollection<AnimatedTabItem> Items { get; }

        /// <summary>
        /// Set once the contents grid is found; before that, SelectedIndex only stores the index
        /// and OnApplyTemplate checks that item later.
        /// </summary>
        private bool isInit;

        private int selectedIndex;
        /// <summary>
        /// With empty Items the set is ignored, and an index past the end wraps to 0, e.g. with 3
        /// items setting 5 selects item 0. Checking the item raises its Checked event, which
        /// OnItemChecked handles to display it.
        /// </summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (Items.Count == 0)
                    return;

                if (value > Items.Count - 1)
                    value = 0;

                selectedIndex = value;
                if (isInit)
                {
                    Items[value].IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Write-only; an item not in Items is ignored. Setting IsChecked lets the item's Checked
        /// event drive OnItemChecked, which also rewrites selectedIndex.
        /// </summary>
        public AnimatedTabItem SelectedItem
        {
            set
            {
                var index = Items.IndexOf(value);
                if (index != -1)
                {
                    selectedIndex = index;
                    Items[index].IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Header clicks are allowed only when more than one item is Visible, e.g. three items with
        /// two collapsed leave the strip not hit-testable.
        /// </summary>
        private void CheckIsHitTestVisibleHeaderPanel()
        {
            if (Items.Count <= 1)
                headerPanel.IsHitTestVisible = false;

            var countVisibleItems = 0;
            foreach (AnimatedTabItem item in Items)
			{
                if (item.Visibility == Visibility.Visible)
                    ++countVisibleItems;
			}
            headerPanel.IsHitTestVisible = countVisibleItems > 1;
        }

        public object BodyBottom
        {
            get => GetValue(BodyBottomProperty);
            set => SetValue(BodyBottomProperty, value);
        }

        public bool ShowHeader
        {
            get => (bool)GetValue(ShowHeaderProperty);
            set => SetValue(ShowHeaderProperty, value);
        }

        public object Body
        {
            get => GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }

        public object AdditionalHeaderContent
        {
            get => GetValue(AdditionalHeaderContentProperty);
            set => SetValue(AdditionalHeaderContentProperty, value);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Rebuilds both panels from Items each time a template is applied, clearing the previous
        /// template's panels first so the items, which can have only one visual parent, are
        /// released before being added again.
        /// </summary>
        public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            if (PART_Contents != null)
                PART_Contents.Children.Clear();

            if (headerPanel != null)
                headerPanel.Children.Clear();

            PART_Contents = GetTemplateChild("PART_Contents") as Grid;
			headerPanel = GetTemplateChild("headerPanel") as StackPanel;

            // Without the contents grid nothing is wired and isInit keeps its previous value.
            if (PART_Contents == null)
                return;

            isInit = true;
            // Reset so the first selection under this template shows without animation.
            lastSelectedItem = null;

            headerPanel.Children.Clear();
            PART_Contents.Children.Clear();

            for (int i = 0, m = Items.Count; i < m; i++)
            {
                var item = Items[i];

                UIElement _uiBody;
                // An item with a body gets its element placed directly and BodyChanged routed to
                // OnItemBodyChanged; an item without one gets an EmptyItem placeholder that
                // follows its Body until OnItemChecked swaps the real element in.
                if (item.Body != null)
                {
                    _uiBody = item.Body;
                    item.BodyChanged += OnItemBodyChanged;
                }
                else
                {
                    _uiBody = new EmptyItem(item);
                }

                // Every body starts collapsed; only a selection makes one visible.
                _uiBody.Visibility = Visibility.Collapsed;

                headerPanel.Children.Add(item);
                PART_Contents.Children.Add(_uiBody);

                // Unsubscribing first keeps repeated template application from attaching the
                // handler twice.
                item.Checked -= OnItemChecked;
                item.Checked += OnItemChecked;
            }

            CheckIsHitTestVisibleHeaderPanel();

            // Checking the stored index raises Checked and shows that body; the direct call covers
            // an item that was already checked, which raises no Checked event, and otherwise
            // returns early because lastSelectedItem already equals it.
            if (Items.Count > 0)
            {
                Items[selectedIndex].IsChecked = true;
                OnItemChecked(Items[selectedIndex], null);
            }
        }

        /// <summary>
        /// Replaces the grid slot matching the item's header position with the new Body, keeping
        /// the old slot's Visibility so a shown tab stays shown and a hidden one stays hidden.
        /// </summary>
        private void OnItemBodyChanged(object sender, EventArgs e)
        {
            var item = (AnimatedTabItem)sender;
            var index = headerPanel.Children.IndexOf(item);

            var body = PART_Contents.Children[index];
            var visibility = body.Visibility;

            PART_Contents.Children.RemoveAt(index);

            // A Body set to null leaves an empty page in its slot.
            var newBody = item.Body ?? new ContentPresenter();
            newBody.Visibility = visibility;
            PART_Contents.Children.Insert(index, newBody);
        }
        #endregion

        #region EventHandlers
        public event RoutedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        /// <summary>
        /// A repeat check of the shown item is ignored. Otherwise the grid slot is first brought up
        /// to date with the item's current Body, then that body is shown and the previous one
        /// hidden, and finally the index is recorded and SelectionChanged raised.
        /// </summary>
        private void OnItemChecked(object sender, RoutedEventArgs e)
        {
            var tabItem = (AnimatedTabItem)sender;
            if (lastSelectedItem == tabItem)
                return;

            var index = Items.IndexOf(tabItem);

            var item = PART_Contents.Children[index];
            // A placeholder whose item now has a body is unhooked from BodyChanged and replaced by
            // the real element at the same index.
            if (item is EmptyItem emptyItem && tabItem.Body != null)
            {
                emptyItem.Dispose();

                item = tabItem.Body;
                PART_Contents.Children.RemoveAt(index);
                PART_Contents.Children.Insert(index, item);
            }
            else if (tabItem.Body != null && item != tabItem.Body)
            {
                item = tabItem.Body;
                PART_Contents.Children.RemoveAt(index);
                PART_Contents.Children.Insert(index, item);
            }

            // First selection under a template: the body appears at rest with no slide, and an
            // existing TranslateTransform is reset to X = 0 in case an earlier slide left it
            // offset.
            if (lastSelectedItem == null)
			{
                if (AllowAnimation)
                {
                    var tt = item.RenderTransform as TranslateTransform;
                    if (tt != null)
                        tt.X = 0;
                    else
                        item.RenderTransform = new TranslateTransform();
                }
				
                item.Visibility = Visibility.Visible;
                lastSelectedItem = tabItem;
			}
			else
            {
                if (AllowAnimation)
                {
                    //new item
                    var tf = item.RenderTransform as TranslateTransform;
                    if (tf == null)
                    {
                        tf = new TranslateTransform();
                        item.RenderTransform = tf;
                    }

                    var lastIndex = Items.IndexOf(lastSelectedItem);
                    var lastItem = PART_Contents.Children[lastIndex];

                    //last item
                    var lastTf = lastItem.RenderTransform as TranslateTransform;
                    if (lastTf == null)
                    {
                        lastTf = new TranslateTransform();
                        lastItem.RenderTransform = lastTf;
                    }

                    double newItemStart, newItemFinish, lastItemStart, lastItemFinish;

                    // Direction follows index order. With ActualWidth 400 moving from tab 0 to tab
                    // 2, the new body slides 400 to 0 while the old slides 0 to -400; moving from
                    // 2 to 0 the new slides -400 to 0 and the old 0 to 400.
                    if (index > lastIndex)
                    {
                        var width = ActualWidth;

                        tf.X = width;
                        lastTf.X = 0;

                        newItemStart = width;
                        newItemFinish = 0;
                        lastItemStart = 0;
                        lastItemFinish = -width;
                    }
                    else
                    {
                        var width = -ActualWidth;

                        tf.X = width;
                        lastTf.X = 0;

                        newItemStart = width;
                        newItemFinish = 0;
                        lastItemStart = 0;
                        lastItemFinish = -width;
                    }

                    // Both bodies must be visible while they slide; the keyframe below collapses
                    // the old one afterwards.
                    item.Visibility = Visibility.Visible;
                    lastItem.Visibility = Visibility.Visible;

                    var lastAnimation = new Storyboard();

                    var itemAnimation = new DoubleAnimation(newItemStart, newItemFinish, TimeSpan.FromMilliseconds(300)) { BeginTime = TimeSpan.Zero };
                    Storyboard.SetTarget(itemAnimation, item);
                    Storyboard.SetTargetProperty(itemAnimation, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));

                    var lastItemAnimation = new DoubleAnimation(lastItemStart, lastItemFinish, TimeSpan.FromMilliseconds(300)) { BeginTime = TimeSpan.Zero };
                    Storyboard.SetTarget(lastItemAnimation, lastItem);
                    Storyboard.SetTargetProperty(lastItemAnimation, new PropertyPath("(RenderTransform).(TranslateTransform.X)"));

                    // Begins at 300 ms, when both slides end, and collapses the old body.
                    var lastItemVisibility = new ObjectAnimationUsingKeyFrames { Duration = TimeSpan.Zero, BeginTime = TimeSpan.FromMilliseconds(300) };
                    Storyboard.SetTarget(lastItemVisibility, lastItem);
                    Storyboard.SetTargetProperty(lastItemVisibility, new PropertyPath("Visibility"));
                    lastItemVisibility.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Collapsed, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                    var newItemVisibility = new ObjectAnimationUsingKeyFrames { Duration = TimeSpan.Zero, BeginTime = TimeSpan.Zero };
                    Storyboard.SetTarget(newItemVisibility, item);
                    Storyboard.SetTargetProperty(newItemVisibility, new PropertyPath("Visibility"));
                    newItemVisibility.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(TimeSpan.Zero)));

                    lastAnimation.Children.Add(itemAnimation);
                    lastAnimation.Children.Add(lastItemAnimation);
                    lastAnimation.Children.Add(lastItemVisibility);
                    lastAnimation.Children.Add(newItemVisibility);

                    BeginStoryboard(lastAnimation);
                }
                else
                {
                    var lastIndex = Items.IndexOf(lastSelectedItem);
                    var lastItem = PART_Contents.Children[lastIndex];

                    item.Visibility = Visibility.Visible;
                    lastItem.Visibility = Visibility.Collapsed;
                }

                lastSelectedItem = tabItem;
			}

			// Kept in step with the item actually shown, whether the selection came from
			// SelectedIndex, SelectedItem or a click.
			selectedIndex = Items.IndexOf(tabItem);
            RaiseEvent(new RoutedEventArgs(SelectionChangedEvent));
        }
        #endregion

        /// <summary>
        /// Placeholder for an item whose Body was null at template time; it mirrors later Body
        /// values as its Content until OnItemChecked disposes it and inserts the real element, and
        /// Dispose drops the subscription so the item no longer references the placeholder.
        /// </summary>
        private sealed class EmptyItem : ContentPresenter
        {
            private AnimatedTabItem tabItem;

            public EmptyItem(AnimatedTabItem tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += OnTabItemBodyChanged;
            }

            public void Dispose()
            {
                tabItem.BodyChanged -= OnTabItemBodyChanged;
                Content = null;
                tabItem = null;
            }

            private void OnTabItemBodyChanged(object sender, EventArgs e)
            {
                Content = tabItem.Body;
            }
        }
    }
}
