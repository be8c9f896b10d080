/*
 * A headered item for a multi-select tree. It keeps its own selection and expansion flags and
 * raises bubbling Expanded and Collapsed routed events when IsExpanded changes. The Show methods
 * only store what the info area beside the header should display: an image, an error button with a
 * message, or an attachment button. ApplyInfo rebuilds the template's panelInfo from that state,
 * so calls made before the template exists take effect in OnApplyTemplate. A click on the info
 * button either shows the stored error or walks up the Parent chain to the owning MultiTreeView.
 * OnApplyTemplate also sets the indent from the parent item's offset.
 */
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class MultiTreeViewItem : HeaderedItemsControl, IStiWpfV2Control
    {
        public static readonly DependencyProperty IsMultiSelectedProperty = DependencyProperty.Register(
            "IsMultiSelected",
            typeof(bool),
            typeof(MultiTreeViewItem),
            new PropertyMetadata(false));

        /// <summary>
        /// The callback runs only when the value actually changes: true raises Expanded and false
        /// raises Collapsed, and setting the same value again raises nothing.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded",
            typeof(bool),
            typeof(MultiTreeViewItem),
            new PropertyMetadata(false, OnIsExpandedProperty));

        /// <summary>
        /// The property is registered on this type, so the sender is this item or a subclass of it.
        /// </summary>
        private static void OnIsExpandedProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var item = (MultiTreeViewItem)sender;

            if ((bool)e.NewValue)
                item.InvokeExpandedChanged();
            else
                item.InvokeCollapsedChanged();
        }

        /// <summary>
        /// Bubbling, so a handler on the tree or on any ancestor item receives collapses of nested
        /// items, with the collapsing item as source.
        /// </summary>
        public static readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent(
            "Collapsed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(MultiTreeViewItem));

        public event RoutedEventHandler Collapsed
        {
            add { AddHandler(CollapsedEvent, value); }
            remove { RemoveHandler(CollapsedEvent, value); }
        }

        internal void InvokeCollapsedChanged()
        {
            RaiseEvent(new RoutedEventArgs(CollapsedEvent, this));
        }

        /// <summary>
        /// Bubbling counterpart of CollapsedEvent, raised when IsExpanded becomes true.
        /// </summary>
        public static readonly RoutedEvent ExpandedEvent = EventManager.RegisterRoutedEvent(
            "Expanded",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(MultiTreeViewItem));

        public event RoutedEventHandler Expanded
        {
            add { AddHandler(ExpandedEvent, value); }
            remove { RemoveHandler(ExpandedEvent, value); }
        }

        internal void InvokeExpandedChanged()
        {
            RaiseEvent(new RoutedEventArgs(ExpandedEvent, this));
        }

        internal bool LockExpand;
        /// <summary>
        /// The template's first column; its MinWidth is set to offset to indent the item's content.
        /// </summary>
        private ColumnDefinition columnFirst;
        /// <summary>
        /// Indent in pixels: 0 for an item directly under the tree, then 19 more per level, e.g.
        /// 19, then 38. It reads the parent's offset as it stands when this template is applied.
        /// </summary>
        internal int offset;

        /// <summary>
        /// panelInfo is the template's container. The fields below hold what ApplyInfo draws into
        /// it and survive a template re-apply.
        /// </summary>
        private StackPanel panelInfo;
        private string imagePathInfo;
        /// <summary>
        /// The text shown when the error button is clicked.
        /// </summary>
        private string imageMessage;
        private Thickness imageMargin;
        private MultiTreeViewItemButtonInfo buttonInfo;

        #region Methods
        public MultiTreeViewItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.MultiTreeViewItem;
		#endregion

		#region Properties
		public bool IsMultiSelected
        {
            get
            {
                return (bool)GetValue(IsMultiSelectedProperty);
            }
            set
            {
                SetValue(IsMultiSelectedProperty, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// The sibling just before this item in its parent's Items, whether the parent is the tree
        /// or another item. The result is null for the first item, for an item with neither parent
        /// kind, or when that sibling is not a MultiTreeViewItem. If IndexOf gives -1, the
        /// decrement makes -2, which fails the range check.
        /// </summary>
        public MultiTreeViewItem PrevNode
        {
            get
            {
                var view = Parent as MultiTreeView;
                var item = Parent as MultiTreeViewItem;

                if (view != null)
                {
                    var index = view.Items.IndexOf(this);
                    index--;
                    if (index >= 0 && index < view.Items.Count)
                    {
                        return view.Items[index] as MultiTreeViewItem;
                    }
                }
                else if (item != null)
                {
                    var index = item.Items.IndexOf(this);
                    index--;
                    if (index >= 0 && index < item.Items.Count)
                    {
                        return item.Items[index] as MultiTreeViewItem;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The same lookup for the following sibling; null for the last item or when the parent is
        /// neither a tree nor an item.
        /// </summary>
        public MultiTreeViewItem NextNode
        {
            get
            {
                var view = Parent as MultiTreeView;
                var item = Parent as MultiTreeViewItem;

                if (view != null)
                {
                    var index = view.Items.IndexOf(this);
                    index++;
                    if (index >= 0 && index < view.Items.Count)
                    {
                        return view.Items[index] as MultiTreeViewItem;
                    }
                }
                else if (item != null)
                {
                    var index = item.Items.IndexOf(this);
                    index++;
                    if (index >= 0 && index < item.Items.Count)
                    {
                        return item.Items[index] as MultiTreeViewItem;
                    }
                }

                return null;
            }
        }
        #endregion

        public override void OnApplyTemplate()
        {
            // The old panel is emptied first because the stored info button is reused. A WPF
            // element can have only one visual parent, so adding it to the new panel while it is
            // still in the old one would throw.
            if (panelInfo != null)
                panelInfo.Children.Clear();

            base.OnApplyTemplate();
            columnFirst = GetTemplateChild("columnFirst") as ColumnDefinition;

            panelInfo = GetTemplateChild("panelInfo") as StackPanel;
            // Redraws the stored info into the new panel; if there is no panelInfo part, ApplyInfo
            // does nothing.
            ApplyInfo();

            // Without the column part no indent is applied and offset stays unchanged.
            if (columnFirst == null) return;

            var parentItem = Parent as MultiTreeViewItem;
            if (parentItem != null)
            {
                // For example, a parent offset of 19 gives this item 38 as its indent.
                offset = parentItem.offset + 19;
                columnFirst.MinWidth = offset;
            }
        }

        /// <summary>
        /// Forgets the button and image, so a later template re-apply draws nothing.
        /// </summary>
        public void CleanInfoPanel()
        {
            this.buttonInfo = null;
            this.imagePathInfo = null;

            if (this.panelInfo != null)
                this.panelInfo.Children.Clear();
        }

        /// <summary>
        /// Replaces any button with an image. The path is parsed as a relative or absolute URI only
        /// when ApplyInfo builds the image, so a malformed path throws there, possibly at the next
        /// template apply.
        /// </summary>
        public void ShowImage(string path, Thickness margin)
        {
            this.imagePathInfo = path;
            this.imageMargin = margin;

            this.imageMessage = null;
            this.buttonInfo = null;

            ApplyInfo();
        }

        /// <summary>
        /// Replaces any image with a new error button that shows message when clicked; each call
        /// creates a fresh button.
        /// </summary>
        public void ShowErrorButton(string message)
        {
            this.imagePathInfo = null;
            this.imageMessage = message;

            this.buttonInfo = new MultiTreeViewItemButtonInfo(MultiTreeViewItemButtonInfo.IconType.Error);

            ApplyInfo();
        }

        /// <summary>
        /// Replaces any image with a new attachment button; imageMessage is left as it is, but only
        /// the error button reads it.
        /// </summary>
        public void ShowAttachmentButton()
        {
            this.imagePathInfo = null;

            this.buttonInfo = new MultiTreeViewItemButtonInfo(MultiTreeViewItemButtonInfo.IconType.Attachment);

            ApplyInfo();
        }

        /// <summary>
        /// Rebuilds the panel: the button first, then the image. ShowImage clears the button and
        /// the two button methods clear the image, so at most one of them is shown.
        /// </summary>
        private void ApplyInfo()
        {
            // Before the template is applied there is no panel; the stored state is drawn later by
            // OnApplyTemplate.
            if (this.panelInfo == null) return;

            this.panelInfo.Children.Clear();

            if (this.buttonInfo != null)
            {
                // Unsubscribing before subscribing leaves exactly one ButtonInfoClick handler,
                // however often ApplyInfo runs on the same button.
                this.buttonInfo.Click -= ButtonInfoClick;
                this.buttonInfo.Click += ButtonInfoClick;

                this.panelInfo.Children.Add(this.buttonInfo);
            }

            if (this.imagePathInfo != null)
            {
                // Stretch None keeps the bitmap's natural size, and turning off hit testing lets
                // clicks reach what lies beneath the image.
                var image = new Image()
                { 
                    Stretch = Stretch.None, 
                    Margin = this.imageMargin, 
                    IsHitTestVisible = false, 
                    Source = new BitmapImage(new Uri(this.imagePathInfo, UriKind.RelativeOrAbsolute))
                };
                
                this.panelInfo.Children.Add(image);
            }
        }

        private void ButtonInfoClick(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling on to the item and the tree.
            e.Handled = true;

            if (this.buttonInfo.CurrentIconType == MultiTreeViewItemButtonInfo.IconType.Error)
            {
                // Error buttons show the stored message through ErrorProviderHelper, anchored to
                // the button and aligned to its right.
                ErrorProviderHelper.ShowError(this.buttonInfo, this.buttonInfo, this.imageMessage, StiErrorAlignment.Right, false, 23, -4);
            }
            else
            {
                // Any other icon type climbs the Parent chain until it finds a MultiTreeView;
                // nested items reach it through their parent items. If none is found, the click
                // does nothing.
                MultiTreeView view = null;
                    
                var parent = this.Parent as FrameworkElement;
                while (parent != null)
                {
                    view = parent as MultiTreeView;
                    if (view != null) break;

                    parent = parent.Parent as FrameworkElement;
                };

                if (view != null)
                    view.InvokeShowAttachedInfo(this, this.buttonInfo);
            }
        }
    }
}
