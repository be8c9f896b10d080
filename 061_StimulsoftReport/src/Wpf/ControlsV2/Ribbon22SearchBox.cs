using System;
using System.Windows;
using Stimulsoft.Base.Server;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SearchBox : TextBox, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22SearchBox;
        }


        private Popup popup;

        public Ribbon22SearchBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            this.PreviewMouseLeftButtonDown += this.TextBoxSearch_PreviewMouseLeftButtonDown;
        }


        public IStiRecentFileStructureLevel Level { get; set; }

        public IStiRecentCloudFileStructureLevel CloudLevel { get; set; }

        public bool IsPopupOpened => this.popup != null && this.popup.IsOpen;


        public object Icon
        {
            get
            {
                return GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Ribbon22SearchBox));

        public object DropDownContent
        {
            get
            {
                return GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(Ribbon22SearchBox));

        /// <summary>
        /// The name under which the designer's open and save pages set DropDownContent (the list the popup shows).
        /// </summary>
        public object PopupContent
        {
            get => DropDownContent;
            set => DropDownContent = value;
        }

        public object CancelSearchIcon
        {
            get
            {
                return GetValue(CancelSearchIconProperty);
            }
            set
            {
                SetValue(CancelSearchIconProperty, value);
            }
        }
        public static readonly DependencyProperty CancelSearchIconProperty = DependencyProperty.Register(nameof(CancelSearchIcon), typeof(object), typeof(Ribbon22SearchBox));

        public string Watermark
        {
            get
            {
                return (string)GetValue(WatermarkProperty);
            }
            set
            {
                SetValue(WatermarkProperty, value);
            }
        }
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(Ribbon22SearchBox));

        public static readonly DependencyProperty ShowWatermarkProperty = DependencyProperty.Register("ShowWatermark", typeof(Visibility), typeof(Ribbon22SearchBox), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ShowClearButtonProperty = DependencyProperty.Register("ShowClearButton", typeof(Visibility), typeof(Ribbon22SearchBox), new PropertyMetadata(Visibility.Collapsed));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.popup = this.GetTemplateChild("PART_Popup") as Popup;

            if (this.GetTemplateChild("PART_ButtonClear") is Button buttonClear)
                buttonClear.Click += this.ButtonCancel_Click;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (string.IsNullOrEmpty(this.Text))
            {
                this.SetValue(ShowWatermarkProperty, Visibility.Visible);
                this.SetValue(ShowClearButtonProperty, Visibility.Collapsed);
            }
            else
            {
                this.SetValue(ShowWatermarkProperty, Visibility.Collapsed);
                this.SetValue(ShowClearButtonProperty, Visibility.Visible);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Text = string.Empty;
                if (this.popup != null)
                    this.popup.IsOpen = false;
            }
        }


        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.ClosePopup();
        }


        public void ShowPopup()
        {
            if (this.popup != null)
                this.popup.IsOpen = true;
        }

        public void ClosePopup()
        {
            if (this.popup != null)
                this.popup.IsOpen = false;
        }

        public void SetRootWindow(Window window)
        {
            if (window != null)
                window.Deactivated += this.Window_Deactivated;
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            this.ClosePopup();
        }

        private void TextBoxSearch_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((this.Level != null || this.CloudLevel != null) && !this.IsPopupOpened)
            {
                e.Handled = true;
                this.Focus();
                this.ShowPopup();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Text = string.Empty;
        }
    }
}
