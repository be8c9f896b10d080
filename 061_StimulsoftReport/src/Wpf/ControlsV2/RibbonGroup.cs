/*
 * Ribbon group built on Button; its template's runDialogButton raises the bubbling
 * RunDialogButtonClick event. When UseOverflowButton is set before the template is applied and
 * ShowOverflow is true, a click moves the group's Content into a RibbonGroupOverflow. That host is
 * shown in a popup below the button, created on first use, and closing the popup moves the content
 * back. IsOpen tracks the popup state for the template and for outside readers.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    [DesignTimeVisible(false)]
    public class RibbonGroup : Button, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Created on the first overflow click and reused afterwards; its Closed handler returns
        /// the content to this button.
        /// </summary>
        private Popup popupOverflowWindow = null;
        /// <summary>
        /// Hosts the group's content while the overflow popup is open; it receives Header and
        /// RunDialogButtonVisibility from this group on each opening.
        /// </summary>
        internal RibbonGroupOverflow ribbonGroupOverflow;
        internal double lastContentWidth;
        internal double lastOverflowWidth;
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(RibbonGroup));

        public static readonly DependencyProperty RunDialogButtonVisibilityProperty =
            DependencyProperty.Register("RunDialogButtonVisibility", typeof(Visibility), typeof(RibbonGroup),
                new FrameworkPropertyMetadata(Visibility.Hidden));

        public static readonly DependencyProperty OverflowButtonTextProperty =
            DependencyProperty.Register("OverflowButtonText", typeof(string), typeof(RibbonGroup),
                new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty OverflowButtonImageSourceProperty =
            DependencyProperty.Register("OverflowButtonImageSource", typeof(System.Windows.Media.ImageSource), typeof(RibbonGroup),
                new FrameworkPropertyMetadata((System.Windows.Media.ImageSource)null));

        /// <summary>
        /// False by default, and while false ThisClick returns without handling the click; only the
        /// assembly can set it.
        /// </summary>
        public static readonly DependencyProperty ShowOverflowProperty =
            DependencyProperty.Register("ShowOverflow", typeof(bool), typeof(RibbonGroup), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// True from the moment ThisClick opens the popup until the popup's Closed event; only this
        /// class can set it.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(RibbonGroup), new FrameworkPropertyMetadata(false));

        public static readonly RoutedEvent RunDialogButtonClickEvent =
           EventManager.RegisterRoutedEvent("RunDialogButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RibbonGroup));
        #endregion

        #region Properties
        /// <summary>
        /// Plain CLR property read only in OnApplyTemplate, so it must be set before the template
        /// is applied for clicks to open the overflow popup.
        /// </summary>
        public bool UseOverflowButton { get; set; }

        /// <summary>
        /// Get or set header.
        /// </summary>
        [Category(PropertyCategory.Content)]
        [DefaultValue("")]
        [Localizability(LocalizationCategory.None)]
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Get or set visible run dialog button.
        /// </summary>
        [Category(PropertyCategory.Behavior)]
        [DefaultValue(Visibility.Hidden)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public Visibility RunDialogButtonVisibility
        {
            get { return (Visibility)GetValue(RunDialogButtonVisibilityProperty); }
            set { SetValue(RunDialogButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets button text.
        /// </summary>
        public string OverflowButtonText
        {
            get
            {
                return (string)GetValue(OverflowButtonTextProperty);
            }
            set
            {
                SetValue(OverflowButtonTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets button image source.
        /// </summary>
        public System.Windows.Media.ImageSource OverflowButtonImageSource
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(OverflowButtonImageSourceProperty);
            }
            set
            {
                SetValue(OverflowButtonImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets overflow mode.
        /// </summary>
        public bool ShowOverflow
        {
            get { return (bool)GetValue(ShowOverflowProperty); }
            internal set { SetValue(ShowOverflowProperty, value); }
        }

        /// <summary>
        /// Get or set open state.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            private set { SetValue(IsOpenProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonGroup;
        }

        /// <summary>
        /// Subscribes the handler for the run-dialog template part and, when UseOverflowButton is
        /// set, the overflow click handler.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var runDialogButton = this.GetTemplateChild("runDialogButton") as Button;

            if (runDialogButton != null)
            {
                // Removing before adding keeps a single subscription when the template is applied
                // more than once; the overflow click below uses the same pattern.
                runDialogButton.Click -= runDialogButtonClick;
                runDialogButton.Click += runDialogButtonClick;
            }
            if (UseOverflowButton)
            {
                this.Click -= this.ThisClick;
                this.Click += this.ThisClick;
            }
        }
        #endregion

        #region Event Handlers
        private void ThisClick(object sender, RoutedEventArgs e)
        {
            if (!this.ShowOverflow) return;

            // Marks the click handled so it stops bubbling once the overflow popup takes over.
            e.Handled = true;
            if (this.popupOverflowWindow == null)
            {
                this.ribbonGroupOverflow = new RibbonGroupOverflow();
                // StaysOpen false lets a click outside close the popup, which in turn runs
                // popupOverflowWindowClosed.
                this.popupOverflowWindow = new Popup()
                {
                    AllowsTransparency = true,
                    PopupAnimation = PopupAnimation.None,
                    StaysOpen = false,
                    Child = this.ribbonGroupOverflow
                };
                this.popupOverflowWindow.Closed += this.popupOverflowWindowClosed;
            }
            this.ribbonGroupOverflow.RunDialogButtonVisibility = this.RunDialogButtonVisibility;

            // The content is detached from this button before it goes to the overflow host, since
            // a WPF element can have only one logical parent.
            var c = (UIElement)Content;
            this.Content = null;
            this.ribbonGroupOverflow.Content = c;
            this.ribbonGroupOverflow.Header = this.Header;

            // Offsets come from the button's top-left screen corner. For a button at (100, 50)
            // with ActualHeight 80 the popup gets offsets (95, 124): 5 units left, overlapping the
            // button's bottom edge by 6.
            var p = this.PointToScreen(new Point(0, 0));          //set corner of button on the screen
            this.popupOverflowWindow.HorizontalOffset = p.X - 5;
            this.popupOverflowWindow.VerticalOffset = p.Y + this.ActualHeight - 6;

            this.IsOpen = true;
            this.popupOverflowWindow.IsOpen = true;
        }

        /// <summary>
        /// Clears IsOpen and moves the content back from the overflow host into this button,
        /// reversing ThisClick.
        /// </summary>
        private void popupOverflowWindowClosed(object sender, EventArgs e)
        {
            this.IsOpen = false;

            object c = ribbonGroupOverflow.Content;
            ribbonGroupOverflow.Content = null;
            this.Content = c;
        }

        /// <summary>
        /// Re-raises the template button's click as this group's RunDialogButtonClick routed event,
        /// so listeners up the tree need no access to the template part.
        /// </summary>
        private void runDialogButtonClick(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(RibbonGroup.RunDialogButtonClickEvent));
        }

        //RunDialogButtonClick event
        public event RoutedEventHandler RunDialogButtonClick
        {
            add { AddHandler(RunDialogButtonClickEvent, value); }
            remove { RemoveHandler(RunDialogButtonClickEvent, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Outside design mode, calls LoadControlTheme with the Default mode.
        /// </summary>
        public RibbonGroup()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
