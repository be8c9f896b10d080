/*
 * Themed controls for a desktop screen: buttons, a left-side tab control and its items, list boxes
 * with their item containers, and a star check box. Classes that derive from stock WPF controls
 * load their theme in the constructor and implement IStiWpfV3Control, while subclasses of
 * StiButton only override GetV3ID and may add dependency properties. DesktopListBox builds its own
 * item containers at a fixed height and reads its scroll offset from a named template part.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopBackButton : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopBackButton;
        }
    }

    /// <summary>
    /// A header button that the template can mark with a visible arrow and a checked state.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopGridHeaderButton : StiButton
    {
        public Visibility ShowArrow
        {
            get { return (Visibility)GetValue(ShowArrowProperty); }
            set { SetValue(ShowArrowProperty, value); }
        }


        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// The arrow starts Hidden, so it keeps its space in layout even before it is shown.
        /// </summary>
        public static readonly DependencyProperty ShowArrowProperty =
            DependencyProperty.Register("ShowArrow", typeof(Visibility), typeof(DesktopGridHeaderButton), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// An explicit false default matches what a bool property would get without metadata.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(DesktopGridHeaderButton), new PropertyMetadata(false));


        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopGridHeaderButton;
        }
    }

    /// <summary>
    /// A TabControl with a bindable CornerRadius for its template, which defaults to zero radius.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopLeftTabControl : TabControl, IStiWpfV3Control
    {
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public DesktopLeftTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DesktopLeftTabControl));

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopLeftTabControl;
        }
        #endregion IStiWpfV3Control
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopLeftTabItem : TabItem, IStiWpfV3Control
    {
        /// <summary>
        /// Any object can be bound as the tab's icon, and the template decides how to render it.
        /// </summary>
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public DesktopLeftTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(DesktopLeftTabItem));

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopLeftTabItem;
        }
        #endregion IStiWpfV3Control
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopLeftTabItemButton : StiButton
    {
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// The constructor does nothing itself, so theming depends only on the StiButton base.
        /// </summary>
        public DesktopLeftTabItemButton()
        {
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(DesktopLeftTabItemButton));

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopLeftTabItemButton;
        }
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopListBox : ListBox, IStiWpfV3Control
    {
        private ScrollViewer scrollviewer;

        /// <summary>
        /// Each generated container gets this height in device-independent units, 36 by default.
        /// The value is read when a container is created, so changing it later affects only
        /// containers made afterwards.
        /// </summary>
        public int LineSize { get; set; } = 36;

        public DesktopListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Each data item gets a DesktopListBoxItem with Height fixed to LineSize.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DesktopListBoxItem()
            {
                Height = LineSize
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The scroll viewer is looked up by name in the applied template. It stays null if the
            // template has no element named "_tv_scrollviewer_" or if no template has been applied
            // yet.
            this.scrollviewer = this.GetTemplateChild("_tv_scrollviewer_") as ScrollViewer;
        }

        public double GetVerticalOffset()
        {
            // Before the template applies, or if the part is missing, the offset reads as 0 rather
            // than throwing.
            if (this.scrollviewer == null)
                return 0;

            return this.scrollviewer.VerticalOffset;
        }

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopListBox;
        }
        #endregion IStiWpfV3Control
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        public DesktopListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            // These run after the theme loads and are set as local values, so they take precedence
            // over setters in the theme style. Content stretches across the item and is centered
            // vertically.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopListBoxItem;
        }
        #endregion IStiWpfV3Control
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopNavigationButton : StiButton
    {
        /// <summary>
        /// A selection flag for the template; it defaults to false because it is registered without
        /// metadata.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DesktopNavigationButton));

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopNavigationButton;
        }
    }

    /// <summary>
    /// Like the demo list, this wraps each non-container item in DesktopReportsListBoxItemCustom.
    /// It is not sealed, so it can be subclassed.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DesktopReportsListBox : ListBox, IStiWpfV3Control
    {
        public DesktopReportsListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DesktopReportsListBoxItemCustom();
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopReportsListBox;
        }

        #endregion

    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public class DesktopReportsListBoxItemCustom : ListBoxItem, IStiWpfV3Control
    {
        public DesktopReportsListBoxItemCustom()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopReportsListBoxItemCustom;
        }

        #endregion
    }

    /// <summary>
    /// The starred state comes from CheckBox's IsChecked, and the theme supplies the star look.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DesktopStarButton : CheckBox, IStiWpfV3Control
    {
        public DesktopStarButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DesktopStarButton;
        }

        #endregion
    }
}
