namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Represents the class which contains a collection of commands and related user interface (UI) elements, such as headers, buttons,
    /// and gallery controls.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiRibbonGroup : System.Windows.Controls.Button, IStiWpfV3Control
    {
        #region Fields
        private System.Windows.Controls.Primitives.Popup popupOverflowWindow;
        internal RibbonGroupOverflow ribbonGroupOverflow;

        /// <summary>
        /// Width measurements recorded on the group for fold decisions made elsewhere.
        /// </summary>
        internal double lastContentWidth = 0;
        internal double lastOverflowWidth = 0;
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonGroup;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the value indicating whether the use Overflow Button.
        /// </summary>
        public bool UseOverflowButton { get; set; } = false;
        #endregion

        #region Properties.DependencyProperty
        /// <summary>
        /// Gets and sets the text header.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HeaderProperty =
            System.Windows.DependencyProperty.Register(
                nameof(Header), typeof(string), typeof(StiRibbonGroup));

        /// <summary>
        /// Gets and sets the Visibility button RunDialog. Need to catch the RunDialogButtonClickEvent event.
        /// </summary>
        public static readonly System.Windows.DependencyProperty RunDialogButtonVisibilityProperty =
            System.Windows.DependencyProperty.Register(
                "RunDialogButtonVisibility", typeof(System.Windows.Visibility), typeof(StiRibbonGroup),
                new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed));

        /// <summary>
        /// Gets and sets the text OverflowButton.
        /// </summary>
        public static readonly System.Windows.DependencyProperty OverflowButtonTextProperty =
            System.Windows.DependencyProperty.Register(
                nameof(OverflowButtonText), typeof(string), typeof(StiRibbonGroup),
                new System.Windows.FrameworkPropertyMetadata(""));

        /// <summary>
        /// Gets and sets the image OverflowButton.
        /// </summary>
        public static readonly System.Windows.DependencyProperty OverflowButtonImageSourceProperty =
            System.Windows.DependencyProperty.Register(
                nameof(OverflowButtonImageSource), typeof(System.Windows.Media.ImageSource), typeof(StiRibbonGroup),
                new System.Windows.FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets and sets the value indicating whether the Overflow Button is displayed.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowOverflowProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ShowOverflow), typeof(bool), typeof(StiRibbonGroup),
                new System.Windows.FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets and sets the value indicating whether the Open State.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsOpenProperty =
            System.Windows.DependencyProperty.Register(
                nameof(IsOpen), typeof(bool), typeof(StiRibbonGroup),
                new System.Windows.FrameworkPropertyMetadata(false));
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the text to display in the group header.
        /// </summary>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets and sets the Visibility button RunDialog. Need to catch the RunDialogButtonClick event.
        /// </summary>
        public System.Windows.Visibility RunDialogButtonVisibility
        {
            get { return (System.Windows.Visibility)GetValue(RunDialogButtonVisibilityProperty); }
            set { SetValue(RunDialogButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets and sets the text OverflowButton.
        /// </summary>
        public string OverflowButtonText
        {
            get { return (string)GetValue(OverflowButtonTextProperty); }
            set { SetValue(OverflowButtonTextProperty, value); }
        }

        /// <summary>
        /// Gets and sets the image OverflowButton.
        /// </summary>
        public System.Windows.Media.ImageSource OverflowButtonImageSource
        {
            get { return (System.Windows.Media.ImageSource)GetValue(OverflowButtonImageSourceProperty); }
            set { SetValue(OverflowButtonImageSourceProperty, value); }
        }

        /// <summary>
        /// Gets and sets the value indicating whether the Overflow Button is displayed.
        /// </summary>
        public bool ShowOverflow
        {
            get { return (bool)GetValue(ShowOverflowProperty); }
            internal set { SetValue(ShowOverflowProperty, value); }
        }

        /// <summary>
        /// Gets and sets the value indicating whether the Open State.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            private set { SetValue(IsOpenProperty, value); }
        }
        #endregion

        #region Events
        /// <summary>
        /// Addes or remove hendlers for the RunDialogButtonClickEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler RunDialogButtonClick
        {
            add { AddHandler(RunDialogButtonClickEvent, value); }
            remove { RemoveHandler(RunDialogButtonClickEvent, value); }
        }

        /// <summary>
        /// Adds control of an auxiliary panel that displays a dialog button.
        /// The dialog box can be used to set options related to the ribbon group.
        /// </summary>
        public static readonly System.Windows.RoutedEvent RunDialogButtonClickEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
                nameof(RunDialogButtonClick), System.Windows.RoutingStrategy.Bubble,
                typeof(System.Windows.RoutedEventHandler), typeof(StiRibbonGroup));
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region RunDialogButton
            System.Windows.Controls.Button runDialogButton =
                GetTemplateChild("runDialogButton") as System.Windows.Controls.Button;

            if (runDialogButton != null)
            {
                // Unsubscribing first keeps one handler per button when the template is applied
                // again.
                runDialogButton.Click -= RunDialogButton_Click;
                runDialogButton.Click += RunDialogButton_Click;
            }
            #endregion

            // The click that opens the overflow is wired only when this flag is true at template
            // time; setting it later has no effect until the template is reapplied.
            if (UseOverflowButton)
            {
                this.Click -= This_Click;
                this.Click += This_Click;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// When folded, the group's content is moved into the popup, because a UIElement can have
        /// only one visual parent; PopupOverflowWindow_Closed moves it back.
        /// </summary>
        private void This_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unfolded groups let the click pass through unhandled.
            if (!ShowOverflow)
                return;

            e.Handled = true;

            if (popupOverflowWindow == null)
            {
                ribbonGroupOverflow = new RibbonGroupOverflow();

                popupOverflowWindow = new System.Windows.Controls.Primitives.Popup
                {
                    PlacementTarget = this,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Custom,
                    AllowsTransparency = true,
                    PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.None,
                    StaysOpen = false,
                    //CustomPopupPlacementCallback - loses focus on the control after clicking on the toolbar
                    //IsLightDismissEnabled - it works the same as the CustomPopupPlacementCallback, but only in the release .net version
                    Child = ribbonGroupOverflow,
                    CustomPopupPlacementCallback = PopupWindow_CustomPopupPlacementCallback
                };
                popupOverflowWindow.Closed += PopupOverflowWindow_Closed;
            }
            ribbonGroupOverflow.RunDialogButtonVisibility = RunDialogButtonVisibility;
            // Content must be a UIElement here, or the cast throws.
            var contentCopy = (System.Windows.UIElement)Content;
            // Cleared before reassigning so the element is detached from this group before the
            // popup takes it.
            Content = null;
            ribbonGroupOverflow.Content = contentCopy;
            ribbonGroupOverflow.Header = this.Header;
            IsOpen = true;
            popupOverflowWindow.IsOpen = true;
        }

        /// <summary>
        /// Right-aligns the popup with the group and places it directly below. E.g. popup 300 wide,
        /// group 120: x = -(300 - 120) = -180.
        /// </summary>
        private System.Windows.Controls.Primitives.CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(
            System.Windows.Size popupSize,
            System.Windows.Size targetSize,
            System.Windows.Point offset)
        {
            double x = 0.0;
            x -= (popupSize.Width - targetSize.Width);

            return new[] {
                new System.Windows.Controls.Primitives.CustomPopupPlacement(
                    new System.Windows.Point(x, targetSize.Height),
                    System.Windows.Controls.Primitives.PopupPrimaryAxis.Horizontal
                )
            };
        }

        /// <summary>
        /// Reverses the move made on open so the group shows its content again; StaysOpen false
        /// means any outside click ends up here.
        /// </summary>
        private void PopupOverflowWindow_Closed(object sender, System.EventArgs e)
        {
            IsOpen = false;
            var content = ribbonGroupOverflow.Content;
            ribbonGroupOverflow.Content = null;
            this.Content = content;
        }

        private void RunDialogButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Change the event for OnRunDialog button click
            this.RaiseEvent(new System.Windows.RoutedEventArgs(RunDialogButtonClickEvent));
        }
        #endregion

        public StiRibbonGroup()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }       
}
