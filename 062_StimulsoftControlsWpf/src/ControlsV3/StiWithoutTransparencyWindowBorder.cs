/*
 * Draws a custom window frame as a themed content control: a title, optional extra header content,
 * and minimize, maximize, restore and close buttons. The constructor loads the control's theme.
 * OnApplyTemplate then finds the named buttons in the template and wires their clicks to change
 * the state of the parent Window or close it. UpdateWindowBorderMargin squares the corners when
 * maximized and rounds them otherwise, and applies the same change to the close button. The
 * dependency properties exist so the template can bind to them.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using System.ComponentModel;
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiWithoutTransparencyWindowBorder : ContentControl, IStiWpfV3Control
    {
        /// <summary>
        /// There is no metadata, so the default is CornerRadius(0) until UpdateWindowBorderMargin
        /// sets a value.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiWithoutTransparencyWindowBorder));

        /// <summary>
        /// An optional panel for extra header content, null by default.
        /// </summary>
        public static readonly DependencyProperty RightHeaderContentProperty =
            DependencyProperty.Register("RightHeaderContent", typeof(StackPanel), typeof(StiWithoutTransparencyWindowBorder));

        /// <summary>
        /// Defaults: the maximize button is Visible, minimize-to-window is Collapsed, and help is
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty ShowMaximizeProperty =
            DependencyProperty.Register("ShowMaximize", typeof(System.Windows.Visibility), typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(System.Windows.Visibility.Visible));

        public static readonly DependencyProperty ShowMinimizeToWindowProperty =
            DependencyProperty.Register("ShowMinimizeToWindow", typeof(System.Windows.Visibility), typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed));

        public static readonly DependencyProperty ShowHelpButtonProperty =
            DependencyProperty.Register("ShowHelpButton", typeof(System.Windows.Visibility), typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(System.Windows.Visibility.Visible));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(StiWithoutTransparencyWindowBorder), new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty PanelButtonsMarginProperty =
            DependencyProperty.Register("PanelButtonsMargin", typeof(Thickness), typeof(StiWithoutTransparencyWindowBorder));

        /// <summary>
        /// Kept as a field because UpdateWindowBorderMargin reshapes its corners after the template
        /// is applied. It is null before that, or if the template has no such part.
        /// </summary>
        private StiRibbonAppCloseButton buttonClose;

        public StiWithoutTransparencyWindowBorder()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Returns the identifier this control reports through IStiWpfV3Control.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiWithoutTransparencyWindowBorder;
        }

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

        public StackPanel RightHeaderContent
        {
            get
            {
                return (StackPanel)GetValue(RightHeaderContentProperty);
            }
            set
            {
                SetValue(RightHeaderContentProperty, value);
            }
        }

        public System.Windows.Visibility ShowMaximize
        {
            get
            {
                return (System.Windows.Visibility)GetValue(ShowMaximizeProperty);
            }
            set
            {
                SetValue(ShowMaximizeProperty, value);
            }
        }

        public System.Windows.Visibility ShowMinimizeToWindow
        {
            get
            {
                return (System.Windows.Visibility)GetValue(ShowMinimizeToWindowProperty);
            }
            set
            {
                SetValue(ShowMinimizeToWindowProperty, value);
            }
        }

        public System.Windows.Visibility ShowHelpButton
        {
            get
            {
                return (System.Windows.Visibility)GetValue(ShowHelpButtonProperty);
            }
            set
            {
                SetValue(ShowHelpButtonProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public Thickness PanelButtonsMargin
        {
            get
            {
                return (Thickness)GetValue(PanelButtonsMarginProperty);
            }
            set
            {
                SetValue(PanelButtonsMarginProperty, value);
            }
        }

        /// <summary>
        /// A template can be applied more than once. Removing each handler before adding it keeps a
        /// single subscription per button. Parts that are missing or of the wrong type come back
        /// null from the as casts and are skipped, and each lookup needs the exact part name used
        /// in the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonMinimize = this.GetTemplateChild("buttonMinimize") as Button;
            var buttonMaximize = this.GetTemplateChild("buttonMaximize") as Button;
            var buttonMinimizeToWindow = this.GetTemplateChild("buttoMinimizeToWindow") as Button;
            buttonClose = this.GetTemplateChild("buttonClose") as StiRibbonAppCloseButton;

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

            if (buttonClose != null)
            {
                buttonClose.Click -= ButtonClose_Click;
                buttonClose.Click += ButtonClose_Click;
            }
        }

        /// <summary>
        /// Each click handler marks the event handled and acts only when the logical Parent is a
        /// Window. That happens when this border is the window's direct content; otherwise the
        /// click does nothing.
        /// </summary>
        private void ButtoMinimizeToWindow_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.Parent is Window window)
            {
                window.WindowState = WindowState.Normal;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.Parent is Window window)
            {
                window.Close();
            }
        }

        private void ButtonMaximize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.Parent is Window window)
            {
                window.WindowState = WindowState.Maximized;
            }
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.Parent is Window window)
            {
                window.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Maximized gives square corners on both the border and the close button. Any other state
        /// gives a radius of 9, with the close button rounded by 8 only at its top-right. The panel
        /// margin is zero either way. Calling this before the template exists updates only the
        /// border's own properties.
        /// </summary>
        internal void UpdateWindowBorderMargin(WindowState windowState)
        {
            if (windowState == WindowState.Maximized)
            {
                this.CornerRadius = new CornerRadius(0);
                if (buttonClose != null)
                {
                    buttonClose.CornerRadius = new CornerRadius(0);
                }
                this.PanelButtonsMargin = new Thickness(0, 0, 0, 0);
                return;
            }
            this.CornerRadius = new CornerRadius(9);
            if (buttonClose != null)
            {
                buttonClose.CornerRadius = new CornerRadius(0, 8, 0, 0);
            }
            this.PanelButtonsMargin = new Thickness(0, 0, 0, 0);
        }
    }
}
