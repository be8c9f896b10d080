/*
 * A window frame for ribbon applications: after its template is applied it finds the caption
 * buttons, the button panel and the tab row, and once SetOwnerWindow supplies a window it
 * minimizes, maximizes, restores and closes that window. The owner's WindowState is watched
 * through a property descriptor, and each change re-runs UpdateButtonsState so the maximize and
 * restore buttons swap visibility. The tab row's pixel height comes from TabControlSize and is
 * recomputed on template application and on owner changes. Callers switch the corner rounding
 * between maximized and normal looks through UpdateWindowBorderMargin.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Представляет окно рамки в приложении с элементами управления Ribbon.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonAppWindowBorder :
        System.Windows.Controls.ContentControl,
        IStiWpfV3Control
    {
        #region Enums
        /// <summary>
        /// Values are pixel heights for the tab row; UpdatePanelsSize adds 10 to the chosen value,
        /// so Designer gives a 132-pixel row and Viewer a 104-pixel row.
        /// </summary>
        public enum RibbonWindowBorder2016Size
        {
            Designer = 122,
            Viewer = 94
        }
        #endregion

        #region Fields
        /// <summary>
        /// Grid row holding the tab control, found in the template as PART_RowTabControl and sized
        /// by UpdatePanelsSize; it stays null when the template has no such part.
        /// </summary>
        private System.Windows.Controls.RowDefinition rowTabControl;
        /// <summary>
        /// Panel found as PART_PanelButtons; it is internal, so other code in the assembly can
        /// reach it, and its children are cleared whenever a new template is applied.
        /// </summary>
        internal System.Windows.Controls.StackPanel panelButtons;

        /// <summary>
        /// Window whose state and commands this border drives; it is set only by SetOwnerWindow and
        /// is null before that, in which case every button handler does nothing.
        /// </summary>
        private System.Windows.Window ownerWindow;

        // Buttons
        private System.Windows.Controls.Button buttonMinimize; // Default
        /// <summary>
        /// Visible while the owner is not maximized and collapsed while it is; UpdateButtonsState
        /// always gives it the opposite visibility to buttoMinimizeToWindow.
        /// </summary>
        private System.Windows.Controls.Button buttonMaximize; // Default
        /// <summary>
        /// Returns the owner to the Normal state; it is visible only while the owner is maximized.
        /// </summary>
        private System.Windows.Controls.Button buttoMinimizeToWindow;
        /// <summary>
        /// Close button whose CornerRadius follows the window state through
        /// UpdateWindowBorderMargin.
        /// </summary>
        private StiRibbonAppCloseButton buttonClose;
        #endregion

        #region Properties
        /// <summary>
        /// This is a plain CLR property, not a dependency property: changing it does not resize the
        /// tab row by itself, and the new height applies only at the next OnApplyTemplate or
        /// SetOwnerWindow call.
        /// </summary>
        public RibbonWindowBorder2016Size TabControlSize
        {
            get;
            set;
        } = RibbonWindowBorder2016Size.Designer;
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppWindowBorder;
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// The default radius of 9 equals the value UpdateWindowBorderMargin restores for a window
        /// that is not maximized, so the frame has the same rounding before and after the first
        /// state change.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CornerRadiusProperty =
            System.Windows.DependencyProperty.Register(
                nameof(CornerRadius), typeof(System.Windows.CornerRadius), 
                typeof(StiRibbonAppWindowBorder),
                new System.Windows.PropertyMetadata(new System.Windows.CornerRadius(9)));

        /// <summary>
        /// Gets and sets the StiRibbonTabControl control.
        /// Recommended types: StiRibbon.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TabControlProperty =
            System.Windows.DependencyProperty.Register(
                "TabControl", typeof(StiRibbonTabControl), typeof(StiRibbonAppWindowBorder));

        /// <summary>
        /// Gets and sets the StiRibbonTabControl control content.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TabControlContentProperty =
            System.Windows.DependencyProperty.Register(
                nameof(TabControlContent), typeof(object), typeof(StiRibbonAppWindowBorder));

        /// <summary>
        /// Gets and sets the Maximize button Visibility.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowMaximizeProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ShowMaximize), typeof(System.Windows.Visibility), typeof(StiRibbonAppWindowBorder),
                new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Visible));

        /// <summary>
        /// Gets and sets the ShowMinimizeToWindow button Visibility.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowMinimizeToWindowProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ShowMinimizeToWindow), typeof(System.Windows.Visibility), typeof(StiRibbonAppWindowBorder),
                new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed));

        /// <summary>
        /// Gets and sets the Title text.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TitleProperty =
            System.Windows.DependencyProperty.Register(
                nameof(Title), typeof(string), typeof(StiRibbonAppWindowBorder),
                new System.Windows.FrameworkPropertyMetadata(""));

        /// <summary>
        /// Gets and sets the Icon Visibility.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IconProperty =
            System.Windows.DependencyProperty.Register(
                nameof(Icon), typeof(object), typeof(StiRibbonAppWindowBorder));

        ///<summary>
        /// Gets and sets the control, which must be located on the Quick Access Toolbar.
        /// Recommended types: StiToolBar, StiUnifiedPanel, StackPanel.
        ///</summary>
        public static readonly System.Windows.DependencyProperty QuickToolBarProperty =
            System.Windows.DependencyProperty.Register(
                nameof(QuickToolBar), typeof(System.Windows.FrameworkElement), typeof(StiRibbonAppWindowBorder));

        /// <summary>
        /// Gets and sets the Title Visibility.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowTitleProperty =
            System.Windows.DependencyProperty.Register(
                nameof(ShowTitle), typeof(System.Windows.Visibility), typeof(StiRibbonAppWindowBorder),
                new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Visible));

        /// <summary>
        /// Gets and sets the AccountPanel control.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AccountPanelProperty =
            System.Windows.DependencyProperty.Register(
                nameof(AccountPanel), typeof(System.Windows.FrameworkElement), typeof(StiRibbonAppWindowBorder));

        /// <summary>
        /// Gets and sets a whole of pixels, it is needed for associating the control with Window.
        /// </summary>
        public System.Windows.CornerRadius CornerRadius
        {
            get { return (System.Windows.CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
              
        /// <summary>
        /// Gets and sets the StiRibbonTabControl control.
        /// </summary>
        public StiRibbonTabControl TabControl
        {
            get { return (StiRibbonTabControl)GetValue(TabControlProperty); }
            set { SetValue(TabControlProperty, value); }
        }

        /// <summary>
        /// Gets and sets StiRibbonTabControl control content.
        /// </summary>
        public object TabControlContent
        {
            get { return GetValue(TabControlContentProperty); }
            set { SetValue(TabControlContentProperty, value); }
        }

        /// <summary>
        /// Gets and sets the Maximize button Visibility.
        /// </summary>
        public System.Windows.Visibility ShowMaximize
        {
            get { return (System.Windows.Visibility)GetValue(ShowMaximizeProperty); }
            set { SetValue(ShowMaximizeProperty, value); }
        }

        /// <summary>
        /// Gets and sets Visibility the ShowMinimizeToWindow button.
        /// </summary>
        public System.Windows.Visibility ShowMinimizeToWindow
        {
            get { return (System.Windows.Visibility)GetValue(ShowMinimizeToWindowProperty); }
            set { SetValue(ShowMinimizeToWindowProperty, value); }
        }

        /// <summary>
        /// Gets and sets Title text.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets and sets Visibility the Icon.
        /// </summary>
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Gets and sets the control, which must be located on the Quick Access Toolbar.
        /// Recommended types: StiToolBar, StiUnifiedPanel, StackPanel.
        /// </summary>
        public System.Windows.FrameworkElement QuickToolBar
        {
            get { return (System.Windows.FrameworkElement)GetValue(QuickToolBarProperty); }
            set { SetValue(QuickToolBarProperty, value); }
        }

        /// <summary>
        /// Gets and sets Visibility the Title.
        /// </summary>
        public System.Windows.Visibility ShowTitle
        {
            get { return (System.Windows.Visibility)GetValue(ShowTitleProperty); }
            set { SetValue(ShowTitleProperty, value); }
        }

        /// <summary>
        /// Gets and sets the AccountPanel control.
        /// </summary>
        public System.Windows.FrameworkElement AccountPanel
        {
            get { return (System.Windows.FrameworkElement)GetValue(AccountPanelProperty); }
            set { SetValue(AccountPanelProperty, value); }
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Any panel from the previous template is emptied before the field is pointed at the
            // new template's panel.
            if (panelButtons != null)
                panelButtons.Children.Clear();

            // Each lookup uses as, so a missing part, or a part of another type, leaves the field
            // null; every later use checks for null.
            panelButtons = GetTemplateChild("PART_PanelButtons") as System.Windows.Controls.StackPanel;

            // Buttons
            buttonMinimize = GetTemplateChild("PART_ButtonMinimize") as System.Windows.Controls.Button;
            buttonMaximize = GetTemplateChild("PART_ButtonMaximize") as System.Windows.Controls.Button;

            // The part name is looked up exactly as written here, so the template must use the
            // same spelling.
            buttoMinimizeToWindow = GetTemplateChild("PART_ButtoMinimizeToWindow") as System.Windows.Controls.Button;

            buttonClose = GetTemplateChild("PART_ButtonClose") as StiRibbonAppCloseButton;

            if (buttonMinimize != null)
                buttonMinimize.Click += ButtonMinimize_Click;

            if (buttonMaximize != null)
                buttonMaximize.Click += ButtonMaximize_Click;

            if (buttoMinimizeToWindow != null)
                buttoMinimizeToWindow.Click += ButtonMinimizeToWindow_Click;

            if (buttonClose != null)           
                buttonClose.Click += ButtonClose_Click;
            

            // The buttons exist only from this point on, so a SetOwnerWindow call made earlier,
            // which returned early without buttons, has its visibility state applied now.
            UpdateButtonsState();

            //Tabs

            rowTabControl = GetTemplateChild("PART_RowTabControl") as System.Windows.Controls.RowDefinition;

            // This runs after the row lookup so the new row gets its height; before a template is
            // applied, earlier calls had no row to size.
            UpdatePanelsSize();
        }
        #endregion

        #region Methods.Internal
        /// <summary>
        /// Sets the rounding for the given state: a maximized window gets square corners on both
        /// the frame and the close button, and any other state gets a radius of 9 on the frame and
        /// 8 on the close button's top-right corner only.
        /// </summary>
        internal void UpdateWindowBorderMargin(System.Windows.WindowState windowState)
        {
            if (windowState == System.Windows.WindowState.Maximized)
            {
                SetValue(CornerRadiusProperty, new System.Windows.CornerRadius(0.0));

                if (buttonClose != null)
                    buttonClose.CornerRadius = new System.Windows.CornerRadius(0.0);
            }
            else
            {
                SetValue(CornerRadiusProperty, new System.Windows.CornerRadius(9.0));

                // CornerRadius arguments run top-left, top-right, bottom-right, bottom-left, so
                // (0, 8, 0, 0) rounds only the top-right corner.
                if (buttonClose != null)
                    buttonClose.CornerRadius = new System.Windows.CornerRadius(0.0, 8.0, 0.0, 0.0);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The height is the enum value plus 10 pixels as a fixed Pixel GridLength; for example,
        /// Viewer gives 94 + 10 = 104. The method does nothing until the template supplies the row.
        /// </summary>
        private void UpdatePanelsSize()
        {
            if (rowTabControl != null)
            {
                int tabControlHeight = (int)TabControlSize + 10;
                rowTabControl.Height = new System.Windows.GridLength(tabControlHeight, System.Windows.GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Attaches this border to a window, first detaching any previous owner so that window's
        /// state and close notifications no longer reach this border. Passing null only detaches;
        /// the buttons then keep their last visibility because UpdateButtonsState skips a null
        /// owner.
        /// </summary>
        internal void SetOwnerWindow(System.Windows.Window window)
        {
            if (this.ownerWindow != null)
                DetachOwnerWindow(this.ownerWindow);

            this.ownerWindow = window;
            UpdatePanelsSize();

            if (ownerWindow != null)
            {
                // An owner of type StiRibbonWindowV2 gets a back reference to this border through
                // its RibbonBorder property.
                if (ownerWindow is StiRibbonWindowV2)
                    ((StiRibbonWindowV2)ownerWindow).RibbonBorder = this;

                // reg events
                var propertyValueHelper = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Window.WindowStateProperty, typeof(System.Windows.Window));
                // Listens through the property descriptor rather than the StateChanged event, and
                // is removed when the window closes or another owner is set.
                if (propertyValueHelper != null)
                    propertyValueHelper.AddValueChanged(ownerWindow, This_StateChanged);
                // Closed is subscribed so that the state listener and this subscription are
                // removed when the window closes.
                ownerWindow.Closed += OwnerWindow_Closed;
            }
            // Brings the button visibility in line with the new owner's current state at once,
            // without waiting for a state change.
            UpdateButtonsState();
        }

        /// <summary>
        /// Undoes both subscriptions made in SetOwnerWindow, looking up the same descriptor so that
        /// RemoveValueChanged matches the handler added there.
        /// </summary>
        private void DetachOwnerWindow(System.Windows.Window window)
        {
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Window.WindowStateProperty, typeof(System.Windows.Window));
            if (descriptor != null)
                descriptor.RemoveValueChanged(window, This_StateChanged);
            window.Closed -= OwnerWindow_Closed;
        }

        /// <summary>
        /// The sender of Closed is the window that was subscribed, so the cast yields that window.
        /// </summary>
        private void OwnerWindow_Closed(object sender, System.EventArgs e)
        {
            DetachOwnerWindow((System.Windows.Window)sender);
        }

        /// <summary>
        /// Runs after every WindowState change of the owner, including changes made by this
        /// border's own caption buttons.
        /// </summary>
        private void This_StateChanged(object sender, System.EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>
        /// Needs both swap buttons; if either is missing, nothing changes. For example, a maximized
        /// owner gets the restore button Visible and maximize Collapsed, while Normal or Minimized
        /// gives the reverse.
        /// </summary>
        private void UpdateButtonsState()
        {
            if (buttoMinimizeToWindow == null
                || buttonMaximize == null)
            {
                return;
            }

            if (ownerWindow != null)
            {
                if (ownerWindow.WindowState == System.Windows.WindowState.Maximized)
                {
                    buttoMinimizeToWindow.Visibility = System.Windows.Visibility.Visible;
                    buttonMaximize.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    buttoMinimizeToWindow.Visibility = System.Windows.Visibility.Collapsed;
                    buttonMaximize.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Handled stops the Click from bubbling to ancestors; setting Normal fires the state
        /// listener, which swaps the two buttons back.
        /// </summary>
        private void ButtonMinimizeToWindow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
                this.ownerWindow.WindowState = System.Windows.WindowState.Normal;
        }

        /// <summary>
        /// Closing the owner raises Closed, which removes this border's listeners from it.
        /// </summary>
        private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
                this.ownerWindow.Close();
        }

        /// <summary>
        /// Maximizing fires the state listener, which collapses this button and shows the restore
        /// button.
        /// </summary>
        private void ButtonMaximize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (ownerWindow != null)
                this.ownerWindow.WindowState = System.Windows.WindowState.Maximized;
        }

        /// <summary>
        /// Minimizing leaves the maximize button visible, because UpdateButtonsState treats
        /// Minimized like Normal.
        /// </summary>
        private void ButtonMinimize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (ownerWindow != null)
                this.ownerWindow.WindowState = System.Windows.WindowState.Minimized;
        }
        #endregion

        /// <summary>
        /// Loads the theme for this control when it is constructed.
        /// </summary>
        public StiRibbonAppWindowBorder()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
