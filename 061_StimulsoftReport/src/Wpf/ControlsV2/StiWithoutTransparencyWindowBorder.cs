/*
 * Draws the custom frame of a chromeless window. It is a templated ContentControl that exposes the
 * title, right header content and caption button visibilities as dependency properties, and it
 * wires the template's minimize, maximize, restore and close buttons to the parent Window. The
 * click handlers act only when the control's logical Parent is a Window, and each marks its event
 * handled. The owning window calls UpdateWindowBorderMargin with its state; on Windows 11 this
 * rounds the frame, header and close button corners while the window is not maximized and squares
 * them while it is maximized.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiWithoutTransparencyWindowBorder : ContentControl, IStiWpfV2Control
    {
        #region IStiV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiWithoutTransparencyWindowBorder;
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Defaults to 0; UpdateWindowBorderMargin sets 9 on all corners when the window is not
        /// maximized on Windows 11, and 0 when it is.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius),
            typeof(StiWithoutTransparencyWindowBorder), new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Header rounding is applied to the top corners only (9, 9, 0, 0) when the window is
        /// restored on Windows 11, so the header's bottom edge stays square against the body.
        /// </summary>
        public static readonly DependencyProperty HeaderCornerRadiusProperty = DependencyProperty.Register("HeaderCornerRadius", typeof(CornerRadius),
            typeof(StiWithoutTransparencyWindowBorder), new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Has no default value, so it stays null until a panel is assigned.
        /// </summary>
        public static readonly DependencyProperty RightHeaderContentProperty = DependencyProperty.Register("RightHeaderContent",
            typeof(StackPanel), typeof(StiWithoutTransparencyWindowBorder));

        /// <summary>
        /// The defaults, maximize Visible and restore Collapsed, match a restored window;
        /// StiWithoutTransparencyWindow flips both whenever the window's state changes.
        /// </summary>
        public static readonly DependencyProperty ShowMaximizeProperty = DependencyProperty.Register("ShowMaximize", typeof(Visibility),
            typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ShowMinimizeToWindowProperty = DependencyProperty.Register("ShowMinimizeToWindow", typeof(Visibility),
            typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Defaults to Visible; nothing in this class changes it.
        /// </summary>
        public static readonly DependencyProperty ShowHelpButtonProperty = DependencyProperty.Register("ShowHelpButton", typeof(Visibility),
            typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string),
            typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(""));
        #endregion

        #region Properties
        /// <summary>
        /// For right panel in header of window.
        /// </summary>
        public StackPanel RightHeaderContent
        {
            get => (StackPanel)GetValue(RightHeaderContentProperty);
            set => SetValue(RightHeaderContentProperty, value);
        }

        public Visibility ShowMaximize
        {
            get => (Visibility)GetValue(ShowMaximizeProperty);
            set => SetValue(ShowMaximizeProperty, value);
        }

        public Visibility ShowMinimizeToWindow
        {
            get => (Visibility)GetValue(ShowMinimizeToWindowProperty);
            set => SetValue(ShowMinimizeToWindowProperty, value);
        }

        public Visibility ShowHelpButton
        {
            get => (Visibility)GetValue(ShowHelpButtonProperty);
            set => SetValue(ShowHelpButtonProperty, value);
        }

        /// <summary>
        /// For selected Header
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        #endregion

        #region Methods.Set UI
        /// <summary>
        /// Looks up the caption buttons by their template part names; a part that is missing or of
        /// another type yields null and is skipped. Each handler is removed before it is added, so
        /// applying the template again never attaches it twice to the same button. The close button
        /// is kept in a field because UpdateWindowBorderMargin later sets its corner radius.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonMinimize = GetTemplateChild("buttonMinimize") as Button;
            var buttonMaximize = GetTemplateChild("buttonMaximize") as Button;
            // The part is looked up by the exact name buttoMinimizeToWindow, so renaming it in the
            // template also requires changing this string.
            var buttonMinimizeToWindow = GetTemplateChild("buttoMinimizeToWindow") as Button;
            this.buttonClose = GetTemplateChild("buttonClose") as DemoWindowClose;

            if (buttonMinimize != null)
            {
                buttonMinimize.Click -= ButtonMinimize_Click;
                buttonMinimize.Click += ButtonMinimize_Click;
            }

            if (buttonMaximize != null)
            {
                buttonMaximize.Click -= ButtonMaximize_Click;
                buttonMaximize.Click += ButtonMaximize_Click;
            }

            if (buttonMinimizeToWindow != null)
            {
                buttonMinimizeToWindow.Click -= ButtoMinimizeToWindow_Click;
                buttonMinimizeToWindow.Click += ButtoMinimizeToWindow_Click;
            }

            if (this.buttonClose != null)
            {
                this.buttonClose.Click -= ButtonClose_Click;
                this.buttonClose.Click += ButtonClose_Click;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Parent is the logical parent, so this and the other caption handlers act only when this
        /// control is the Window's direct Content; otherwise the click is swallowed and does
        /// nothing.
        /// </summary>
        private void ButtoMinimizeToWindow_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var window = this.Parent as Window;
            if (window != null) window.WindowState = WindowState.Normal;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var window = this.Parent as Window;
            if (window != null) window.Close();
        }

        private void ButtonMaximize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var window = this.Parent as Window;
            if (window != null) window.WindowState = WindowState.Maximized;
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var window = this.Parent as Window;
            if (window != null) window.WindowState = WindowState.Minimized;
        }
        #endregion

        #region Handlers.V2
        /// <summary>
        /// Acts only on Windows 11; on other systems the radii keep their current values, which
        /// default to 0. Maximized gives 0 everywhere. Otherwise the frame gets 9, the header gets
        /// top-only 9, and the close button gets a top-right radius of 8. If this runs before
        /// OnApplyTemplate, buttonClose is null and the close button keeps its own radius until the
        /// next call.
        /// </summary>
        internal void UpdateWindowBorderMargin(WindowState windowState)
        {
            if (StiOSVersion.IsWindows11())
            {
                if (windowState == WindowState.Maximized)
                {
                    SetValue(CornerRadiusProperty, new CornerRadius(0));
                    SetValue(HeaderCornerRadiusProperty, new CornerRadius(0));

                    if (buttonClose != null)
                        buttonClose.SetValue(DemoWindowClose.CornerRadiusProperty, new CornerRadius(0));
                }
                else
                {
                    SetValue(CornerRadiusProperty, new CornerRadius(9));
                    SetValue(HeaderCornerRadiusProperty, new CornerRadius(9, 9, 0, 0));

                    if (buttonClose != null)
                        buttonClose.SetValue(DemoWindowClose.CornerRadiusProperty, new CornerRadius(0, 8, 0, 0));
                }
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Assigned in OnApplyTemplate; stays null until then, or when the template has no
        /// DemoWindowClose part named buttonClose.
        /// </summary>
        private DemoWindowClose buttonClose;
        #endregion

        #region Ctor
        public StiWithoutTransparencyWindowBorder()
        {
            // In the designer the theme is not loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
