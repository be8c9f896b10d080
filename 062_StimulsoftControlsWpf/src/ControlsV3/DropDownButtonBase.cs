/*
 * Turns a toggle button into a drop-down whose checked state and a templated Popup named Popup
 * stay in sync. Checking opens the popup and unchecking closes it. When the popup closes by any
 * route, IsChecked is reset to false. OnApplyTemplate must run before the popup exists, so
 * ClosePopup, AdditionalHorizontalOffset and the check handlers do nothing to a popup until then.
 * The popup's Opened, Closed and KeyDown events are re-raised as the Opened routed event and the
 * PopupKeyDown event. Content that implements IDropDownPopup receives a back reference to the
 * button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public abstract class DropDownButtonBase : ToggleButton, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        /// <summary>
        /// Each concrete subclass supplies only this ID and inherits everything else.
        /// </summary>
        public abstract StiWpfV3ControlID GetV3ID();

        public DropDownButtonBase()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Fields
        /// <summary>
        /// This holds null until OnApplyTemplate finds a Popup part, and stays null if the template
        /// has none.
        /// </summary>
        private Popup popup;

        /// <summary>
        /// The offset is kept here so it can be stored before the template exists and applied once
        /// the popup is found.
        /// </summary>
        private double additionalHorizontalOffset = 0;
        #endregion

        #region Properties
        /// <summary>
        /// The default thickness is 1 on every side.
        /// </summary>
        public static readonly DependencyProperty PopupBorderThicknessProperty = 
            DependencyProperty.Register("PopupBorderThickness", typeof(Thickness), typeof(DropDownButtonBase), new FrameworkPropertyMetadata(new Thickness(1.0)));
        public Thickness PopupBorderThickness
        {
            get
            {
                return (Thickness)GetValue(PopupBorderThicknessProperty);
            }
            set
            {
                SetValue(PopupBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// This is read only in OnApplyTemplate, so it must be set before the template is applied
        /// to have any effect.
        /// </summary>
        public bool AllowCustomPlacement { get; set; }

        public static readonly DependencyProperty CornerRadiusProperty = 
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DropDownButtonBase));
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

        /// <summary>
        /// Despite the bool-like name this holds a Visibility, so it can be Visible, Hidden or
        /// Collapsed. It defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty ShowArrowProperty =
            DependencyProperty.Register("ShowArrow", typeof(Visibility), typeof(DropDownButtonBase), new FrameworkPropertyMetadata(Visibility.Visible));
        public Visibility ShowArrow
        {
            get
            {
                return (Visibility)GetValue(ShowArrowProperty);
            }
            set
            {
                SetValue(ShowArrowProperty, value);
            }
        }

        public double AdditionalHorizontalOffset
        {
            get
            {
                return additionalHorizontalOffset;
            }
            set
            {
                // The value is pushed straight to the popup when one exists. Otherwise
                // OnApplyTemplate applies it later, but only if it is nonzero.
                additionalHorizontalOffset = value;

                if (popup != null)
                {
                    popup.HorizontalOffset = additionalHorizontalOffset;
                }
            }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(DropDownButtonBase));
        public object Header
        {
            get
            {
                return GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
                        "DropDownContent", typeof(object), typeof(DropDownButtonBase), new PropertyMetadata(OnDropDownContentProperty));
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

        /// <summary>
        /// When new content implements IDropDownPopup, it is given this button as its
        /// DropDownButton, so the content can reach back to the button that hosts it.
        /// </summary>
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            DropDownButtonBase dropDownButton = sender as DropDownButtonBase;

            if (e.NewValue is IDropDownPopup && dropDownButton != null)
                ((IDropDownPopup)e.NewValue).DropDownButton = dropDownButton;
        }
        #endregion
    
        #region Methods
        /// <summary>
        /// Closing the popup raises its Closed event. Popup_Closed then unchecks the button, so the
        /// toggle state follows.
        /// </summary>
        public void ClosePopup()
        {
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            popup = GetTemplateChild("Popup") as Popup;
            
            if (popup != null)
            {
                // Custom placement routes positioning through
                // PopupWindow_CustomPopupPlacementCallback instead of the template's own
                // placement.
                if (AllowCustomPlacement)
                {
                    popup.Placement = PlacementMode.Custom;
                    popup.CustomPopupPlacementCallback =
                        new CustomPopupPlacementCallback(PopupWindow_CustomPopupPlacementCallback);
                }

                popup.Opened += Popup_Opened;
                popup.Closed += Popup_Closed;

                // A nonzero offset also collapses the optional LeftLine border part. An offset set
                // after the template is applied moves the popup but leaves that line visible.
                if (additionalHorizontalOffset != 0)
                {
                    popup.HorizontalOffset = additionalHorizontalOffset;
                    Border leftLine = this.GetTemplateChild("LeftLine") as Border;

                    if (leftLine != null)
                    {
                        leftLine.Visibility = Visibility.Collapsed;
                    }
                }

                // Keys are passed on to whoever subscribes to PopupKeyDown at the time they are
                // pressed.
                popup.KeyDown += Popup_KeyDown;
            }
        }
        
        /// <summary>
        /// The returned point is relative to the button's top-left corner. It aligns the popup's
        /// right edge with the button's right edge, moved left by 5 scaled pixels. Example at
        /// factor 1 with a 200-wide popup, a 100-wide button 30 high: px = -5 - 100 = -105, y =
        /// round(24) = 24, so the popup spans x -105..95.
        /// </summary>
        private CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            double px = 5 * StiScaleUI.Factor;
            px = px * (-1) - (popupSize.Width - targetSize.Width);
            
            return new CustomPopupPlacement[] {new CustomPopupPlacement(new Point(px, Math.Round(targetSize.Height * 0.8)), PopupPrimaryAxis.Horizontal)};
        }

        /// <summary>
        /// Checking opens the popup, which raises its Opened event and then the Opened routed
        /// event.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            if (popup != null)
            {
                popup.IsOpen = true;
            }
        }

        /// <summary>
        /// Unchecking closes the popup. When Popup_Closed itself caused the uncheck, the popup is
        /// already closed and setting IsOpen again changes nothing.
        /// </summary>
        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// The Opened routed event bubbles, so ancestors of the button can handle it.
        /// </summary>
        public static readonly RoutedEvent OpenedEvent =
            EventManager.RegisterRoutedEvent("Opened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DropDownButtonBase));

        public event RoutedEventHandler Opened
        {
            add
            {
                AddHandler(DropDownButtonBase.OpenedEvent, value);
            }
            remove
            {
                RemoveHandler(DropDownButtonBase.OpenedEvent, value);
            }
        }

        private void Popup_Opened(object sender, EventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(DropDownButtonBase.OpenedEvent));
        }

        /// <summary>
        /// Resetting IsChecked keeps the toggle from staying pressed after the popup has closed on
        /// its own. Otherwise the next click would uncheck the button instead of opening the popup.
        /// </summary>
        private void Popup_Closed(object sender, EventArgs e)
        {
            this.IsChecked = false;
        }

        private void Popup_KeyDown(object sender, KeyEventArgs e)
        {
            InvokePopupKeyDown(e);
        }

        #region PopupKeyDown
        public event KeyEventHandler PopupKeyDown;

        /// <summary>
        /// PopupKeyDown is raised with this button as sender but with the original KeyEventArgs. A
        /// subscriber that sets Handled marks the popup's key event handled.
        /// </summary>
        private void InvokePopupKeyDown(KeyEventArgs e)
        {
            if (PopupKeyDown != null)
                PopupKeyDown(this, e);
        }
        #endregion
        #endregion
    }
}
