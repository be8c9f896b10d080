/*
 * Supplies the frame around a ribbon window's content: title texts, window buttons and their
 * visibilities, all held in dependency properties. The visibility of the minimize, restore,
 * maximize and close buttons is recomputed from the hosting Window's state and resize mode in
 * three cases: when the template is applied, when the border is re-parented, and when a hosting
 * RibbonWindow raises StateChanged. Four routed commands are bound at class level in the static
 * constructor; they change the hosting window's state or close it. Changing either title
 * recomputes which of the three title text parts are visible.
 */
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class RibbonWindowBorder : ContentControl, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Holds the RibbonWindow whose StateChanged event is currently subscribed, so the
        /// subscription can be removed when the border moves to another parent.
        /// </summary>
        private RibbonWindow oldWindow;

        public static readonly DependencyProperty MainGridMarginProperty = DependencyProperty.Register("MainGridMargin", typeof(Thickness), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(new Thickness()));

        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register("IsMaximized", typeof(bool), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ContentBorderMarginProperty = DependencyProperty.Register("ContentBorderMargin", typeof(Thickness), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(new Thickness()));

        public static readonly DependencyProperty IsGlassEnabledProperty = DependencyProperty.Register("IsGlassEnabled", typeof(bool), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// DocumentTitle and WindowTitle share OnTitleChanged, so changing either one updates all
        /// three text visibilities together.
        /// </summary>
        public static readonly DependencyProperty DocumentTitleProperty = DependencyProperty.Register("DocumentTitle", typeof(string), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnTitleChanged)));

        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnTitleChanged)));

        /// <summary>
        /// The three text visibilities start out Visible, Collapsed and Visible even though both
        /// titles start empty. The change callback only runs once a title actually changes, so
        /// these defaults stand until then.
        /// </summary>
        public static readonly DependencyProperty TitleVisibilityProperty = DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// The button visibilities start Collapsed and are only given real values by
        /// UpdateStatesOfButtons.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty = DependencyProperty.Register("MinimizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty MinimizeToWindowButtonVisibilityProperty = DependencyProperty.Register("MinimizeToWindowButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MaximizeButtonVisibilityProperty = DependencyProperty.Register("MaximizeButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty TextDocumentVisibilityProperty = DependencyProperty.Register("TextDocumentVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TextCenterVisibilityProperty = DependencyProperty.Register("TextCenterVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty TextWindowVisibilityProperty = DependencyProperty.Register("TextWindowVisibility", typeof(Visibility), typeof(RibbonWindowBorder), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Caches the framework check per instance; null means the check has not run yet.
        /// </summary>
        private bool? isFramework40;
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonWindowBorder;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised only through InvokeHelp, which passes this border as the sender and
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler Help;
        #endregion

        #region Properties
        public bool IsMaximized
        {
            get { return (bool)this.GetValue(IsMaximizedProperty); }
            set { this.SetValue(IsMaximizedProperty, value); }
        }

        public Thickness MainGridMargin
        {
            get { return (Thickness)this.GetValue(MainGridMarginProperty); }
            set { this.SetValue(MainGridMarginProperty, value); }
        }

        public Thickness ContentBorderMargin
        {
            get { return (Thickness)this.GetValue(ContentBorderMarginProperty); }
            set { this.SetValue(ContentBorderMarginProperty, value); }
        }

        public bool IsGlassEnabled
        {
            get { return (bool)this.GetValue(IsGlassEnabledProperty); }
            set { this.SetValue(IsGlassEnabledProperty, value); }
        }

        public string DocumentTitle
        {
            get { return (string)this.GetValue(DocumentTitleProperty); }
            set { this.SetValue(DocumentTitleProperty, value); }
        }

        public string WindowTitle
        {
            get { return (string)this.GetValue(WindowTitleProperty); }
            set { this.SetValue(WindowTitleProperty, value); }
        }

        public Visibility TitleVisibility
        {
            get { return (Visibility)this.GetValue(TitleVisibilityProperty); }
            set { this.SetValue(TitleVisibilityProperty, value); }
        }

        public Visibility MinimizeButtonVisibility
        {
            get { return (Visibility)this.GetValue(MinimizeButtonVisibilityProperty); }
            set { this.SetValue(MinimizeButtonVisibilityProperty, value); }
        }

        public Visibility MinimizeToWindowButtonVisibility
        {
            get { return (Visibility)this.GetValue(MinimizeToWindowButtonVisibilityProperty); }
            set { this.SetValue(MinimizeToWindowButtonVisibilityProperty, value); }
        }

        public Visibility MaximizeButtonVisibility
        {
            get { return (Visibility)this.GetValue(MaximizeButtonVisibilityProperty); }
            set { this.SetValue(MaximizeButtonVisibilityProperty, value); }
        }

        public Visibility CloseButtonVisibility
        {
            get { return (Visibility)this.GetValue(CloseButtonVisibilityProperty); }
            set { this.SetValue(CloseButtonVisibilityProperty, value); }
        }

        public Visibility TextDocumentVisibility
        {
            get { return (Visibility)this.GetValue(TextDocumentVisibilityProperty); }
            set { this.SetValue(TextDocumentVisibilityProperty, value); }
        }

        public Visibility TextCenterVisibility
        {
            get { return (Visibility)this.GetValue(TextCenterVisibilityProperty); }
            set { this.SetValue(TextCenterVisibilityProperty, value); }
        }

        public Visibility TextWindowVisibility
        {
            get { return (Visibility)this.GetValue(TextWindowVisibilityProperty); }
            set { this.SetValue(TextWindowVisibilityProperty, value); }
        }

        /// <summary>
        /// Computed once per instance from the runtime version string, which starts with "v". The
        /// single digit after it is the major version: for example, "v4.0.30319" gives 4, which
        /// makes the result true, while "v2.0.50727" gives false.
        /// </summary>
        private bool IsFramework40
        {
            get
            {
                if (!this.isFramework40.HasValue)
                {
                    string version = RuntimeEnvironment.GetSystemVersion();
                    int v = int.Parse(version.Substring(1, 1));
                    this.isFramework40 = v >= 4;
                }
                return this.isFramework40.Value;
            }
        }
        #endregion

        #region Constructors
        public RibbonWindowBorder()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Handlers
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Refreshes the button states as soon as the template exists, in case the window was
            // found before the template was applied.
            this.UpdateStatesOfButtons();
        }

        /// <summary>
        /// The old window is always unsubscribed before a new one is looked up. A border moved to a
        /// new window therefore stops following the old one, and a border re-parented within the
        /// same window ends up with exactly one subscription.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // Check the Old Parent.
            if (oldWindow != null)
            {
                oldWindow.StateChanged -= this.OnWindow_StateChanged;
                oldWindow = null;
            }

            // Check the New Parent.
            RibbonWindow ribbonWindow = StiWindowHelper.FindWindow(this) as RibbonWindow;
            // Only a RibbonWindow host is subscribed. Under a plain Window, the buttons are set
            // once here but do not follow later state changes.
            if (ribbonWindow != null)
            {
                ribbonWindow.StateChanged += this.OnWindow_StateChanged;
                this.oldWindow = ribbonWindow;
            }
            this.UpdateStatesOfButtons();
        }

        private void OnWindow_StateChanged(object sender, EventArgs e)
        {
            this.UpdateStatesOfButtons();
        }
        #endregion

        #region Handlers(Static)
        /// <summary>
        /// A title counts as empty when it is null or "". Example: DocumentTitle "Report1" with an
        /// empty WindowTitle makes the document text Visible and both the center and window texts
        /// Collapsed. The center text is shown only when both titles are non-empty.
        /// </summary>
        private static void OnTitleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RibbonWindowBorder windowBorder = sender as RibbonWindowBorder;
            if (windowBorder != null)
            {
                bool isDocumentEmpty = string.IsNullOrEmpty(windowBorder.DocumentTitle);
                bool isWindowEmpty = string.IsNullOrEmpty(windowBorder.WindowTitle);
                bool isCenterEmpty = isDocumentEmpty || isWindowEmpty;
                windowBorder.TextDocumentVisibility = isDocumentEmpty ? Visibility.Collapsed : Visibility.Visible;
                windowBorder.TextCenterVisibility = isCenterEmpty ? Visibility.Collapsed : Visibility.Visible;
                windowBorder.TextWindowVisibility = isWindowEmpty ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// When there is no hosting window, all four buttons are collapsed. When there is one, the
        /// close button is always visible and the other buttons follow the window state: Maximized
        /// shows minimize and restore, Minimized shows restore and maximize, and Normal shows
        /// minimize and maximize. NoResize collapses all three state buttons whatever the state;
        /// CanMinimize and the other resize modes are treated as resizable.
        /// </summary>
        private void UpdateStatesOfButtons()
        {
            Window window = StiWindowHelper.FindWindow(this);

            if (window != null)
            {
                // IsMaximized is updated before the resize-mode check, so it reflects the window
                // state even when the state buttons are hidden.
                this.IsMaximized = (window.WindowState == WindowState.Maximized);

                if (window.ResizeMode == ResizeMode.NoResize)
                {
                    this.MinimizeButtonVisibility = Visibility.Collapsed;
                    this.MinimizeToWindowButtonVisibility = Visibility.Collapsed;
                    this.MaximizeButtonVisibility = Visibility.Collapsed;
                }

                else
                {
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

        private void InvokeHelp()
        {
            EventHandler handler = Help;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The direct cast cannot fail for the class bindings registered here, because WPF only
        /// routes them to RibbonWindowBorder instances. If no hosting window is found, the command
        /// does nothing.
        /// </summary>
        private static void OnCommand(object target, ExecutedRoutedEventArgs args)
        {
            RibbonWindowBorder windowBorder = (RibbonWindowBorder)target;
            Window window = StiWindowHelper.FindWindow(windowBorder);
            if (window != null)
            {
                if (args.Command == MinimizeCommand)
                {
                    window.WindowState = WindowState.Minimized;
                    return;
                }
                if (args.Command == MinimizeToWindowCommand)
                {
                    // MinimizeToWindowCommand restores the window to Normal, whether it was
                    // minimized or maximized.
                    window.WindowState = WindowState.Normal;
                    return;
                }
                if (args.Command == MaximizeCommand)
                {
                    window.WindowState = WindowState.Maximized;
                    return;
                }
                if (args.Command == CloseCommand)
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// The commands always report that they can execute, even when the matching button is
        /// collapsed or there is no window; OnCommand then simply does nothing.
        /// </summary>
        private static void OnQueryCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// A class command binding applies to every instance of controlType and of its subclasses,
        /// so it only needs to be registered once, from a static constructor.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command names RibbonWindowBorder as its owner type.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand("MinimizeCommand", typeof(RibbonWindowBorder));

        public static readonly RoutedCommand MinimizeToWindowCommand = new RoutedCommand("MinimizeToWindowCommand", typeof(RibbonWindowBorder));

        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand("MaximizeCommand", typeof(RibbonWindowBorder));

        public static readonly RoutedCommand CloseCommand = new RoutedCommand("CloseCommand", typeof(RibbonWindowBorder));
        #endregion

        #region Constructors(Static)
        /// <summary>
        /// Static field initializers run before this body, so the four commands already exist when
        /// they are registered here. The registration happens once, before the first instance is
        /// created.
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
