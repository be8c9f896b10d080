/*
 * Draws the chrome of a ribbon window: title texts, caption buttons and frame margins. These are
 * exposed as inheritable dependency properties that the template and the elements inside it can
 * bind to. When the border joins a visual tree, it finds its window, subscribes to that window's
 * StateChanged and recomputes button visibility, maximized state and glass margins in
 * UpdateStatesOfButtons. Four routed commands, bound once per class in the static constructor,
 * minimize, restore, maximize or close that window. Changing either title string recomputes which
 * title texts are visible.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonWindowBorder : ContentControl, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// The window whose StateChanged this border listens to. It is kept so the handler can be
        /// removed when the border moves, since a live subscription would keep the border
        /// referenced and updating for the old window.
        /// </summary>
        private RibbonWindow oldWindow;       
        #endregion

        #region Dependency Properties

        //Layout

        /// <summary>
        /// Identifies the 'MainGridMargin' dependency property.
        /// </summary>
        public static readonly DependencyProperty MainGridMarginProperty =
            System.Windows.DependencyProperty.Register(
                "MainGridMargin",
                typeof(Thickness),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the 'IsMaximized' dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMaximizedProperty =
            System.Windows.DependencyProperty.Register(
                "IsMaximized",
                typeof(bool),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata((bool)false, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the 'ContentBorderMargin' dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentBorderMarginProperty =
            System.Windows.DependencyProperty.Register(
                "ContentBorderMargin",
                typeof(Thickness),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the 'IsGlassEnabled' dependency property.
        /// </summary>
        public static readonly DependencyProperty IsGlassEnabledProperty =
            System.Windows.DependencyProperty.Register(
                "IsGlassEnabled",
                typeof(bool),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata((bool)false, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Both title properties share OnTitleChanged, so a change to either string recomputes all
        /// three text visibilities.
        /// </summary>
        public static readonly DependencyProperty DocumentTitleProperty =
            System.Windows.DependencyProperty.Register(
                "DocumentTitle",
                typeof(string),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.Inherits, OnTitleChanged));

        public static readonly DependencyProperty WindowTitleProperty =
            System.Windows.DependencyProperty.Register(
                "WindowTitle",
                typeof(string),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.Inherits, OnTitleChanged));

        public static readonly DependencyProperty TitleVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "TitleVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The caption-button visibilities start Collapsed. Only UpdateStatesOfButtons makes them
        /// visible, and only for a window found without glass.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "MinimizeButtonVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty MinimizeToWindowButtonVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "MinimizeToWindowButtonVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty MaximizeButtonVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "MaximizeButtonVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty CloseButtonVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "CloseButtonVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The three text visibilities are outputs of OnTitleChanged, and the next title change
        /// overwrites any value set on them directly.
        /// </summary>
        public static readonly DependencyProperty TextDocumentVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "TextDocumentVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty TextCenterVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "TextCenterVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty TextWindowVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "TextWindowVisibility",
                typeof(Visibility),
                typeof(RibbonWindowBorder),
                new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        /// <summary>
        /// Cache for IsFramework40: null until first read, so the runtime version string is parsed
        /// at most once per instance.
        /// </summary>
        private bool? isFramework40 = null;

        #region Public Commands

        /// <summary>
        /// Identifies the 'Minimize' command.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand("MinimizeCommand", typeof(RibbonWindowBorder));

        /// <summary>
        /// Identifies the 'MinimizeToWindow' command.
        /// </summary>
        public static readonly RoutedCommand MinimizeToWindowCommand = new RoutedCommand("MinimizeToWindowCommand", typeof(RibbonWindowBorder));

        /// <summary>
        /// Identifies the 'Maximize' command.
        /// </summary>
        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand("MaximizeCommand", typeof(RibbonWindowBorder));

        /// <summary>
        /// Identifies the 'Close' command.
        /// </summary>
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("CloseCommand", typeof(RibbonWindowBorder));

        #endregion

        #region Constructors

        [System.Security.SecuritySafeCritical]
        static RibbonWindowBorder()
        {
            // Class-level bindings let every RibbonWindowBorder answer these commands without
            // per-instance CommandBindings. The static constructor runs before the first instance
            // is created, so buttons in the template can use the commands immediately.
            RegisterCommandHandler(typeof(RibbonWindowBorder), RibbonWindowBorder.MinimizeCommand, new ExecutedRoutedEventHandler(OnCommand), new CanExecuteRoutedEventHandler(OnQueryCommand));
            RegisterCommandHandler(typeof(RibbonWindowBorder), RibbonWindowBorder.MinimizeToWindowCommand, new ExecutedRoutedEventHandler(OnCommand), new CanExecuteRoutedEventHandler(OnQueryCommand));
            RegisterCommandHandler(typeof(RibbonWindowBorder), RibbonWindowBorder.MaximizeCommand, new ExecutedRoutedEventHandler(OnCommand), new CanExecuteRoutedEventHandler(OnQueryCommand));
            RegisterCommandHandler(typeof(RibbonWindowBorder), RibbonWindowBorder.CloseCommand, new ExecutedRoutedEventHandler(OnCommand), new CanExecuteRoutedEventHandler(OnQueryCommand));
        }
        public RibbonWindowBorder()
        {
            // In the designer, theme loading is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);            
        }
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonWindowBorder;
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template parts bind to the button properties, so these are brought in line with
            // the window's current state as soon as the template is applied.
            this.UpdateStatesOfButtons();
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // Reparenting can move the border to another window or out of any window, so the old
            // subscription is dropped before a new one is looked up.
            if (this.oldWindow != null)
            {
                this.oldWindow.StateChanged -= new EventHandler(this.OnWindow_StateChanged);
                this.oldWindow = null;
            }

            // Only a RibbonWindow is subscribed. Under another Window type the buttons are still
            // computed once below, but they do not follow later state changes.
            var win = StiWindowHelper.FindWindow(this) as RibbonWindow;
            
            if (win != null)
            {
                win.StateChanged += new EventHandler(this.OnWindow_StateChanged);
                this.oldWindow = win;
            }

            this.UpdateStatesOfButtons();
        }

        private void OnWindow_StateChanged(object sender, EventArgs e)
        {
            // Maximize, minimize and restore all arrive here, which keeps IsMaximized and the
            // buttons in step with the window.
            this.UpdateStatesOfButtons();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Inheritable, so elements inside the border read the same value; UpdateStatesOfButtons
        /// sets it from the window state.
        /// </summary>
        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }

        public Thickness MainGridMargin
        {
            get { return (Thickness)GetValue(MainGridMarginProperty); }
            set { SetValue(MainGridMarginProperty, value); }
        }

        public Thickness ContentBorderMargin
        {
            get { return (Thickness)GetValue(ContentBorderMarginProperty); }
            set { SetValue(ContentBorderMarginProperty, value); }
        }

        public bool IsGlassEnabled
        {
            get { return (bool)GetValue(IsGlassEnabledProperty); }
            set { SetValue(IsGlassEnabledProperty, value); }
        }

        public string DocumentTitle
        {
            get { return (string)GetValue(DocumentTitleProperty); }
            set { SetValue(DocumentTitleProperty, value); }
        }

        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        public Visibility TitleVisibility
        {
            get { return (Visibility)GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }

        public Visibility MinimizeButtonVisibility
        {
            get { return (Visibility)GetValue(MinimizeButtonVisibilityProperty); }
            set { SetValue(MinimizeButtonVisibilityProperty, value); }
        }

        public Visibility MinimizeToWindowButtonVisibility
        {
            get { return (Visibility)GetValue(MinimizeToWindowButtonVisibilityProperty); }
            set { SetValue(MinimizeToWindowButtonVisibilityProperty, value); }
        }

        public Visibility MaximizeButtonVisibility
        {
            get { return (Visibility)GetValue(MaximizeButtonVisibilityProperty); }
            set { SetValue(MaximizeButtonVisibilityProperty, value); }
        }

        public Visibility CloseButtonVisibility
        {
            get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
            set { SetValue(CloseButtonVisibilityProperty, value); }
        }

        public Visibility TextDocumentVisibility
        {
            get { return (Visibility)GetValue(TextDocumentVisibilityProperty); }
            set { SetValue(TextDocumentVisibilityProperty, value); }
        }

        public Visibility TextCenterVisibility
        {
            get { return (Visibility)GetValue(TextCenterVisibilityProperty); }
            set { SetValue(TextCenterVisibilityProperty, value); }
        }

        public Visibility TextWindowVisibility
        {
            get { return (Visibility)GetValue(TextWindowVisibilityProperty); }
            set { SetValue(TextWindowVisibilityProperty, value); }
        }

        /// <summary>
        /// Parses the single character after the first character of the runtime version string. A
        /// string of the form vN.x yields N, and N of 4 or more gives true. int.Parse throws if
        /// that character is not a digit.
        /// </summary>
        private bool IsFramework40
        {
            get
            {
                if (!this.isFramework40.HasValue)
                {
                    string version = RuntimeEnvironment.GetSystemVersion();
                    int majorVersion = int.Parse(version.Substring(1, 1));
                    this.isFramework40 = majorVersion >= 4;
                }

                return this.isFramework40.Value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Null and empty titles count the same. With a document title "Report" and an empty window
        /// title, only the document text shows and the centre text is collapsed. The centre text is
        /// visible only when both titles are set.
        /// </summary>
        private static void OnTitleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var border = sender as RibbonWindowBorder;

            if (border != null)
            {
                bool isDocumentTitleEmpty = string.IsNullOrEmpty(border.DocumentTitle);
                bool isWindowTitleEmpty = string.IsNullOrEmpty(border.WindowTitle);
                bool isAnyTitleEmpty = (isDocumentTitleEmpty | isWindowTitleEmpty);

                border.TextDocumentVisibility = isDocumentTitleEmpty ? Visibility.Collapsed : Visibility.Visible;
                border.TextCenterVisibility = isAnyTitleEmpty ? Visibility.Collapsed : Visibility.Visible;
                border.TextWindowVisibility = isWindowTitleEmpty ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Sets IsMaximized, IsGlassEnabled, the four button visibilities and, when glass is on,
        /// the frame margins from the current window. Without a window all four buttons collapse,
        /// while IsMaximized and IsGlassEnabled keep their previous values.
        /// </summary>
        private void UpdateStatesOfButtons()
        {
            var window = StiWindowHelper.FindWindow(this);

            if (window != null)
            {
                IsMaximized = window.WindowState == WindowState.Maximized;
                // Only a RibbonWindow can switch glass on; any other window type reads as false.
                IsGlassEnabled = (window is RibbonWindow) && ((RibbonWindow)window).IsGlassEnabled;

                if (this.IsGlassEnabled)
                {
                    MinimizeButtonVisibility = Visibility.Collapsed;
                    MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                    MaximizeButtonVisibility = Visibility.Collapsed;
                    CloseButtonVisibility = Visibility.Collapsed;

                    // The frame sizes leave out the plain border width. The grid's right margin is
                    // minus twice the vertical frame width and its bottom margin is minus the
                    // horizontal frame height, which stretches the grid outward. For example, a
                    // resize frame of 4 and a border of 1 give 0,0,-6,-3.
                    double verticalFrameWidth = SystemParameters.ResizeFrameVerticalBorderWidth - SystemParameters.BorderWidth;
                    double horizontalFrameHeight = SystemParameters.ResizeFrameHorizontalBorderHeight - SystemParameters.BorderWidth;

                    MainGridMargin = new Thickness(0, 0, -(verticalFrameWidth * 2.0), -horizontalFrameHeight);

                    // Only below runtime 4 is the content border pulled up by the caption height
                    // plus the frame height. On 4 and later, ContentBorderMargin keeps whatever
                    // value it already has.
                    if (!this.IsFramework40)
                    {
                        ContentBorderMargin = new Thickness(0.0, 0.0, 0.0, -SystemParameters.WindowCaptionHeight - SystemParameters.ResizeFrameHorizontalBorderHeight);
                    }
                }
                else
                {
                    // A NoResize window shows only the close button. For other windows the visible
                    // pair follows the state. Maximized shows minimize and minimize-to-window,
                    // which restores to Normal. Minimized shows minimize-to-window and maximize.
                    // Normal shows minimize and maximize.
                    if (window.ResizeMode == ResizeMode.NoResize)
                    {
                        MinimizeButtonVisibility = Visibility.Collapsed;
                        MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                        MaximizeButtonVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        switch (window.WindowState)
                        {
                            case WindowState.Maximized:
                                MinimizeButtonVisibility = Visibility.Visible;
                                MinimizeToWindowButtonVisibility = Visibility.Visible;
                                MaximizeButtonVisibility = Visibility.Collapsed;
                                break;

                            case WindowState.Minimized:
                                MinimizeButtonVisibility = Visibility.Collapsed;
                                MinimizeToWindowButtonVisibility = Visibility.Visible;
                                MaximizeButtonVisibility = Visibility.Visible;
                                break;

                            case WindowState.Normal:
                                MinimizeButtonVisibility = Visibility.Visible;
                                MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                                MaximizeButtonVisibility = Visibility.Visible;
                                break;                            
                        }
                    }

                    // Close stays visible in every case without glass, NoResize included.
                    CloseButtonVisibility = Visibility.Visible;
                }
            }
            else
            {
                // With no window found there is nothing for the commands to act on, so every
                // button is hidden.
                MinimizeButtonVisibility = Visibility.Collapsed;
                MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                MaximizeButtonVisibility = Visibility.Collapsed;
                CloseButtonVisibility = Visibility.Collapsed;
            }
        }

        private void InvokeHelp()
        {
            if (Help != null)
            {
                Help.Invoke(this, EventArgs.Empty);
            }
        }

        // Events
        public event EventHandler Help;
        #endregion

        #region Private Static Methods

        private static void OnCommand(object target, ExecutedRoutedEventArgs args)
        {
            // The class binding routes only to RibbonWindowBorder instances, so this cast holds.
            // The window is looked up on each call, and nothing happens when the border is not
            // inside one.
            var windowBorder = (RibbonWindowBorder)target;
            Window window = StiWindowHelper.FindWindow(windowBorder);

            if (window != null)
            {
                if (args.Command == MinimizeCommand)
                {
                    // For a RibbonWindow, the resulting state change reaches
                    // OnWindow_StateChanged, which refreshes the buttons.
                    window.WindowState = WindowState.Minimized;
                }
                else if (args.Command == MinimizeToWindowCommand)
                {
                    window.WindowState = WindowState.Normal;
                }
                else if (args.Command == MaximizeCommand)
                {
                    window.WindowState = WindowState.Maximized;
                }
                else if (args.Command == CloseCommand)
                {
                    window.Close();
                }
            }
        }

        private static void OnQueryCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // Every command is always executable, so buttons bound to them are never disabled by
            // the command system.
            args.CanExecute = true;
        }        
        #endregion

        #region Methods

        /// <summary>
        /// Binds a RoutedCommand to a type, so that all instances of that type
        /// respond to the command.
        /// </summary>
        /// <param name="controlType">Type of control.</param>
        /// <param name="command">RoutedCommand</param>
        /// <param name="executedRoutedEventHandler">Handler for the Executed event.</param>
        /// <param name="canExecuteRoutedEventHandler">Handler for the CanExecute event.</param>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            // The binding applies to every instance of controlType, including subclasses, for
            // commands routed to them.
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        } 
        #endregion
    }
}
