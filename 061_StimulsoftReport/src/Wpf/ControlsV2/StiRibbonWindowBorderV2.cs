/*
 * Draws a ribbon window's frame: a title row, a tab-control row and caption buttons (minimize,
 * maximize, MinimizeToWindow for restore, close) found as template parts. The button click
 * handlers change the owner window's state or close it. SetOwnerWindow links that window, shows
 * the title row only for a StiRibbonWindowV2, registers this border on it, and watches WindowState
 * so the maximize and restore buttons swap. OnApplyTemplate and SetOwnerWindow can run in either
 * order, since both recompute the title flag and the button state. Row heights come from
 * TabControlSize plus extra pixels on Windows 11, where the corners are rounded unless the window
 * is maximized.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowBorderV2 : ContentControl, IStiWpfV2Control
    {
        #region Enums
        /// <summary>
        /// Pixel heights of the tab-control row, selected through TabControlSize. On Windows 11,
        /// UpdatePanelsSize adds 10 to either value.
        /// </summary>
        public enum RibbonWindowBorder2016Size
        {
            Viewer = 94,
            Designer = 122,
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Defaults to 0. The constructor sets 9 on Windows 11, and UpdateWindowBorderMargin
        /// switches it as the window state changes.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), 
            typeof(CornerRadius), 
            typeof(StiRibbonWindowBorderV2),
            new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// True only when the owner is a StiRibbonWindowV2; it sets the title row height.
        /// </summary>
        public static readonly DependencyProperty ShowTitlePanelProperty = DependencyProperty.Register(
            nameof(ShowTitlePanel),
            typeof(bool),
            typeof(StiRibbonWindowBorderV2));

        public static readonly DependencyProperty TabControlProperty = DependencyProperty.Register(
            nameof(TabControl),
            typeof(StiRibbonTabControlV2),
            typeof(StiRibbonWindowBorderV2));

        public static readonly DependencyProperty TabControlContentProperty = DependencyProperty.Register(
            nameof(TabControlContent),
            typeof(object),
            typeof(StiRibbonWindowBorderV2));

        public static readonly DependencyProperty ShowMaximizeProperty = DependencyProperty.Register(
            nameof(ShowMaximize),
            typeof(Visibility),
            typeof(StiRibbonWindowBorderV2), new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ShowMinimizeToWindowProperty = DependencyProperty.Register(
            nameof(ShowMinimizeToWindow),
            typeof(Visibility),
            typeof(StiRibbonWindowBorderV2), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), 
            typeof(string),
            typeof(StiRibbonWindowBorderV2), 
            new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon),
            typeof(object),
            typeof(StiRibbonWindowBorderV2));
        
        public static readonly DependencyProperty QuickToolBarProperty = DependencyProperty.Register(
            nameof(QuickToolBar),
            typeof(StiQuickAccessToolBarV2),
            typeof(StiRibbonWindowBorderV2));

        public static readonly DependencyProperty PanelButtonsMarginProperty = DependencyProperty.Register(
            nameof(PanelButtonsMargin),
            typeof(Thickness),
            typeof(StiRibbonWindowBorderV2));
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to the designer height. It is read only in UpdatePanelsSize, which runs when
        /// the template is applied and when the owner is set, so a later change takes effect at the
        /// next of those calls.
        /// </summary>
        public RibbonWindowBorder2016Size TabControlSize { get; set; } = RibbonWindowBorder2016Size.Designer;
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonWindowBorderV2;
        }
        #endregion

        #region Fields        
        /// <summary>
        /// The PART_PanelButtons template part, internal so other types in the assembly can reach
        /// it. Its children are cleared before a new template's panel replaces it.
        /// </summary>
        internal StackPanel panelButtons;

        /// <summary>
        /// Window the caption buttons act on. It is null until SetOwnerWindow is called, and while
        /// it is null the buttons do nothing.
        /// </summary>
        private Window ownerWindow;

        /// <summary>
        /// Template grid rows whose heights UpdatePanelsSize sets; both are null before the
        /// template is applied.
        /// </summary>
        private System.Windows.Controls.RowDefinition rowTabControl;
        private System.Windows.Controls.RowDefinition rowTitle;

        private Button buttonMinimize;
        private Button buttonMaximize;
        private Button buttoMinimizeToWindow;
        private StiRibbonWindowButtonCloseV2 buttonClose;
        #endregion

        #region Constructor
        /// <summary>
        /// Outside design mode, loads the theme and rounds the corners on Windows 11.
        /// </summary>
        public StiRibbonWindowBorderV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
            
            if (StiOSVersion.IsWindows11())
                this.SetValue(CornerRadiusProperty, new CornerRadius(9));
        }
        #endregion
        public StiWpfV2ThemeMode ThemeMode
        {
            get { return StiWpfV2ThemeMode.Win11; }
        }

        internal double RightPanelWidth { get; set; }
        
        public bool ShowTitlePanel
        {
            get
            {
                return (bool)this.GetValue(ShowTitlePanelProperty);
            }
            set
            {
                this.SetValue(ShowTitlePanelProperty, value);
            }
        }

        public StiRibbonTabControlV2 TabControl
        {
            get
            {
                return (StiRibbonTabControlV2)this.GetValue(TabControlProperty);
            }
            set
            {
                this.SetValue(TabControlProperty, value);
            }
        }

        public object TabControlContent
        {
            get
            {
                return this.GetValue(TabControlContentProperty);
            }
            set
            {
                this.SetValue(TabControlContentProperty, value);
            }
        }

        public Visibility ShowMaximize
        {
            get
            {
                return (Visibility)this.GetValue(ShowMaximizeProperty);
            }
            set
            {
                this.SetValue(ShowMaximizeProperty, value);
            }
        }

        public Visibility ShowMinimizeToWindow
        {
            get
            {
                return (Visibility)this.GetValue(ShowMinimizeToWindowProperty);
            }
            set
            {
                this.SetValue(ShowMinimizeToWindowProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)this.GetValue(TitleProperty);
            }
            set
            {
                this.SetValue(TitleProperty, value);
            }
        }

        public object Icon
        {
            get
            {
                return this.GetValue(IconProperty);
            }
            set
            {
                this.SetValue(IconProperty, value);
            }
        }

        public StiQuickAccessToolBarV2 QuickToolBar
        {
            get
            {
                return (StiQuickAccessToolBarV2)this.GetValue(QuickToolBarProperty);
            }
            set
            {
                this.SetValue(QuickToolBarProperty, value);
            }
        }
        
        public Thickness PanelButtonsMargin
        {
            get
            {
                return (Thickness)this.GetValue(PanelButtonsMarginProperty);
            }
            set
            {
                this.SetValue(PanelButtonsMarginProperty, value);
            }
        }
        /// <summary>
        /// Finds the template parts, wires the caption button clicks and sizes the rows. Calling
        /// UpdateButtonsState here covers an owner that was set before the template existed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Clear the old panel's children before switching to the new template's panel.
            if (this.panelButtons != null)
                this.panelButtons.Children.Clear();

            this.panelButtons = this.GetTemplateChild("PART_PanelButtons") as StackPanel;

            buttonMinimize = this.GetTemplateChild("PART_ButtonMinimize") as Button;
            buttonMaximize = this.GetTemplateChild("PART_ButtonMaximize") as Button;
            buttoMinimizeToWindow = this.GetTemplateChild("PART_ButtoMinimizeToWindow") as Button;
            buttonClose = this.GetTemplateChild("PART_ButtonClose") as StiRibbonWindowButtonCloseV2;

            if (buttonMinimize != null)
                buttonMinimize.Click += this.ButtonMinimize_Click; 

            if (buttonMaximize != null) 
                buttonMaximize.Click += this.ButtonMaximize_Click;

            if (buttoMinimizeToWindow != null) 
                buttoMinimizeToWindow.Click += this.ButtonMinimizeToWindow_Click;

            if (buttonClose != null)
                buttonClose.Click += this.ButtonClose_Click;

            this.UpdateButtonsState();

            // Computed the same way as in SetOwnerWindow, so the result does not depend on call
            // order.
            this.ShowTitlePanel = this.ownerWindow != null && this.ownerWindow is StiRibbonWindowV2;

            this.rowTitle = this.GetTemplateChild("PART_RowTitle") as System.Windows.Controls.RowDefinition;
            this.rowTabControl = this.GetTemplateChild("PART_RowTabControl") as System.Windows.Controls.RowDefinition;

            this.UpdatePanelsSize();
        }
        /// <summary>
        /// Squares the border and the close button when the window is maximized, and rounds them
        /// otherwise. The close button gets a top-right radius of 8 here, while its own constructor
        /// uses 9. On other systems nothing changes.
        /// </summary>
        internal void UpdateWindowBorderMargin(WindowState windowState)
        {
            if (StiOSVersion.IsWindows11())
            {
                if (windowState == WindowState.Maximized)
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(0));

                    if (this.buttonClose != null)
                        this.buttonClose.SetValue(StiRibbonWindowButtonBaseV2.CornerRadiusProperty, new CornerRadius(0));
                }
                else
                {
                    this.SetValue(CornerRadiusProperty, new CornerRadius(9));

                    if (this.buttonClose != null)
                        this.buttonClose.SetValue(StiRibbonWindowButtonBaseV2.CornerRadiusProperty, new CornerRadius(0, 8, 0, 0));
                }
            }
        }

        /// <summary>
        /// Sizes the two rows and skips any row the template did not supply. Example: Designer size
        /// on Windows 11 gives 122 + 10 = 132 pixels for tabs and 30 + 2 = 32 pixels for the title.
        /// Without a title panel the title row is 0.
        /// </summary>
        private void UpdatePanelsSize()
        {
            if (this.rowTitle != null)
            {
                var titleWidth = 30;
                if (StiOSVersion.IsWindows11()) titleWidth += 2;

                this.rowTitle.Height = new GridLength(this.ShowTitlePanel ? titleWidth : 0, GridUnitType.Pixel);
            }

            if (this.rowTabControl != null)
            {
                int tabWidth = (int)this.TabControlSize;
                if (StiOSVersion.IsWindows11()) tabWidth += 10;

                this.rowTabControl.Height = new GridLength(tabWidth, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Links the owner window and refreshes the title flag, row sizes and buttons. It also
        /// listens for WindowState changes through the dependency property descriptor, so the
        /// maximize and restore buttons swap whenever the state changes.
        /// </summary>
        internal void SetOwnerWindow(Window window)
        {
            this.ownerWindow = window;

            this.ShowTitlePanel = this.ownerWindow != null && this.ownerWindow is StiRibbonWindowV2;
            this.UpdatePanelsSize();

            if (this.ownerWindow != null)
            {
                if (this.ownerWindow is StiRibbonWindowV2 window2)
                {
                    window2.RibbonBorder = this;
                }

                var descriptor = DependencyPropertyDescriptor.FromProperty(Window.WindowStateProperty, typeof(Window));
                if (descriptor != null)
                {
                    descriptor.AddValueChanged(this.ownerWindow, this.This_StateChanged);
                }
            }

            this.UpdateButtonsState();
        }

        private void This_StateChanged(object sender, EventArgs e)
        {
            this.UpdateButtonsState();
        }

        /// <summary>
        /// Maximized shows the MinimizeToWindow (restore) button and hides maximize; any other
        /// state does the reverse. Nothing changes if either button is missing or there is no
        /// owner.
        /// </summary>
        private void UpdateButtonsState()
        {
            if (this.buttoMinimizeToWindow == null || this.buttonMaximize == null) return;
            
            if (this.ownerWindow != null)
            {
                if (this.ownerWindow.WindowState == WindowState.Maximized)
                {
                    this.buttoMinimizeToWindow.Visibility = Visibility.Visible;
                    this.buttonMaximize.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.buttoMinimizeToWindow.Visibility = Visibility.Collapsed;
                    this.buttonMaximize.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Each click handler marks the click handled and acts only if an owner window is set; this
        /// one restores the window to Normal.
        /// </summary>
        private void ButtonMinimizeToWindow_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
            {
                this.ownerWindow.WindowState = WindowState.Normal;
            }
        }
        /// <summary>
        /// Closes the owner window.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
            {
                this.ownerWindow.Close();
            }
        }
        /// <summary>
        /// Maximizes the owner window, which in turn swaps the buttons through This_StateChanged.
        /// </summary>
        private void ButtonMaximize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
            {
                this.ownerWindow.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Minimizes the owner window.
        /// </summary>
        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.ownerWindow != null)
            {
                this.ownerWindow.WindowState = WindowState.Minimized;
            }
        }
    }
}
