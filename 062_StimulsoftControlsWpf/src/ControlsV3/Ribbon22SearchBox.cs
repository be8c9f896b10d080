/*
 * A search text box that drives a drop-down popup from its template and keeps its watermark and
 * clear button in step with the text. Clicking into the box opens the popup when a local or cloud
 * level is set. Escape clears the text and closes the popup, the clear button clears the text, and
 * losing focus or deactivation of a registered host window closes the popup. The popup reference
 * is captured in OnApplyTemplate, so every popup method does nothing until a template with a Popup
 * part has been applied.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    [System.Windows.Markup.ContentProperty(nameof(DropDownContent))]
    public sealed class Ribbon22SearchBox : TextBox, IStiWpfV3Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Ribbon22SearchBox));
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(Ribbon22SearchBox));
        public static readonly DependencyProperty CancelSearchIconProperty = DependencyProperty.Register(nameof(CancelSearchIcon), typeof(object), typeof(Ribbon22SearchBox));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(Ribbon22SearchBox));
        /// <summary>
        /// The defaults match an empty box: watermark Visible and clear button Collapsed.
        /// OnTextChanged flips both together whenever the text changes.
        /// </summary>
        public static readonly DependencyProperty ShowWatermarkProperty = DependencyProperty.Register(nameof(ShowWatermark), typeof(Visibility), typeof(Ribbon22SearchBox), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ShowClearButtonProperty = DependencyProperty.Register(nameof(ShowClearButton), typeof(Visibility), typeof(Ribbon22SearchBox), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// This is set only in OnApplyTemplate and is null before that, or when the template has no
        /// Popup part with the PART_Popup name; every use checks for null.
        /// </summary>
        private Popup popup;
        #endregion

        #region Constructors
        public Ribbon22SearchBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // A tunnelling preview handler, so the box sees the click before the TextBox's own
            // mouse handling does.
            PreviewMouseLeftButtonDown += TextBoxSearch_PreviewMouseLeftButtonDown;
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22SearchBox;
        }
        #endregion

        #region Properties
        /// <summary>
        /// If either of these is non-null, a click opens the popup; with both null the box behaves
        /// like a plain TextBox on mouse down.
        /// </summary>
        public IStiRecentFileStructureLevel Level { get; set; }
        public IStiRecentCloudFileStructureLevel CloudLevel { get; set; }
        /// <summary>
        /// False whenever popup is null or closed.
        /// </summary>
        public bool IsPopupOpened => popup != null && popup.IsOpen;
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        /// <summary>
        /// The name under which the designers' open and save pages set DropDownContent (the list the popup shows).
        /// </summary>
        public object PopupContent
        {
            // A pure alias with no storage of its own: reads and writes go through the
            // DropDownContent dependency property, so setting either name changes the same value.
            get => DropDownContent;
            set => DropDownContent = value;
        }
        public object CancelSearchIcon
        {
            get => GetValue(CancelSearchIconProperty);
            set => SetValue(CancelSearchIconProperty, value);
        }
        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
        public Visibility ShowWatermark
        {
            get => (Visibility)GetValue(ShowWatermarkProperty);
            set => SetValue(ShowWatermarkProperty, value);
        }
        public Visibility ShowClearButton
        {
            get => (Visibility)GetValue(ShowClearButtonProperty);
            set => SetValue(ShowClearButtonProperty, value);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            popup = GetTemplateChild(StiWpfV3ControlName.PART_Popup.ToString()) as Popup;

            if (GetTemplateChild(StiWpfV3ControlName.PART_ButtonClear.ToString()) is Button clearButton)
            {
                clearButton.Click += ButtonCancel_Click;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Example: typing "a" into an empty box hides the watermark and shows the clear
            // button. Deleting it, or assigning null or an empty string, reverses both.
            if (string.IsNullOrEmpty(Text))
            {
                ShowWatermark = Visibility.Visible;
                ShowClearButton = Visibility.Collapsed;
            }
            else
            {
                ShowWatermark = Visibility.Collapsed;
                ShowClearButton = Visibility.Visible;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape is marked handled so it goes no further. The text is then cleared, which
            // through OnTextChanged restores the watermark and hides the clear button, and the
            // popup closes.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                Text = string.Empty;

                if (popup != null)
                {
                    popup.IsOpen = false;
                }
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            // Because of this, moving focus elsewhere in the same window also dismisses the popup,
            // not only deactivating the window.
            ClosePopup();
        }

        public void ShowPopup()
        {
            if (popup != null)
            {
                popup.IsOpen = true;
            }
        }
        public void ClosePopup()
        {
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
        /// <summary>
        /// Accepts either a WPF Window or a WinForms Form, so the popup can close when its host
        /// loses activation in both hosting models. Null and other object types are ignored. Each
        /// call adds one more subscription.
        /// </summary>
        public void SetRootWindow(object window)
        {
            if (window == null)
                return;

            if (window is Window windowWpf)
            {
                windowWpf.Deactivated += Window_Deactivated;
            }
            else if (window is System.Windows.Forms.Form formWinForms)
            {
                formWinForms.Deactivate += Window_Deactivated;
            }
        }
        #endregion

        #region Handlers
        private void Window_Deactivated(object sender, EventArgs e)
        {
            ClosePopup();
        }

        private void TextBoxSearch_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The popup opens only on a click while it is closed; once it is open, clicks pass
            // through so the caret can be placed normally. Marking the opening click handled stops
            // the TextBox's own mouse-down processing for it. Focusing first gives the box
            // keyboard focus before the popup appears.
            if ((Level != null || CloudLevel != null) && !IsPopupOpened)
            {
                e.Handled = true;

                Focus();
                ShowPopup();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the text is enough to reset the watermark and hide this button via
            // OnTextChanged; the popup is left as it is.
            e.Handled = true;
            Text = string.Empty;
        }
        #endregion
    }
}
