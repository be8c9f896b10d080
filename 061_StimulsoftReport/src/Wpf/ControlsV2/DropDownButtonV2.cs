/*
 * Ties a toggle button to a popup from its template: checking opens the popup, unchecking closes
 * it, and the popup closing for any reason unchecks the button, so the two states stay in step.
 * OnApplyTemplate must find a part named "Popup" for any of this to work. It then applies the
 * optional custom placement and the extra horizontal offset, and hooks the popup's open, close and
 * key events. Opening raises the bubbling Opened routed event, and popup key presses go to
 * PopupKeyDown subscribers. The two subclasses change only the control ID and, on Windows 11, the
 * border.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DropDownButton : ToggleButton, IStiWpfV2Control
    {
        public DropDownButton()
        {
            // In the designer the constructor stops here, so neither the theme nor the popup
            // border thickness is applied.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);

            // Replaces the registered default of Thickness(1) with the helper's value on every
            // instance.
            this.SetValue(PopupBorderThicknessProperty, StiControlsV2Win11Helper.Thickness1111);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DropDownButton;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
        
        public static readonly DependencyProperty PopupBorderThicknessProperty = DependencyProperty.Register("PopupBorderThickness",
            typeof(Thickness), typeof(DropDownButton), new FrameworkPropertyMetadata(new Thickness(1)));

        /// <summary>
        /// Read only in OnApplyTemplate, so it must be set before the template is applied to have
        /// any effect.
        /// </summary>
        public bool AllowCustomPlacement { get; set; }

        public static readonly DependencyProperty ShowArrowProperty = DependencyProperty.Register("ShowArrow",
            typeof(Visibility), typeof(DropDownButton), new FrameworkPropertyMetadata(Visibility.Visible));
        
        public Visibility ShowArrow
        {
            get
            {
                return (Visibility)this.GetValue(ShowArrowProperty);
            }
            set
            {
                this.SetValue(ShowArrowProperty, value);
            }
        }

        private double additionalHorizontalOffset = 0;

        public double AdditionalHorizontalOffset
        {
            get
            {
                return additionalHorizontalOffset;
            }
            // Pushes the value to the popup at once when the template is already applied;
            // otherwise OnApplyTemplate applies it later.
            set
            {
                additionalHorizontalOffset = value;
                if (popup != null) popup.HorizontalOffset = additionalHorizontalOffset;
            }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
            typeof(object), typeof(DropDownButton));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent",
            typeof(object), typeof(DropDownButton), new PropertyMetadata(OnDropDownContentProperty));

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        /// <summary>
        /// Gives content that implements IDropDownPopup a reference back to this button; other
        /// content is stored with no link.
        /// </summary>
        private static void OnDropDownContentProperty(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as DropDownButton;
            var ddpWindow = e.NewValue as IDropDownPopup;
            if (ddpWindow != null) ddpWindow.DropDownButton = element;
        }

        public void ClosePopup()
        {
            if (this.popup != null) this.popup.IsOpen = false;
        }

        Popup popup;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            popup = base.GetTemplateChild("Popup") as Popup;
            if (popup != null)
            {
                if (AllowCustomPlacement)
                {
                    popup.Placement = PlacementMode.Custom;
                    popup.CustomPopupPlacementCallback = PopupWindow_CustomPopupPlacementCallback;
                }

                popup.Opened += Popup_Opened;
                popup.Closed += Popup_Closed;

                // LeftLine is hidden only here, when a nonzero offset is already set at template
                // time; a later offset change moves the popup but leaves the line as it is.
                if (additionalHorizontalOffset != 0)
                {
                    popup.HorizontalOffset = additionalHorizontalOffset;

                    var ll = base.GetTemplateChild("LeftLine") as System.Windows.Controls.Border;
                    if (ll != null) ll.Visibility = Visibility.Hidden;
                }

                this.PreviewKeyDown += Popup_PreviewKeyDown;
                // Keys are passed on to whoever subscribes to PopupKeyDown at the time they are
                // pressed.
                popup.KeyDown += Popup_KeyDown;
            }
        }

        /// <summary>
        /// Places the popup so its right edge sits 5 scaled pixels left of the button's right edge,
        /// with its top at 80% of the button height. With Factor 1, a 200-wide popup and an 80 by
        /// 30 button: dOffset = -5 - (200 - 80) = -125, so the popup spans x -125 to 75 against a
        /// button ending at 80, and y = Math.Round(24) = 24.
        /// </summary>
        private CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            var dOffset = -5 * Stimulsoft.Base.StiScale.Factor;
            dOffset -= popupSize.Width - targetSize.Width;

            return new CustomPopupPlacement[]
                {
                    new CustomPopupPlacement(new Point(dOffset, Math.Round(targetSize.Height * 0.8)), PopupPrimaryAxis.Horizontal)
                };
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            if (popup != null) popup.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            if (popup != null) popup.IsOpen = false;
        }

        private void Popup_Opened(object sender, EventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(OpenedEvent));
        }

        /// <summary>
        /// Unchecking calls OnUnchecked, which sets IsOpen to false on the already closed popup,
        /// and lets the next click open it again.
        /// </summary>
        private void Popup_Closed(object sender, EventArgs e)
        {
            IsChecked = false;
        }

        /// <summary>
        /// With no subscriber the key is left unhandled and keeps routing; otherwise it is marked
        /// handled before the subscribers run.
        /// </summary>
        void Popup_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.PopupKeyDown == null) return;
            e.Handled = true;
            InvokePopupKeyDown(e);
        }

        void Popup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        public event KeyEventHandler PopupKeyDown;
        private void InvokePopupKeyDown(KeyEventArgs e)
        {
            PopupKeyDown?.Invoke(this, e);
        }

        public event RoutedEventHandler Opened
        {
            add { AddHandler(OpenedEvent, value); }
            remove { RemoveHandler(OpenedEvent, value); }
        }

        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent("Opened",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DropDownButton));
    }

    [DesignTimeVisible(false)]
    public class DropDownButtonWithBorder : DropDownButton
    {
        /// <summary>
        /// On Windows 11 the border width follows StiScale.ScaleThickness; on other systems
        /// BorderThickness is left unchanged.
        /// </summary>
        public DropDownButtonWithBorder()
        {
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(Stimulsoft.Base.StiScale.ScaleThickness);
            }
        }

        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DropDownButtonWithBorder;
        }

        /// <summary>
        /// The brush of the line between the button and its arrow part.
        /// </summary>
        public System.Windows.Media.Brush ArrowBorderBrush
        {
            get => (System.Windows.Media.Brush)GetValue(ArrowBorderBrushProperty);
            set => SetValue(ArrowBorderBrushProperty, value);
        }
        /// <summary>
        /// Registered with no default metadata, so the brush is null until it is set or styled.
        /// </summary>
        public static readonly DependencyProperty ArrowBorderBrushProperty = DependencyProperty.Register(nameof(ArrowBorderBrush), typeof(System.Windows.Media.Brush), typeof(DropDownButtonWithBorder));
    }

    [DesignTimeVisible(false)]
    public class DropDownStyleButton : DropDownButton
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DropDownStyleButton;
        }
    }
}
