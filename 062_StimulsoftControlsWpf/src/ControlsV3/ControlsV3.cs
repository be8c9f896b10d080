/*
 * Defines sealed WPF tab controls and tab items. Each one calls
 * StiWpfV3ThemeHelper.LoadControlTheme on itself in its constructor and returns its own fixed
 * StiWpfV3ControlID from GetV3ID. Apart from that, the classes mostly expose dependency properties
 * with default values and hold no logic. The one computed value belongs to
 * StiDesignerEmptyTabControlV2: a change to ShadowBrush1 or ShadowBrush2 builds a top-to-bottom
 * gradient from both colors and stores it in ShadowBrush.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Hidden from design-time tools by DesignTimeVisible(false), as is every class here. The three
    /// shadow properties are linked: ShadowBrush is an output that the change callback writes, not
    /// a value callers are expected to set.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiDesignerEmptyTabControlV2 : TabControl, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Defaults to Red. The change callback does not run for a default value, so until
        /// ShadowBrush1 or ShadowBrush2 is assigned, ShadowBrush stays at its own default of null.
        /// </summary>
        public static readonly DependencyProperty ShadowBrush1Property = DependencyProperty.Register(
            "ShadowBrush1", typeof(SolidColorBrush), typeof(StiDesignerEmptyTabControlV2),
            new PropertyMetadata(Brushes.Red, ShadowBrushChanged));

        /// <summary>
        /// Defaults to Green and shares ShadowBrushChanged with ShadowBrush1, so changing either
        /// color rebuilds the gradient.
        /// </summary>
        public static readonly DependencyProperty ShadowBrush2Property = DependencyProperty.Register(
            "ShadowBrush2", typeof(SolidColorBrush), typeof(StiDesignerEmptyTabControlV2),
            new PropertyMetadata(Brushes.Green, ShadowBrushChanged));

        /// <summary>
        /// Registered without metadata, so it starts as null. ShadowBrushChanged sets it to the
        /// computed gradient.
        /// </summary>
        public static readonly DependencyProperty ShadowBrushProperty = DependencyProperty.Register(
            "ShadowBrush", typeof(Brush), typeof(StiDesignerEmptyTabControlV2));

        #endregion Fields

        #region Properties

        public SolidColorBrush ShadowBrush1
        {
            get => (SolidColorBrush)GetValue(ShadowBrush1Property);
            set => SetValue(ShadowBrush1Property, value);
        }

        public SolidColorBrush ShadowBrush2
        {
            get => (SolidColorBrush)GetValue(ShadowBrush2Property);
            set => SetValue(ShadowBrush2Property, value);
        }

        public Brush ShadowBrush
        {
            get => (Brush)GetValue(ShadowBrushProperty);
            set => SetValue(ShadowBrushProperty, value);
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads the current values of both color properties, not just the one that changed, so the
        /// gradient always reflects both. Both must be non-null, because the Color of each is read.
        /// For example, setting ShadowBrush1 to a blue brush while ShadowBrush2 keeps its Green
        /// default gives a gradient that runs from blue at the top to green at the bottom.
        /// </summary>
        private static void ShadowBrushChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = (StiDesignerEmptyTabControlV2)sender;

            // A start of (0,0) and an end of (0,1) run vertically across the element's bounds,
            // because the default mapping mode uses relative coordinates.
            var shadowBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1)
            };

            // Offset 0 places the first color at the top edge, and offset 1 places the second
            // color at the bottom edge.
            shadowBrush.GradientStops.Add(new GradientStop(tabControl.ShadowBrush1.Color, 0));
            shadowBrush.GradientStops.Add(new GradientStop(tabControl.ShadowBrush2.Color, 1));
            // Each change builds a new brush and replaces the previous one, so the old gradient is
            // never modified in place.
            tabControl.ShadowBrush = shadowBrush;
        }

        #endregion Methods

        #region IStiWpfV3Control

        /// <summary>
        /// Returns the identifier that matches this class.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDesignerEmptyTabControlV2;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        /// <summary>
        /// The theme is loaded from the constructor, so it is applied as soon as the control is
        /// created. The same pattern is used by every class in this file.
        /// </summary>
        public StiDesignerEmptyTabControlV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    /// <summary>
    /// Adds no properties of its own. It differs from a plain TabItem only in its theme loading and
    /// its identifier.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiDesignerEmptyTabItemV2 : TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDesignerEmptyTabItemV2;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiDesignerEmptyTabItemV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    [DesignTimeVisible(false)]
    public sealed class StiRightTabControl : TabControl, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Defaults to true, so tabs are shown unless a caller turns them off.
        /// </summary>
        public static readonly DependencyProperty ShowTabsProperty = DependencyProperty.Register(
            "ShowTabs", typeof(bool), typeof(StiRightTabControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Typed as Visibility rather than bool, so Visible, Hidden and Collapsed can all be set
        /// directly. Defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
            "ShowSeparator", typeof(Visibility), typeof(StiRightTabControl),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Defaults to 105. StiTabControl uses 120 for its property of the same name.
        /// </summary>
        public static readonly DependencyProperty TabsMinWidthProperty = DependencyProperty.Register(
            "TabsMinWidth", typeof(double), typeof(StiRightTabControl),
            new PropertyMetadata(105d));

        #endregion Fields

        #region Properties

        public bool ShowTabs
        {
            get => (bool)GetValue(ShowTabsProperty);
            set => SetValue(ShowTabsProperty, value);
        }

        public Visibility ShowSeparator
        {
            get => (Visibility)GetValue(ShowSeparatorProperty);
            set => SetValue(ShowSeparatorProperty, value);
        }

        public double TabsMinWidth
        {
            get => (double)GetValue(TabsMinWidthProperty);
            set => SetValue(TabsMinWidthProperty, value);
        }

        #endregion Properties

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRightTabControl;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiRightTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    [DesignTimeVisible(false)]
    public sealed class StiRightTabItem : TabItem, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Defaults to 28. StiTabItem's TabHeight has no default metadata and therefore starts at
        /// 0.
        /// </summary>
        public static readonly DependencyProperty TabHeightProperty = DependencyProperty.Register(
            "TabHeight", typeof(double), typeof(StiRightTabItem),
            new PropertyMetadata(28.0));

        /// <summary>
        /// Has no default metadata, so it is null until set.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(StiRightTabItem));

        /// <summary>
        /// Typed as object, so any value can be assigned. It is null until set.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(object), typeof(StiRightTabItem));

        #endregion Fields

        #region Properties

        public double TabHeight
        {
            get => (double)GetValue(TabHeightProperty);
            set => SetValue(TabHeightProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        #endregion Properties

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRightTabItem;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiRightTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    [DesignTimeVisible(false)]
    public sealed class StiTabControl : TabControl, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Has the same name and default (true) as StiRightTabControl's ShowTabs, but it is
        /// registered on a different owner type, so the two properties are independent.
        /// </summary>
        public static readonly DependencyProperty ShowTabsProperty = DependencyProperty.Register(
            "ShowTabs", typeof(bool), typeof(StiTabControl),
            new PropertyMetadata(true));

        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
            "ShowSeparator", typeof(Visibility), typeof(StiTabControl),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Defaults to 120, which is wider than the 105 used by StiRightTabControl.
        /// </summary>
        public static readonly DependencyProperty TabsMinWidthProperty = DependencyProperty.Register(
            "TabsMinWidth", typeof(double), typeof(StiTabControl),
            new PropertyMetadata(120.0));

        #endregion Fields

        #region Properties

        public bool ShowTabs
        {
            get => (bool)GetValue(ShowTabsProperty);
            set => SetValue(ShowTabsProperty, value);
        }

        public Visibility ShowSeparator
        {
            get => (Visibility)GetValue(ShowSeparatorProperty);
            set => SetValue(ShowSeparatorProperty, value);
        }

        public double TabsMinWidth
        {
            get => (double)GetValue(TabsMinWidthProperty);
            set => SetValue(TabsMinWidthProperty, value);
        }

        #endregion Properties

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTabControl;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    [DesignTimeVisible(false)]
    public sealed class StiTabItem : TabItem, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Registered without metadata, so it starts as false.
        /// </summary>
        public static readonly DependencyProperty ShowMarkerProperty = DependencyProperty.Register(
            "ShowMarker", typeof(bool), typeof(StiTabItem));

        /// <summary>
        /// Registered without metadata, so it starts at 0.0 rather than a preset height.
        /// </summary>
        public static readonly DependencyProperty TabHeightProperty = DependencyProperty.Register(
            "TabHeight", typeof(double), typeof(StiTabItem));

        #endregion Fields

        #region Properties

        public bool ShowMarker
        {
            get => (bool)GetValue(ShowMarkerProperty);
            set => SetValue(ShowMarkerProperty, value);
        }

        public double TabHeight
        {
            get => (double)GetValue(TabHeightProperty);
            set => SetValue(TabHeightProperty, value);
        }

        #endregion Properties

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTabItem;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }

    [DesignTimeVisible(false)]
    public sealed class StiTopTabControl : TabControl, IStiWpfV3Control
    {
        #region Fields

        /// <summary>
        /// Defaults to true, as on the other two tab controls.
        /// </summary>
        public static readonly DependencyProperty ShowTabsProperty = DependencyProperty.Register(
            "ShowTabs", typeof(bool), typeof(StiTopTabControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to Stretch. This is the only control here that exposes a horizontal alignment
        /// setting for its tabs, and it has no TabsMinWidth property.
        /// </summary>
        public static readonly DependencyProperty TabsHorizontalAlignmentProperty = DependencyProperty.Register(
            "TabsHorizontalAlignment", typeof(HorizontalAlignment), typeof(StiTopTabControl),
            new PropertyMetadata(HorizontalAlignment.Stretch));

        /// <summary>
        /// Also typed as Visibility and defaults to Visible, matching the other two tab controls.
        /// </summary>
        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
            "ShowSeparator", typeof(Visibility), typeof(StiTopTabControl),
            new PropertyMetadata(Visibility.Visible));

        #endregion Fields

        #region Properties

        public bool ShowTabs
        {
            get => (bool)GetValue(ShowTabsProperty);
            set => SetValue(ShowTabsProperty, value);
        }

        public HorizontalAlignment TabsHorizontalAlignment
        {
            get => (HorizontalAlignment)GetValue(TabsHorizontalAlignmentProperty);
            set => SetValue(TabsHorizontalAlignmentProperty, value);
        }

        public Visibility ShowSeparator
        {
            get => (Visibility)GetValue(ShowSeparatorProperty);
            set => SetValue(ShowSeparatorProperty, value);
        }

        #endregion Properties

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTopTabControl;
        }

        #endregion IStiWpfV3Control

        #region Constructor

        public StiTopTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion Constructor
    }
}
