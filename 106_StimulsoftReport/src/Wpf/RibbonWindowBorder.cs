/*
 * Draws the frame of a ribbon window. It keeps its button visibilities, maximized and glass flags,
 * and margins in step with the RibbonWindow that contains it, and it turns four routed commands
 * into window-state changes on the owning window. When its visual parent changes, it moves its
 * StateChanged subscription to the newly found RibbonWindow and recomputes its state, and each
 * later StateChanged recomputes it again. The static constructor binds the commands at class
 * level, so a template can raise them from buttons with no per-instance setup. Every property is a
 * dependency property flagged AffectsRender, so each change requests a new render pass.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;

#endregion

namespace Stimulsoft.Report.Wpf
{
    public class RibbonWindowBorder : ContentControl
    {
        #region Properties
        /// <summary>
        /// UpdateStatesOfButtons gives the main grid this margin. In glass mode its right and
        /// bottom values are negative, which lets the grid extend past the border's own bounds.
        /// </summary>
        public static readonly DependencyProperty MainGridMarginProperty = DependencyProperty.Register(
         "MainGridMargin", typeof(Thickness), typeof(RibbonWindowBorder),
         new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Mirrors whether the owning window is maximized, and is set only while an owning
        /// RibbonWindow is found.
        /// </summary>
        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register(
         "IsMaximized", typeof(bool), typeof(RibbonWindowBorder),
         new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// This is set only in glass mode when IsFramework40 is false. Nothing else in this class
        /// assigns it, so otherwise it holds its last value, which starts at zero.
        /// </summary>
        public static readonly DependencyProperty ContentBorderMarginProperty = DependencyProperty.Register(
         "ContentBorderMargin", typeof(Thickness), typeof(RibbonWindowBorder),
         new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Copied from the owning RibbonWindow. When it is true, UpdateStatesOfButtons collapses
        /// all four caption buttons.
        /// </summary>
        public static readonly DependencyProperty IsGlassEnabledProperty = DependencyProperty.Register(
         "IsGlassEnabled", typeof(bool), typeof(RibbonWindowBorder),
         new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DocumentTitleProperty = DependencyProperty.Register(
         "DocumentTitle", typeof(string), typeof(RibbonWindowBorder),
         new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register(
            "WindowTitle", typeof(string), typeof(RibbonWindowBorder),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// All four button visibilities default to Collapsed, so no button shows until
        /// UpdateStatesOfButtons finds a non-glass RibbonWindow.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty = DependencyProperty.Register(
           "MinimizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder),
           new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MinimizeToWindowButtonVisibilityProperty = DependencyProperty.Register(
            "MinimizeToWindowButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder),
           new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MaximizeButtonVisibilityProperty = DependencyProperty.Register(
           "MaximizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder),
           new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register(
           "CloseButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder),
           new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        /// <summary>
        /// The RibbonWindow whose StateChanged event this instance is subscribed to. It is kept so
        /// the handler can be removed when the border moves to another parent.
        /// </summary>
        RibbonWindow oldWindow;

        /// <summary>
        /// Moves the StateChanged subscription each time the border is attached, detached or moved
        /// in the visual tree. It then refreshes state once, so the buttons match the new window at
        /// once rather than at its next state change.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // Unsubscribing first means a border moved between windows listens to only one of
            // them, and the old window no longer references the border through the handler.
            if (this.oldWindow != null)
            {
                this.oldWindow.StateChanged -= OnWindow_StateChanged;
                this.oldWindow = null;
            }

            // The as-cast means only a RibbonWindow is tracked. Any other host, or none, leaves
            // oldWindow null, and UpdateStatesOfButtons then collapses every button.
            RibbonWindow window = StiWindowHelper.FindWindow(this) as RibbonWindow;

            if (window != null)
            {
                window.StateChanged += OnWindow_StateChanged;
                this.oldWindow = window;
            }

            UpdateStatesOfButtons();
        }

        /// <summary>
        /// Minimizing, restoring or maximizing the owning window lands here, so the visible buttons
        /// follow the new WindowState.
        /// </summary>
        private void OnWindow_StateChanged(object sender, EventArgs e)
        {
            UpdateStatesOfButtons();
        }

        public Boolean IsMaximized
        {
            get { return (Boolean)GetValue(IsMaximizedProperty); }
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

        public String DocumentTitle
        {
            get { return (String)GetValue(DocumentTitleProperty); }
            set { SetValue(DocumentTitleProperty, value); }
        }

        public String WindowTitle
        {
            get { return (String)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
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
        /// <summary>
        /// Caches IsFramework40 so the runtime version is read and parsed at most once per
        /// instance. A null value means it has not been computed yet.
        /// </summary>
        bool? isFramework40 = null;

        private bool IsFramework40
        {
            get
            {
                if (this.isFramework40 == null)
                {
                    // GetSystemVersion returns a string such as "v4.0.30319". Substring(1, 1)
                    // takes the single character after the leading "v", here "4", which parses to
                    // 4 and makes the result true; "v2.0.50727" gives 2 and false.
                    string version = RuntimeEnvironment.GetSystemVersion();
                    int value = int.Parse(version.Substring(1, 1));

                    this.isFramework40 = value >= 4;
                }

                return this.isFramework40.Value;
            }
        }

        /// <summary>
        /// Recomputes the state properties from the owning RibbonWindow, looked up afresh on each
        /// call rather than taken from oldWindow. There are three outcomes. In glass mode all four
        /// custom buttons collapse and the margins are adjusted. Outside glass mode the buttons
        /// follow WindowState. With no RibbonWindow found, every button collapses, while
        /// IsMaximized, IsGlassEnabled and the margins keep their previous values.
        /// </summary>
        private void UpdateStatesOfButtons()
        {
            RibbonWindow ownerWindow = StiWindowHelper.FindWindow(this) as RibbonWindow;

            if (ownerWindow != null)
            {
                this.IsMaximized = ownerWindow.WindowState == WindowState.Maximized;

                this.IsGlassEnabled = ownerWindow.IsGlassEnabled;

                if (this.IsGlassEnabled)
                {
                    this.MinimizeButtonVisibility = Visibility.Collapsed;
                    this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                    this.MaximizeButtonVisibility = Visibility.Collapsed;
                    this.CloseButtonVisibility = Visibility.Collapsed;

                    // Each offset is how much the resize frame exceeds the plain border in that
                    // direction. For example, if the vertical resize frame were 8 and BorderWidth
                    // 1, xoffset would be 7 and the grid's right margin would be -14.
                    double xoffset = SystemParameters.ResizeFrameVerticalBorderWidth - SystemParameters.BorderWidth;
                    double yoffset = SystemParameters.ResizeFrameHorizontalBorderHeight - SystemParameters.BorderWidth;

                    // Only the right edge (by twice xoffset) and the bottom edge (by yoffset) are
                    // pulled outward; left and top stay at zero.
                    this.MainGridMargin = new Thickness(0, 0, -xoffset * 2, -yoffset);

                    // When IsFramework40 is false, the bottom margin is pulled up by the caption
                    // height plus the horizontal resize frame height. When it is true,
                    // ContentBorderMargin is left as it was.
                    if (!IsFramework40)
                        this.ContentBorderMargin = new Thickness(0,
                            0, 0, -SystemParameters.WindowCaptionHeight - SystemParameters.ResizeFrameHorizontalBorderHeight);
                }
                else
                {
                    // Each state shows the buttons that lead to the other two states. Maximized
                    // shows minimize and restore, minimized shows restore and maximize, and normal
                    // shows minimize and maximize.
                    switch (ownerWindow.WindowState)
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

                    // Close is visible in every non-glass state.
                    this.CloseButtonVisibility = Visibility.Visible;
                }
            }
            else
            {
                // With no RibbonWindow owner there is no window for the buttons to act on, so all
                // four are hidden.
                this.MinimizeButtonVisibility = Visibility.Collapsed;
                this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                this.MaximizeButtonVisibility = Visibility.Collapsed;
                this.CloseButtonVisibility = Visibility.Collapsed;
            }
        }

        #region Commands

        /// <summary>
        /// The commands are registered with RibbonWindowBorder as owner type. OnCommand compares by
        /// reference against these static instances to choose the action.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand("MinimizeCommand", typeof(RibbonWindowBorder));
        public static readonly RoutedCommand MinimizeToWindowCommand = new RoutedCommand("MinimizeToWindowCommand", typeof(RibbonWindowBorder));
        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand("MaximizeCommand", typeof(RibbonWindowBorder));
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("CloseCommand", typeof(RibbonWindowBorder));

        /// <summary>
        /// Handles all four commands for any RibbonWindowBorder target. The owner is looked up as a
        /// plain Window, unlike in UpdateStatesOfButtons, so the commands act even when the window
        /// is not a RibbonWindow. MinimizeToWindowCommand restores the window to Normal. With no
        /// owning window the command does nothing.
        /// </summary>
        private static void OnCommand(Object target, ExecutedRoutedEventArgs args)
        {
            RibbonWindowBorder ribbonWindowBorder = (RibbonWindowBorder)target;
            Window ownerWindow = StiWindowHelper.FindWindow(ribbonWindowBorder);
            if (ownerWindow != null)
            {
                if (args.Command == MinimizeCommand)
                {
                    ownerWindow.WindowState = WindowState.Minimized;
                }
                else if (args.Command == MinimizeToWindowCommand)
                {
                    ownerWindow.WindowState = WindowState.Normal;
                }
                else if (args.Command == MaximizeCommand)
                {
                    ownerWindow.WindowState = WindowState.Maximized;
                }
                else if (args.Command == CloseCommand)
                {
                    ownerWindow.Close();
                }
            }
        }
        /// <summary>
        /// Every command reports itself executable whatever the window state. Which commands a user
        /// can reach depends on the button visibilities instead.
        /// </summary>
        private static void OnQueryCommand(Object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }
        /// <summary>
        /// A class-level binding applies to every instance of controlType and its subclasses. It
        /// must be registered only once, which the static constructor does.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        }

        /// <summary>
        /// Runs once before the type is first used, so the bindings exist before any instance can
        /// receive a routed command.
        /// </summary>
        static RibbonWindowBorder()
        {
            RegisterCommandHandler(typeof(RibbonWindowBorder), MinimizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowBorder), MinimizeToWindowCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowBorder), MaximizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowBorder), CloseCommand, OnCommand, OnQueryCommand);
        }
        #endregion
    }
}
