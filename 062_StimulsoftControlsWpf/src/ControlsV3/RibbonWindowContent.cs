/*
 * Hosts the content of a ribbon-style window and supplies that window's own caption buttons. Four
 * static routed commands (minimize, restore, maximize and close) are bound to the class in the
 * static constructor and act on the window found from the element that receives them. Whenever the
 * control's visual parent changes, it moves its StateChanged subscription to the current host
 * window and works out which caption buttons to show from the window state and resize mode.
 * Callers use UpdateWindowBorderMargin to set the corner rounding of the content and of the close
 * button, which differs on Windows 11. On its first load the control registers itself with a
 * parent RibbonToolWindow.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonWindowContent : ContentControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonWindowContent;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to 0; the constructor and UpdateWindowBorderMargin set it to 9 on Windows 11
        /// when the window is not maximized.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// IsMinimized and IsMaximized mirror the host window's state and are written by
        /// UpdateStatesOfButtons. Setting them does not change the window.
        /// </summary>
        public bool IsMinimized
        {
            get
            {
                return (bool)GetValue(IsMinimizedProperty);
            }
            set
            {
                SetValue(IsMinimizedProperty, value);
            }
        }

        public bool IsMaximized
        {
            get
            {
                return (bool)GetValue(IsMaximizedProperty);
            }
            set
            {
                SetValue(IsMaximizedProperty, value);
            }
        }

        /// <summary>
        /// The minimize, restore, maximize and close visibilities all default to Collapsed and are
        /// written only by UpdateStatesOfButtons, so no caption button shows until a host window is
        /// found.
        /// </summary>
        public Visibility MinimizeButtonVisibility
        {
            get
            {
                return (Visibility)GetValue(MinimizeButtonVisibilityProperty);
            }
            set
            {
                SetValue(MinimizeButtonVisibilityProperty, value);
            }
        }

        public Visibility MinimizeToWindowButtonVisibility
        {
            get
            {
                return (Visibility)GetValue(MinimizeToWindowButtonVisibilityProperty);
            }
            set
            {
                SetValue(MinimizeToWindowButtonVisibilityProperty, value);
            }
        }

        public Visibility MaximizeButtonVisibility
        {
            get
            {
                return (Visibility)GetValue(MaximizeButtonVisibilityProperty);
            }
            set
            {
                SetValue(MaximizeButtonVisibilityProperty, value);
            }
        }

        public Visibility CloseButtonVisibility
        {
            get
            {
                return (Visibility)GetValue(CloseButtonVisibilityProperty);
            }
            set
            {
                SetValue(CloseButtonVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Visible. The window-state logic here never changes it.
        /// </summary>
        public Visibility PanelButtonsVisibility
        {
            get
            {
                return (Visibility)GetValue(PanelButtonsVisibilityProperty);
            }
            set
            {
                SetValue(PanelButtonsVisibilityProperty, value);
            }
        }
        #endregion

        #region Handlers
        #region Minimize
        /// <summary>
        /// Static class handler shared by all four commands. The target is the RibbonWindowContent
        /// the command reached, and the host window is found from it. MinimizeToWindowCommand
        /// restores the window to Normal. If no window is found, the command does nothing.
        /// </summary>
        private static void OnCommand(object target, ExecutedRoutedEventArgs args)
        {
            var windowContent = (RibbonWindowContent)target;

            var window = StiWindowHelper.FindWindow(windowContent);

            if (window != null)
            {
                if (args.Command == MinimizeCommand)
                    window.WindowState = WindowState.Minimized;

                else if (args.Command == MinimizeToWindowCommand)
                    window.WindowState = WindowState.Normal;

                else if (args.Command == MaximizeCommand)
                    window.WindowState = WindowState.Maximized;

                else if (args.Command == CloseCommand)
                    window.Close();
            }
        }

        private static void OnQueryCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // Always executable, so buttons bound to these commands are never disabled, even when
            // no host window exists.
            args.CanExecute = true;
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Recomputes the caption buttons from the host window. For example, Maximized shows
        /// Minimize and restore and hides Maximize; Normal shows Minimize and Maximize and hides
        /// restore. Close is visible whenever a window exists. Without a window, all four buttons
        /// are collapsed.
        /// </summary>
        private void UpdateStatesOfButtons()
        {
            var window = StiWindowHelper.FindWindow(this);
            if (window != null)
            {
                this.IsMinimized = window.WindowState == WindowState.Minimized;
                this.IsMaximized = window.WindowState == WindowState.Maximized;

                switch (window.WindowState)
                {
                    case WindowState.Maximized:
                        this.MinimizeButtonVisibility = Visibility.Visible;
                        this.MinimizeToWindowButtonVisibility = Visibility.Visible;
                        this.MaximizeButtonVisibility = Visibility.Collapsed;
                        break;

                    case WindowState.Minimized:
                        this.MinimizeButtonVisibility = Visibility.Collapsed;
                        this.MinimizeToWindowButtonVisibility = Visibility.Visible;
                        this.MaximizeButtonVisibility = Visibility.Visible;
                        break;

                    case WindowState.Normal:
                        this.MinimizeButtonVisibility = Visibility.Visible;
                        this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                        this.MaximizeButtonVisibility = Visibility.Visible;
                        break;
                }

                // Checked after the switch so that a window that cannot be resized never shows the
                // minimize, restore or maximize buttons, whatever its state. Close remains
                // visible.
                if (window.ResizeMode == ResizeMode.NoResize)
                {
                    this.MinimizeButtonVisibility = Visibility.Collapsed;
                    this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                    this.MaximizeButtonVisibility = Visibility.Collapsed;
                }

                this.CloseButtonVisibility = Visibility.Visible;
            }
            else
            {
                this.MinimizeButtonVisibility = Visibility.Collapsed;
                this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                this.MaximizeButtonVisibility = Visibility.Collapsed;
                this.CloseButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// On Windows 11, a maximized window gets square corners (0) on both the content and the
        /// close button. Any other state rounds the content to 9 and the close button's top-right
        /// corner to 8. On other systems, everything stays square. Before the template is applied,
        /// buttonClose is null and only the content radius changes.
        /// </summary>
        internal void UpdateWindowBorderMargin(WindowState windowState)
        {
            if (StiOSVersion.IsWindows11())
            {
                if (windowState == WindowState.Maximized)
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(0));

                    if (this.buttonClose != null)
                    {
                        this.buttonClose.CornerRadius = new CornerRadius(0);
                    }
                }
                else
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(9));

                    if (this.buttonClose != null)
                    {
                        this.buttonClose.CornerRadius = new CornerRadius(0, 8, 0, 0);
                    }
                }
            }
            else
            {
                this.SetValue(CornerRadiusProperty, new CornerRadius(0));

                if (this.buttonClose != null)
                {
                    this.buttonClose.CornerRadius = new CornerRadius(0);
                }
            }
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// A class command binding applies to every instance of controlType, so it only needs to be
        /// registered once per type, as the static constructor does.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        }
        #endregion

        #region Fields        
        /// <summary>
        /// The window whose StateChanged event is currently subscribed. It is kept so the handler
        /// can be removed when the control moves, ensuring that a former host no longer drives this
        /// control's buttons.
        /// </summary>
        private Window oldWindow;
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(RibbonWindowContent),
            new PropertyMetadata(new CornerRadius(0)));

        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(nameof(IsMinimized), typeof(bool), typeof(RibbonWindowContent));

        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register(nameof(IsMaximized), typeof(bool), typeof(RibbonWindowContent));

        public static readonly DependencyProperty MinimizeButtonVisibilityProperty = DependencyProperty.Register(nameof(MinimizeButtonVisibility), typeof(Visibility), typeof(RibbonWindowContent),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty MinimizeToWindowButtonVisibilityProperty = DependencyProperty.Register(nameof(MinimizeToWindowButtonVisibility), typeof(Visibility), typeof(RibbonWindowContent),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty MaximizeButtonVisibilityProperty = DependencyProperty.Register(nameof(MaximizeButtonVisibility), typeof(Visibility), typeof(RibbonWindowContent),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register(nameof(CloseButtonVisibility), typeof(Visibility), typeof(RibbonWindowContent),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty PanelButtonsVisibilityProperty = DependencyProperty.Register(nameof(PanelButtonsVisibility), typeof(Visibility), typeof(RibbonWindowContent),
            new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Routed commands raised by elements inside this control, such as the template's caption
        /// buttons, route up to it and are handled by OnCommand.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand(nameof(MinimizeCommand), typeof(RibbonWindowContent));
        public static readonly RoutedCommand MinimizeToWindowCommand = new RoutedCommand(nameof(MinimizeToWindowCommand), typeof(RibbonWindowContent));
        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand(nameof(MaximizeCommand), typeof(RibbonWindowContent));
        public static readonly RoutedCommand CloseCommand = new RoutedCommand(nameof(CloseCommand), typeof(RibbonWindowContent));

        /// <summary>
        /// The close button from the template part "buttonClose". It is null until OnApplyTemplate
        /// runs, and stays null if the template lacks that part.
        /// </summary>
        private StiRibbonAppCloseDarkButton buttonClose;
        #endregion


        #region Constructors
        /// <summary>
        /// Binds each of the four commands to the class once, all sharing the same executed and
        /// can-execute handlers.
        /// </summary>
        static RibbonWindowContent()
        {
            RegisterCommandHandler(typeof(RibbonWindowContent), MinimizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), MinimizeToWindowCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), MaximizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), CloseCommand, OnCommand, OnQueryCommand);
        }

        public RibbonWindowContent()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // On Windows 11, starts with the rounded corners that UpdateWindowBorderMargin uses
            // for a window that is not maximized.
            if (StiOSVersion.IsWindows11())
            {
                this.SetValue(CornerRadiusProperty, new CornerRadius(9));
            }

            // The host itself takes no keyboard focus and draws no focus rectangle, so Tab moves
            // straight into its content.
            IsTabStop = false;
            FocusVisualStyle = null;

            this.Loaded += This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once, so the registration with the tool window happens only on the
            // first Loaded event, even if the control is loaded again later.
            Loaded -= This_Loaded;

            // Uses the logical Parent, so the tool window is found only when this control is its
            // direct content.
            if (Parent is RibbonToolWindow toolWindow)
            {
                toolWindow.RibbonWindowContent = this;
            }
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var panelRoot = GetTemplateChild("panelRoot") as Grid;
            if (panelRoot != null)
            {
                var dpi = StiScaleUI.Factor;
                // A remainder test on the UI scale factor: for a factor of 1, the remainder is 1
                // and the margin is adjusted; for a factor of 2, it is 0 and the template margin
                // stays.
                if (dpi % 2 != 0)
                {
                    // Right margin is the negative of the scaled thickness, with 2 on the left and
                    // bottom.
                    panelRoot.Margin = new Thickness(2, 0, -StiScaleUI.ScaleThickness, 2);
                }
            }

            // Cached for UpdateWindowBorderMargin, which would otherwise reach only the content
            // radius.
            this.buttonClose = GetTemplateChild("buttonClose") as StiRibbonAppCloseDarkButton;
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // Drops the subscription to the previous host first, so a stale window cannot keep
            // updating this control after it has moved.
            if (this.oldWindow != null)
            {
                this.oldWindow.StateChanged -= OnWindowStateChanged;
                this.oldWindow = null;
            }

            // When the control is removed from the tree, no window is found, and the update below
            // collapses all caption buttons.
            var window = StiWindowHelper.FindWindow(this);
            if (window != null)
            {
                window.StateChanged += OnWindowStateChanged;
                this.oldWindow = window;
            }

            // Runs on every parent change, so the buttons match the new host's state right away
            // without waiting for a StateChanged event.
            UpdateStatesOfButtons();
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            UpdateStatesOfButtons();
        }
        #endregion
    }
}
