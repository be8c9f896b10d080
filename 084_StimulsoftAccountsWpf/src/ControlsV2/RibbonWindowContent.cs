/*
 * Hosts window content together with its own title-bar buttons and keeps those buttons in step
 * with the enclosing Window. Each time the control's visual parent changes, it finds that window
 * and moves its StateChanged subscription there. It then recomputes the window-state flags and
 * which minimize, restore, maximize and close buttons show. Four routed commands are bound at
 * class level, and they act on that same window. On Windows 11 the content has rounded corners,
 * and UpdateWindowBorderMargin squares them, along with the template's close button, for a
 * maximized state.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class RibbonWindowContent : ContentControl, IStiAccountV2Control
    {
        #region Fields
        /// <summary>
        /// The window whose StateChanged event is currently subscribed. It is kept so the handler
        /// can be removed from it when the visual parent changes.
        /// </summary>
        private Window oldWindow;

        /// <summary>
        /// These fields are assigned in the static constructor at the end of the class, not by
        /// initializers.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty IsMinimizedProperty;
        public static readonly DependencyProperty IsMaximizedProperty;
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty;
        public static readonly DependencyProperty MinimizeToWindowButtonVisibilityProperty;
        public static readonly DependencyProperty MaximizeButtonVisibilityProperty;
        public static readonly DependencyProperty CloseButtonVisibilityProperty;
        public static readonly DependencyProperty PanelButtonsVisibilityProperty;

        /// <summary>
        /// All four commands are handled at class level by OnCommand, and each maps to one window
        /// action.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand;
        public static readonly RoutedCommand MinimizeToWindowCommand;
        public static readonly RoutedCommand MaximizeCommand;
        public static readonly RoutedCommand CloseCommand;

        /// <summary>
        /// The template part named buttonClose, fetched in OnApplyTemplate. It stays null before
        /// the template is applied, or if the template has no matching element.
        /// </summary>
        private CloudRibbonWindowButtonClose buttonClose;
        #endregion

        #region Drawing
        public RibbonWindowContent()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            // On Windows 11 the content starts with a corner radius of 9 instead of the registered
            // default of 0.
            if (StiOSVersion.IsWindows11())
            {
                this.SetValue(CornerRadiusProperty, new CornerRadius(9));
            }

            // The control itself is left out of the tab order and shows no focus rectangle.
            this.IsTabStop = false;
            this.FocusVisualStyle = null;
            // This_Loaded removes itself, so the parent hookup runs on the first load only.
            Loaded += This_Loaded;
        }
        #endregion

        #region IStiAccountV2Control
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonWindowContent;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Written by UpdateStatesOfButtons from the window's state. Both this flag and IsMaximized
        /// are false for a Normal window.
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
        /// Defaults to Visible, and no code in this class changes it.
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

        #region Methods
        /// <summary>
        /// Derives button visibility from the enclosing window. For example, a Maximized window
        /// shows minimize and restore but hides maximize, while a Normal window shows minimize and
        /// maximize but hides restore. A NoResize window then hides all three, and close stays
        /// visible. When no window is found, all four buttons collapse.
        /// </summary>
        private void UpdateStatesOfButtons()
        {
            Window window = StiWindowHelper.FindWindow(this);
            if (window != null)
            {
                IsMinimized = window.WindowState == WindowState.Minimized;
                IsMaximized = window.WindowState == WindowState.Maximized;

                switch (window.WindowState)
                {
                    case WindowState.Maximized:
                        MinimizeButtonVisibility = Visibility.Visible;
                        MinimizeToWindowButtonVisibility = Visibility.Visible;
                        MaximizeButtonVisibility = Visibility.Collapsed;
                        break;

                    // A minimized window hides the minimize button and offers restore and maximize
                    // instead.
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

                // This check runs after the switch, so it overrides whatever the state-based
                // branch set.
                if (window.ResizeMode == System.Windows.ResizeMode.NoResize)
                {
                    MinimizeButtonVisibility = Visibility.Collapsed;
                    MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                    MaximizeButtonVisibility = Visibility.Collapsed;
                }

                CloseButtonVisibility = Visibility.Visible;
            }
            else
            {
                MinimizeButtonVisibility = Visibility.Collapsed;
                MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                MaximizeButtonVisibility = Visibility.Collapsed;
                CloseButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Applies to Windows 11 only; on other systems it changes nothing. A maximized window gets
        /// square corners on both the content and the close button. Any other state gives the
        /// content a radius of 9 and rounds only the close button's top-right corner, by 8. The
        /// null check covers calls made before OnApplyTemplate.
        /// </summary>
        internal void UpdateWindowBorderMargin(WindowState windowState)
        {
            if (StiOSVersion.IsWindows11())
            {
                if (windowState == WindowState.Maximized)
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(0));
                    if (this.buttonClose != null) this.buttonClose.SetValue(CloudRibbonWindowButtonBase.CornerRadiusProperty, new CornerRadius(0));
                }
                else
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(9));
                    if (this.buttonClose != null) this.buttonClose.SetValue(CloudRibbonWindowButtonBase.CornerRadiusProperty, new CornerRadius(0, 8, 0, 0));
                }
            }

        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var panel = this.GetTemplateChild("panelRoot") as System.Windows.Controls.Grid;
            if (panel != null)
            {
                // When the scale factor is odd, the root panel gets margins of 2 on the left and
                // bottom and a negative ScaleThickness on the right. For example, a factor of 1
                // gives 1 % 2 = 1, so the margin is applied, while a factor of 2 gives 0 and the
                // template margin stays.
                var factor = Base.StiScale.Factor;
                if (factor % 2 != 0)
                {
                    panel.Margin = new Thickness(2.0, 0.0, -Base.StiScale.ScaleThickness, 2.0);
                }
            }

            // Stored for UpdateWindowBorderMargin, which adjusts this button's corners.
            this.buttonClose = this.GetTemplateChild("buttonClose") as CloudRibbonWindowButtonClose;
        }

        /// <summary>
        /// On each re-parent, the subscription moves from the previous window to the current
        /// enclosing one. Only one window is followed, and the old window stops calling back. The
        /// buttons are recomputed at once, which collapses them all when no window is found.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            if (oldWindow != null)
            {
                oldWindow.StateChanged -= OnWindowStateChanged;
                oldWindow = null;
            }

            Window window = StiWindowHelper.FindWindow(this);
            if (window != null)
            {
                window.StateChanged += OnWindowStateChanged;
                oldWindow = window;
            }

            UpdateStatesOfButtons();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Shared handler for all four commands. It casts the target, finds its window, and then
        /// sets the matching state or closes the window. MinimizeToWindowCommand restores the
        /// window to Normal. Nothing happens when no window is found.
        /// </summary>
        private static void OnCommand(object target, ExecutedRoutedEventArgs args)
        {
            RibbonWindowContent ribbon = (RibbonWindowContent)target;
            Window window = StiWindowHelper.FindWindow(ribbon);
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
            // Every command reports itself as executable at all times, whatever the window's
            // state.
            args.CanExecute = true;
        }

        /// <summary>
        /// Binds the command on the class, so every instance of controlType handles it without
        /// per-instance bindings.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= This_Loaded;
            // A reference back to this content is given to the window only when the logical parent
            // is a RibbonToolWindow.
            if (this.Parent is RibbonToolWindow window)
            {
                window.RibbonWindowContent = this;
            }
        }

        /// <summary>
        /// Runs on minimize, maximize and restore, keeping the flags and button visibility in step
        /// with the window.
        /// </summary>
        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            UpdateStatesOfButtons();
        }

        /// <summary>
        /// Runs before the first instance is created, so the properties and class command bindings
        /// exist before any constructor or template uses them.
        /// </summary>
        static RibbonWindowContent()
        {
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RibbonWindowContent), new PropertyMetadata(new CornerRadius(0.0)));
            IsMinimizedProperty = DependencyProperty.Register("IsMinimized", typeof(bool), typeof(RibbonWindowContent));
            IsMaximizedProperty = DependencyProperty.Register("IsMaximized", typeof(bool), typeof(RibbonWindowContent));

            // The four button visibilities default to Collapsed until UpdateStatesOfButtons sets
            // them.
            MinimizeButtonVisibilityProperty = DependencyProperty.Register("MinimizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowContent),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

            MinimizeToWindowButtonVisibilityProperty = DependencyProperty.Register("MinimizeToWindowButtonVisibility", typeof(Visibility), typeof(RibbonWindowContent),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

            MaximizeButtonVisibilityProperty = DependencyProperty.Register("MaximizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowContent),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

            CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(RibbonWindowContent),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

            PanelButtonsVisibilityProperty = DependencyProperty.Register("PanelButtonsVisibility", typeof(Visibility), typeof(RibbonWindowContent),
                new FrameworkPropertyMetadata(Visibility.Visible));


            MinimizeCommand = new RoutedCommand("MinimizeCommand", typeof(RibbonWindowContent));
            MinimizeToWindowCommand = new RoutedCommand("MinimizeToWindowCommand", typeof(RibbonWindowContent));
            MaximizeCommand = new RoutedCommand("MaximizeCommand", typeof(RibbonWindowContent));
            CloseCommand = new RoutedCommand("CloseCommand", typeof(RibbonWindowContent));

            // Each command gets the same execute and can-execute handlers, and OnCommand tells
            // them apart by comparing args.Command.
            RegisterCommandHandler(typeof(RibbonWindowContent), MinimizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), MinimizeToWindowCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), MaximizeCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(RibbonWindowContent), CloseCommand, OnCommand, OnQueryCommand);
        }
        #endregion
    }
}
